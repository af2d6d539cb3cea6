/*
 * Builds the main window: a File and a Tools menu above a tab for each collection whose data set
 * is open. Each tab is tagged with its collection, and menu actions work on the collection of the
 * tab in front. Whenever the window is activated, every tab's table reruns its search. The menu
 * items pass their work to Main or open the export, shop and reading log windows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VL1.Col;
using VL1.Helpers;
using VL1.Interface.Components.Table;
using VL1.Interface.Export;

namespace VL1.Interface
{
    /// <summary>
    /// The main window: a tab for each open collection, each holding a BookTable of its books.
    /// </summary>
    public class MainDisplay : Form, ColorForm
    {
        private Main main;
        private TabControl tabs;

        public MainDisplay(Main main)
        {
            this.main = main;
            this.Text = "VL1";
            this.Size = new Size(640, 600);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("Export to HTML", null, new EventHandler(this.exportToHTML_Click));
            file.DropDownItems.Add("Exit", null, new EventHandler(this.exit_Click));
            ToolStripMenuItem tools = new ToolStripMenuItem("Tools");
            tools.DropDownItems.Add("Shop", null, new EventHandler(this.shop_Click));
            tools.DropDownItems.Add("Reading Log", null, new EventHandler(this.readingLog_Click));
            tools.DropDownItems.Add("Start reminder updates", null, new EventHandler(this.startReminders_Click));
            tools.DropDownItems.Add("Stop reminder updates", null, new EventHandler(this.stopReminders_Click));
            menu.Items.Add(file);
            menu.Items.Add(tools);

            tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            // Closed collections get no tab, so a tab's position need not match the collection's
            // position in main.collections. The tab's Tag carries the collection instead.
            for (int i = 0; i < main.collections.size(); i++)
            {
                Collection c = main.collections.c[i];
                if (c.ds.isOpen)
                {
                    TabPage page = new TabPage(c.name);
                    // current() casts this Tag back to find the collection for a menu action.
                    page.Tag = c;
                    BookTable table = new BookTable(c, "", main);
                    table.Dock = DockStyle.Fill;
                    page.Controls.Add(table);
                    tabs.TabPages.Add(page);
                }
            }
            // The Fill control is added before the Top-docked menu, so the menu keeps the top edge
            // and the tabs take the space left.
            this.Controls.Add(tabs);
            this.Controls.Add(menu);
            this.MainMenuStrip = menu;
            this.Activated += new EventHandler(this.MainDisplay_Activated);
            setColorScheme();
        }

        /// <summary>
        /// The collection of the tab in front.
        /// </summary>
        private Collection current()
        {
            return (Collection)tabs.SelectedTab.Tag;
        }

        public void setColorScheme()
        {
            this.BackColor = ColorHelper.getSet(main.prefs.colorGroup)[5];
        }

        /// <summary>
        /// Books imported or deleted in another window show when this one comes to the front.
        /// </summary>
        private void MainDisplay_Activated(object sender, EventArgs e)
        {
            // Controls[0] is the BookTable the constructor put on each page, the only control
            // there. search reloads the matching books, re-sorts them and drops the selection.
            foreach (TabPage page in tabs.TabPages)
            {
                ((BookTable)page.Controls[0]).search();
            }
        }

        private void exportToHTML_Click(object sender, EventArgs e)
        {
            // The export is for the collection of the tab in front.
            new ExportToHTML(current(), main);
        }

        private void exit_Click(object sender, EventArgs e)
        {
            // Exit goes through Main instead of closing this form directly.
            main.startShutdown();
        }

        private void shop_Click(object sender, EventArgs e)
        {
            // A book id of -1 opens the shop with an empty form, with no search at start.
            new ShopView(main, -1, current()).Show();
        }

        private void readingLog_Click(object sender, EventArgs e)
        {
            // The reading log window gets the logs and every collection, so it can look up titles
            // across collections.
            new ReadingLogs(main.readingLogs, main.collections, main.prefs).Show();
        }

        private void startReminders_Click(object sender, EventArgs e)
        {
            main.startReminderUpdates();
        }

        private void stopReminders_Click(object sender, EventArgs e)
        {
            main.stopReminderUpdates();
        }
    }
}
