using System;
using System.Drawing;
using System.Windows.Forms;
using VL1.Col;
using VL1.Helpers;
using VL1.Interface.Components.Prefs;
using VL1.Rows;

namespace VL1.Interface
{
    /// <summary>
    /// The reading log: a row for each entry, with the book's title, its collection and its pages.
    /// </summary>
    public class ReadingLogs : Form, ColorForm
    {
        private Prefs prefs;
        public ListView list;

        public ReadingLogs(Logs logs, Collections collections, Prefs prefs)
        {
            this.prefs = prefs;
            this.Text = "Reading Log";
            this.Size = new Size(480, 360);
            list = new ListView();
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Dock = DockStyle.Fill;
            list.Columns.Add("Title", 240);
            list.Columns.Add("Collection", 140);
            list.Columns.Add("Pages", 60);
            for (int i = 0; i < logs.size(); i++)
            {
                Log log = logs.logAt(i);
                list.Items.Add(new ListViewItem(new string[] { title(log, collections), log.collectionName, log.pages.ToString() }));
            }
            this.Controls.Add(list);
            setColorScheme();
        }

        /// <summary>
        /// The title of the logged book, found by its collection's name and its id; "" when the
        /// book is gone.
        /// </summary>
        private static string title(Log log, Collections collections)
        {
            for (int i = 0; i < collections.size(); i++)
            {
                if (collections.c[i].name.CompareTo(log.collectionName) == 0 && collections.c[i].ds.books.get(log.bookID) != null)
                    return collections.c[i].ds.books.get(log.bookID).title;
            }
            return "";
        }

        public void setColorScheme()
        {
            this.BackColor = ColorHelper.getSet(prefs.colorGroup)[5];
            list.BackColor = ColorHelper.getSet(prefs.colorGroup)[0];
        }
    }
}
