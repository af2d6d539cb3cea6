using System;
using System.Drawing;
using System.Windows.Forms;
using VL1.Col;
using VL1.Helpers;
using VL1.Rows;

namespace VL1.Interface
{
    /// <summary>
    /// The shared, read-only layout of the record views: a caption beside each value, one row each,
    /// and lists of ids shown by name. Double-clicking an author, book, character, series or work
    /// in a list opens it through Main.
    /// </summary>
    public class RecordView : Form, ColorForm
    {
        protected Main main;
        protected Collection c;
        private TableLayoutPanel rows;

        public RecordView(string title, Collection c, Main main)
        {
            this.main = main;
            this.c = c;
            this.Text = title;
            this.Size = new Size(460, 520);
            rows = new TableLayoutPanel();
            rows.ColumnCount = 2;
            rows.AutoScroll = true;
            rows.Dock = DockStyle.Fill;
            rows.Padding = new Padding(6);
            this.Controls.Add(rows);
            setColorScheme();
        }

        public void setColorScheme()
        {
            this.BackColor = ColorHelper.getSet(main.prefs.colorGroup)[5];
        }

        private void row(string caption, Control value)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            label.Font = new Font(label.Font, FontStyle.Bold);
            rows.Controls.Add(label);
            rows.Controls.Add(value);
        }

        protected void field(string caption, string value)
        {
            Label label = new Label();
            label.Text = value;
            label.AutoSize = true;
            label.MaximumSize = new Size(300, 0);
            label.UseMnemonic = false;
            row(caption, label);
        }

        /// <summary>
        /// The image of a media record, such as a cover; nothing when id is -1 or the file does
        /// not load.
        /// </summary>
        protected void picture(string caption, int id)
        {
            PictureBox box = new PictureBox();
            box.Size = new Size(92, 93);
            box.SizeMode = PictureBoxSizeMode.Zoom;
            if (id != -1)
            {
                try
                {
                    box.Image = Image.FromFile(c.ds.media.get(id).location);
                }
                catch (Exception) { }
            }
            row(caption, box);
        }

        /// <summary>
        /// 0 means the date is not known, and shows as blank.
        /// </summary>
        protected static string date(double d)
        {
            return (d == 0) ? "" : Date.toString(d);
        }

        protected static string yesNo(bool b)
        {
            return b ? "Yes" : "No";
        }

        /// <summary>
        /// A list of the entries named by text; open, when given, is called with the position of
        /// the entry double-clicked.
        /// </summary>
        protected void list(string caption, string[] entries, Action<int> open)
        {
            ListBox box = new ListBox();
            box.Width = 300;
            box.Height = Math.Min(8, Math.Max(1, entries.Length)) * box.ItemHeight + 6;
            box.Items.AddRange(entries);
            if (open != null)
            {
                box.DoubleClick += delegate(object sender, EventArgs e)
                {
                    if (box.SelectedIndex != -1)
                        open(box.SelectedIndex);
                };
            }
            row(caption, box);
        }

        private void list(string caption, Index ids, Func<int, string> name, Action<int> open)
        {
            string[] entries = new string[ids.size()];
            for (int i = 0; i < ids.size(); i++)
                entries[i] = name(ids.elementAt(i));
            list(caption, entries, (open == null) ? null : new Action<int>(delegate(int i) { open(ids.elementAt(i)); }));
        }

        protected void authors(string caption, Index ids)
        {
            list(caption, ids, id => c.ds.authors.get(id).name, id => main.viewAuthor(c.ds.authors.get(id), c));
        }

        protected void books(string caption, Index ids)
        {
            list(caption, ids, id => c.ds.books.get(id).title, id => main.viewBook(c.ds.books.get(id), c));
        }

        protected void characters(string caption, Index ids)
        {
            list(caption, ids, id => c.ds.chars.get(id).name, id => main.viewChar(c.ds.chars.get(id), c));
        }

        /// <summary>
        /// A book's one series, as a list so it opens like the others; empty for -1.
        /// </summary>
        protected void series(string caption, int id)
        {
            Index ids = new Index();
            ids.add(id);
            list(caption, ids, i => c.ds.series.get(i).name, i => main.viewSeries(c.ds.series.get(i), c));
        }

        protected void works(string caption, Index ids)
        {
            list(caption, ids, id => c.ds.works.get(id).name, id => main.viewWork(c.ds.works.get(id), c));
        }

        protected void genres(string caption, Index ids)
        {
            list(caption, ids, id => c.ds.genres.get(id).name, null);
        }

        protected void notes(string caption, Index ids)
        {
            list(caption, ids, id => c.ds.notes.get(id).note, null);
        }

        protected void media(string caption, Index ids)
        {
            list(caption, ids, id => c.ds.media.get(id).descr + ": " + c.ds.media.get(id).location, null);
        }

        /// <summary>
        /// Each property as "name: value"; a price (type 2) gets a "$".
        /// </summary>
        protected void properties(string caption, PropertyList p)
        {
            string[] entries = new string[p.size()];
            for (int i = 0; i < p.size(); i++)
                entries[i] = p.nameAt(i) + ": " + (p.typeAt(i) == 2 ? "$" : "") + p.valueAt(i);
            list(caption, entries, null);
        }

        /// <summary>
        /// A book's authors, each with its role, opening the author.
        /// </summary>
        protected void authorsWithRoles(string caption, Book b)
        {
            string[] entries = new string[b.authorCount()];
            for (int i = 0; i < b.authorCount(); i++)
                entries[i] = c.ds.authors.get(b.authorAt(i)).name + " (" + b.typeAt(i) + ")";
            list(caption, entries, i => main.viewAuthor(c.ds.authors.get(b.authorAt(i)), c));
        }

        /// <summary>
        /// The fields a book's table row shows, which every book view starts with.
        /// </summary>
        protected void bookRowFields(Book b)
        {
            picture("Cover", b.coverPic);
            field("Title", b.title);
            authorsWithRoles("Authors", b);
            field("Format", (b.format == -1) ? "" : c.ds.formats.get(b.format).name);
            field("Publisher", (b.publisher == -1) ? "" : c.ds.pubs.get(b.publisher).name);
            field("Price", "$" + b.currentPrice.ToString());
            field("Pages", b.pages.ToString());
        }

        /// <summary>
        /// What the medium view adds to the row's fields; the full view shows them too.
        /// </summary>
        protected void bookMediumFields(Book b)
        {
            field("Catalog number", b.catalogID);
            field("Catalog type", (b.catalogType == 0) ? "ISBN" : "LCCN");
            field("Date published", date(b.datePublished));
            field("Edition", b.edition);
            field("Language", b.language);
            field("Location", (b.location == -1) ? "" : c.ds.locations.get(b.location).name);
            field("Copies", b.copies.ToString());
            field("Rating", b.rating + "/5");
            series("Series", b.series);
        }
    }
}
