/*
 * Helpers shared by the UI tests. They build a Main with three books, reach table rows and their
 * context menus, answer a modal ErrorDialog from a timer, and close windows. A shell-script
 * browser records each address it is asked to open. withBooks and add set both sides of the author
 * link. fakeBrowser must run before anything starts the browser; browserStarted then reads what
 * the script recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VL1.Col;
using VL1.Interface.Components;
using VL1.Interface.Components.Table;
using VL1.Rows;

namespace VL1.Tests
{
    /// <summary>
    /// A first start's Main whose default collection holds three books.
    /// </summary>
    static class Shelf
    {
        public static Main withBooks()
        {
            // Cleaning first makes the new Main a first start, so c[0] is the empty default
            // collection.
            Startup.clean();
            Main main = new Main();
            Collection c = main.collections.c[0];
            // The order matters to the tests: The Hobbit is book 0, Dune 1 and Anathem 2. Each
            // author, publisher and format is new, so their ids follow the same order.
            add(c, "The Hobbit", "J. R. R. Tolkien", "Hardcover", "Allen", 25.5, 310);
            add(c, "Dune", "Frank Herbert", "Paperback", "Chilton", 9.99, 412);
            add(c, "Anathem", "Neal Stephenson", "Audio", "Morrow", 14, 937);
            return main;
        }

        public static Book add(Collection c, string title, string author, string format, string publisher, double price, int pages)
        {
            Book b = new Book(title);
            c.ds.books.add(b);
            int a = c.ds.authors.add(new Author(author));
            b.addAuthor(a, "Author");
            // Links the author back to the book, as the tests expect the saved data to hold.
            c.ds.authors.get(a).books.add(b.id);
            b.format = c.ds.formats.add(new Format(format));
            b.publisher = c.ds.pubs.add(new Publisher(publisher));
            b.location = c.ds.locations.getDefault().id;
            b.currentPrice = price;
            b.pages = pages;
            return b;
        }

        public static BookRowImage row(BookTable table, int i)
        {
            return (BookRowImage)table.panel.Controls[i];
        }

        /// <summary>
        /// Clicks an item of a row's context menu, such as "deleteToolStripMenuItem".
        /// </summary>
        public static void click(BookRowImage row, string item)
        {
            // Looks one level into submenus; every item with the given name, at either level, is
            // clicked.
            foreach (ToolStripItem i in row.ContextMenuStrip.Items)
            {
                if (i.Name == item)
                    i.PerformClick();
                else if (i is ToolStripMenuItem)
                    foreach (ToolStripItem sub in ((ToolStripMenuItem)i).DropDownItems)
                        if (sub.Name == item)
                            sub.PerformClick();
            }
        }

        /// <summary>
        /// Runs the action, closing the modal ErrorDialog it may show; returns that dialog's lines.
        /// </summary>
        public static string[] closingDialog(MethodInvoker action)
        {
            // Stays null if no ErrorDialog opened while the action ran.
            string[] lines = null;
            // The ticks come from the message loop the modal dialog runs while action is blocked
            // in it. A tick reads and closes the dialog, which lets action return.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                ErrorDialog d = Application.OpenForms.OfType<ErrorDialog>().FirstOrDefault();
                if (d != null)
                {
                    // The title comes first, then the texts of the controls inside the dialog's
                    // first control.
                    lines = new string[] { d.Text }.Concat(d.Controls[0].Controls.Cast<Control>().Select(l => l.Text)).ToArray();
                    // The timer keeps running, so a second dialog during the same action is closed
                    // too, and lines then holds the last one.
                    d.Close();
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return lines;
        }

        public static void closeOtherWindows()
        {
            // Counts down because closing a form removes it from OpenForms, so counting up would
            // skip entries.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                Application.OpenForms[i].Close();
        }
    
        private static string bin = Path.Combine(Path.GetTempPath(), "vl1-browser");

        /// <summary>
        /// Puts an IExplore.exe of the test's own first on PATH; it notes each address it is started
        /// with, one line each.
        /// </summary>
        public static void fakeBrowser()
        {
            Directory.CreateDirectory(bin);
            // The script is named IExplore.exe and appends its first argument as one line to
            // "started"; chmod then makes it runnable.
            File.WriteAllText(bin + "/IExplore.exe", "#!/bin/sh\nprintf '%s\\n' \"$1\" >> " + bin + "/started\n");
            System.Diagnostics.Process.Start("chmod", "+x " + bin + "/IExplore.exe").WaitForExit();
            // The check keeps PATH from growing each time a test calls this.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(bin + ":"))
                Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            // Clearing "started" makes the counts in browserStarted begin with this test.
            File.Delete(bin + "/started");
        }

        /// <summary>
        /// The addresses the browser was started with, once there are count of them.
        /// </summary>
        public static string[] browserStarted(int count)
        {
            // Polls up to 100 times at 50 ms, about five seconds, until the file has count lines;
            // after that it returns what is there, which may be fewer.
            for (int i = 0; i < 100 && (!File.Exists(bin + "/started") || File.ReadAllLines(bin + "/started").Length < count); i++)
                System.Threading.Thread.Sleep(50);
            return File.Exists(bin + "/started") ? File.ReadAllLines(bin + "/started") : new string[0];
        }
    }
}
