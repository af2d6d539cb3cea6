/*
 * UI tests of HTML export. Each test drives File > Export through the main menu, and a polling
 * timer fills in and closes the HTMLDialog. The test then checks the files written to a temp
 * folder, the NoteView report and the addresses the browser was started with. The constructor
 * removes any folder an earlier test left and installs the browser from Shelf.fakeBrowser. Dispose
 * closes the windows and clears the program's files, so the next test starts from a first start's
 * state.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VL1.Col;
using VL1.Interface;
using VL1.Interface.Export;
using VL1.Rows;
using Xunit;

namespace VL1.Tests
{
    public class ExportTests : IDisposable
    {
        // Like the dialog's default folder it ends in a backslash, and its name has a space.
        private static string dir = Path.Combine(Path.GetTempPath(), "vl1 export") + "\\";

        public ExportTests()
        {
            // Removing the folder first lets the cancel test assert that it does not exist, and
            // keeps the sorted page listing free of an earlier run's files.
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Shelf.fakeBrowser();
        }

        public void Dispose() { Shelf.closeOtherWindows(); Startup.clean(); }

        /// <summary>
        /// Clicks File > Export to HTML in the main window; answer fills in the dialog and closes it.
        /// </summary>
        private static void export(Main main, Action<HTMLDialog> answer)
        {
            // The timer is started before the click so that its ticks can answer the dialog while
            // the click is still running; it polls every 50 ms.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                HTMLDialog d = Application.OpenForms.OfType<HTMLDialog>().FirstOrDefault();
                if (d != null)
                {
                    // Stopped before answering so the same dialog is handled only once.
                    timer.Stop();
                    // Every test writes into the same dir, and the assertions build the expected
                    // hrefs from it.
                    d.folder.Text = dir;
                    // The shipped templates, as they stand beside VL1.exe, are copied beside the tests.
                    for (int i = 0; i < 7; i++)
                        d.templates[i].Text = d.templates[i].Text.Replace(Application.StartupPath, AppDomain.CurrentDomain.BaseDirectory);
                    answer(d);
                }
            };
            timer.Start();
            ((ToolStripMenuItem)new MainDisplay(main).MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();
        }

        private static string report()
        {
            // Single fails unless exactly one NoteView is open, so a report shown twice or not at
            // all fails the test.
            return Application.OpenForms.OfType<NoteView>().Single().text.Text;
        }

        [Fact]
        public void ExportWritesAPagePerRecordWithItsFieldsLinksAndCoverAndAnIndex()
        {
            // withBooks adds The Hobbit, Dune and Anathem in that order, each with its own new
            // author and publisher, so their pages are numbered 0, 1 and 2.
            Main main = Shelf.withBooks();
            Collection c = main.collections.c[0];
            // bookAt(1) is Dune, the second book withBooks adds, so its page is b1.html.
            Book dune = c.ds.books.bookAt(1);
            dune.notes.add(c.ds.notes.add(new Note("Read in one sitting.")));
            string cover = Path.GetTempPath() + "vl1-dune.png";
            // A real 20x30 image gives the export an existing cover file to copy into images/,
            // where the test expects it to be named by the media id followed by the file name.
            new Bitmap(20, 30).Save(cover);
            dune.coverPic = c.ds.media.add(new Media("Cover", cover, 0));
            // The link is set on both sides: the book lists the work, and the work lists the book,
            // so w0.html is expected to link back to b1.html.
            Work w = new Work("Dune (novel)");
            dune.work.add(c.ds.works.add(w));
            w.books.add(dune.id);

            export(main, d => d.ok.PerformClick());

            // Sorting by name keeps the comparison independent of the order Directory.GetFiles
            // returns. There are 12 files: three each of a, b and p for the authors, books and
            // publishers, one n and one w for Dune's note and work, plus index.html.
            string[] pages = Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f).ToArray();
            Assert.Equal(new string[] { "a0.html", "a1.html", "a2.html", "b0.html", "b1.html", "b2.html", "index.html",
                "n0.html", "p0.html", "p1.html", "p2.html", "w0.html" }, pages);
            string page = File.ReadAllText(dir + "b1.html");
            Assert.Contains("<H1>Dune</H1>", page);
            // Links are absolute and built from dir itself, so the space and the trailing
            // backslash appear in the href as given.
            Assert.Contains("<A href='" + dir + "a1.html'>Frank Herbert</A></TD><TD>Author</TD>", page);
            Assert.Contains("<A href='" + dir + "p1.html'>Chilton</A>", page);
            Assert.Contains("<A href='" + dir + "n0.html'>Read in one sitting.</A>", page);
            Assert.Contains("<A href='" + dir + "w0.html'>Dune (novel)</A>", page);
            // Paperback and 412 come from the values Shelf.add gave Dune.
            Assert.Contains("Book, Paperback, 412 pages", page);
            Assert.True(File.Exists(dir + "images/" + dune.coverPic + "vl1-dune.png"));
            Assert.Contains("<A href='" + dir + "b1.html'>Dune</A>", File.ReadAllText(dir + "w0.html"));
            Assert.Contains("<A href='" + dir + "b0.html'>The Hobbit</A>", File.ReadAllText(dir + "index.html"));
            // The report counts pages per kind; with no series rows, the series line still appears
            // with 0.
            Assert.Contains("Successfully created 3 book web pages.", report());
            Assert.Contains("Successfully created 0 series web pages.", report());
            // The browser is expected to be started once, on index.html; browserStarted waits for
            // that one line.
            Assert.Equal(new string[] { dir + "index.html" }, Shelf.browserStarted(1));
        }

        [Fact]
        public void AMissingTemplateGivesAnErrorLineAndNoPagesAndCancelWritesNothing()
        {
            Main main = Shelf.withBooks();
            // Cancel must leave no folder and no report window, so nothing may be written before
            // OK.
            export(main, d => d.cancel.PerformClick());
            Assert.False(Directory.Exists(dir));
            Assert.Empty(Application.OpenForms.OfType<NoteView>());

            // Two changes at once: templates[1] points to a path that does not exist, and make[2]
            // is unchecked. Only the book pages are expected to be missing, while author pages
            // such as a0.html are still written.
            export(main, d =>
            {
                d.templates[1].Text = "/nowhere/book.html";
                d.make[2].Checked = false;
                d.ok.PerformClick();
            });
            Assert.Contains("Error: Unable to find Book Template at /nowhere/book.html.  No Book pages created.", report());
            Assert.DoesNotContain("character", report());
            Assert.DoesNotContain("book web pages", report());
            // Leaving kinds out must not leave two empty paragraphs in a row in index.html.
            Assert.DoesNotContain("</P><BR></P><BR>", File.ReadAllText(dir + "index.html"));
            Assert.Empty(Directory.GetFiles(dir, "b*.html"));
            Assert.True(File.Exists(dir + "a0.html"));
        }
    }
}
