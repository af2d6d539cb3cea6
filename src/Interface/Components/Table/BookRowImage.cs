/*
 * Shows one book as a clickable row in a table: cover image, title, author, format, publisher,
 * price and page count, looked up through the collection's data store, plus a check box. Label
 * clicks and double-clicks, and cover double-clicks, are routed to the row's own handlers. Those
 * handlers report selection to the owning BookTablePanel or open the book through Main. The panel
 * sorts rows by setting compareType before Array.Sort calls CompareTo, and highlights a row by
 * shifting colorNum and calling setColorScheme.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VL1.Rows;
using VL1.Col;
using VL1.Interface;
using VL1.Helpers;

namespace VL1.Interface.Components.Table {
    public partial class BookRowImage : UserControl, IComparable, ColorForm {

        /// <summary>
        /// Chooses the key CompareTo uses: 0 title, 1 author, 2 format, 3 publisher, 4 price, 5
        /// pages; any other value makes every pair compare equal.
        /// </summary>
        public int compareType;
        public Book b;
        Collection c;
        BookTablePanel owner;
        Main main;
        /// <summary>
        /// Index into the ColorHelper set for the current color group; the panel assigns 0 or 2,
        /// and selecting the row adds one.
        /// </summary>
        public int colorNum;

        public BookRowImage(Book b, Collection c, int width, int colorNum, 
                BookTablePanel owner, string checkBoxLabel, bool checkAll, Main 
                main) {
            Console.WriteLine("Book media size = " + b.media.size());
            this.c = c;
            this.b = b;
            this.owner = owner;
            this.main = main;
            this.colorNum = colorNum;

            // InitializeComponent creates the labels, picture box and check box, so it must run
            // before any of them is filled in below.
            InitializeComponent();
            this.Dock = DockStyle.None;
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // setColorScheme reads main.prefs, which is why main is stored before this call.
            this.setColorScheme();
            this.Width = width;

            // A cover index of -1 means the book has no cover; a missing or unreadable file leaves
            // the picture empty because the exception is swallowed.
            if (main.prefs.showImagesInTable && b.coverPic != -1) {
                try {
                    coverPic.Image = Image.FromFile(c.ds.media.get(b.coverPic).location);
                } catch (Exception) { }
            }

            title.Text = b.title;
            author.Text = c.ds.authors.display(b.getAuthorIndex());
            // A format of -1 is shown as empty text instead of being looked up; publisher below
            // follows the same rule.
            if (b.format == -1) {
                format.Text = "";
            } else {
                format.Text = c.ds.formats.get(b.format).name;
            }

            if (b.publisher == -1) {
                publisher.Text = "";
            } else {
                publisher.Text = c.ds.pubs.get(b.publisher).name;
            }

            // The default number formatting is used, so a price of 12.5 shows as "$12.5".
            price.Text = "$" + b.currentPrice.ToString();
            pages.Text = b.pages.ToString() + " pages";
            checkBox1.Text = checkBoxLabel;

            if (checkAll) {
                checkBox1.Checked = true;
            } else {
                checkBox1.Checked = false;
            }

        }

        /// <summary>
        /// Sort key that ignores a leading "The " in any letter case, so "THE Road" sorts as
        /// "Road".
        /// </summary>
        public string getTitle() {
            if (title.Text.ToLower().StartsWith("the ")) {
                return title.Text.Substring(4);
            } else {
                return title.Text;
            }
        }
        /// <summary>
        /// Sort key is the last space-separated word of the shown author, so "A B C" gives "C";
        /// empty text gives "".
        /// </summary>
        public string getAuthor() {
            if (author.Text.CompareTo("") != 0) {
                char[] delimiter = { ' ' };
                return author.Text.Split(delimiter)[author.Text.Split(delimiter).Length - 1];
            } else {
                return "";
            }
        }
        public string getFormat() {
            return format.Text;
        }
        public string getPublisher() {
            return publisher.Text;
        }
        /// <summary>
        /// Price in whole cents, truncated, so 12.5 becomes 1250 and rows compare as integers.
        /// </summary>
        public int getPrice() {
            return (int)(b.currentPrice * 100.0);
        }
        public int getPages() {
            return b.pages;
        }

        /// <summary>
        /// If the cast fails or a getter throws, the exception is swallowed and the rows count as
        /// equal (0).
        /// </summary>
        public int CompareTo(object o) {
            try {
                BookRowImage r = (BookRowImage)o;
                switch (compareType) {
                    case 0:
                        return this.getTitle().CompareTo(r.getTitle());
                    case 1:
                        return this.getAuthor().CompareTo(r.getAuthor());
                    case 2:
                        return this.getFormat().CompareTo(r.getFormat());
                    case 3:
                        return this.getPublisher().CompareTo(r.getPublisher());
                    case 4:
                        return this.getPrice().CompareTo(r.getPrice());
                    case 5:
                        return this.getPages().CompareTo(r.getPages());
                }
            } catch (Exception) { }
            return 0;
        }

        /// <summary>
        /// Opens the book with Main's default view; the menu items below pass an explicit view
        /// level instead.
        /// </summary>
        private void BookRowImage_DoubleClick(object sender, EventArgs e) {
            main.viewBook(b, c);
        }

        /// <summary>
        /// Selection is handled by the panel, which deselects the previous row before highlighting
        /// this one.
        /// </summary>
        private void BookRowImage_Click(object sender, EventArgs e) {
            owner.rowSelected(this);
        }

        /// <summary>
        /// Moves the color from 0 to 1 or from 2 to 3; deselectThis reverses it, so select and
        /// deselect calls must pair or the index drifts.
        /// </summary>
        public void selectThis() {
            this.colorNum++;
            setColorScheme();
        }

        public void deselectThis() {
            this.colorNum--;
            setColorScheme();
        }

        public Book getBook() {
            return b;
        }

        public bool isChecked() {
            return this.checkBox1.Checked;
        }

        /// <summary>
        /// Only an index inside the current set changes BackColor; an out-of-range colorNum keeps
        /// the current color.
        /// </summary>
        public void setColorScheme() {
            if (-1 < colorNum && colorNum < ColorHelper.getSet(main.prefs.colorGroup).Length) {
                this.BackColor = ColorHelper.getSet(main.prefs.colorGroup)[colorNum];
            }
        }

        /// <summary>
        /// Label and cover double-clicks are forwarded so that the whole row acts as one target.
        /// </summary>
        private void title_DoubleClick(object sender, EventArgs e) {
            this.BookRowImage_DoubleClick(null,null);
        }

        private void author_DoubleClick(object sender, EventArgs e) {
            this.BookRowImage_DoubleClick(null, null);
        }

        private void format_DoubleClick(object sender, EventArgs e) {
            this.BookRowImage_DoubleClick(null, null);
        }

        private void publisher_DoubleClick(object sender, EventArgs e) {
            this.BookRowImage_DoubleClick(null, null);
        }

        private void price_DoubleClick(object sender, EventArgs e) {
            this.BookRowImage_DoubleClick(null, null);
        }

        private void pages_DoubleClick(object sender, EventArgs e) {
            this.BookRowImage_DoubleClick(null, null);
        }

        private void coverPic_DoubleClick(object sender, EventArgs e) {
            this.BookRowImage_DoubleClick(null, null);
        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e) {
            main.viewBook(b, c);
        }

        /// <summary>
        /// The view levels Simple, Medium and Full pass 0, 1 and 2 to viewBook.
        /// </summary>
        private void simpleToolStripMenuItem_Click(object sender, EventArgs e) {
            main.viewBook(b, c, 0);
        }

        private void mediumToolStripMenuItem_Click(object sender, EventArgs e) {
            main.viewBook(b, c, 1);
        }

        private void fullToolStripMenuItem_Click(object sender, EventArgs e) {
            main.viewBook(b, c, 2);
        }

        private void addToReadingLogToolStripMenuItem_Click(object sender, EventArgs e) {
            main.addToReadingLog(b, c);
        }

        /// <summary>
        /// Opens a separate ShopView window for this book's id.
        /// </summary>
        private void similarItemsToolStripMenuItem_Click(object sender, EventArgs e) {
            ShopView s = new ShopView(main, b.id, c);
            s.Show();
        }

        /// <summary>
        /// Deletes the book from the collection, then asks the panel's owning table to reset its
        /// search value.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
            c.deleteBook(b.id, main.prefs);
            owner.owner.resetSearchValue();
        }

        /// <summary>
        /// Dragging starts on mouse down over the cover. A checked row sends the fixed string
        /// "83672"; an unchecked row sends id and collection name, so book 7 in collection "Home"
        /// sends "7:Home".
        /// </summary>
        private void coverPic_MouseDown(object sender, MouseEventArgs e) {
            string toSend;
            if (checkBox1.Checked) {
                toSend = "83672";
            } else {
                toSend = b.id+":"+c.name;
            }
            DoDragDrop(toSend, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// Label clicks are forwarded so that clicking any text selects the row.
        /// </summary>
        private void title_Click(object sender, EventArgs e) {
            this.BookRowImage_Click(null, null);
        }

        private void author_Click(object sender, EventArgs e) {
            this.BookRowImage_Click(null, null);
        }

        private void format_Click(object sender, EventArgs e) {
            this.BookRowImage_Click(null, null);
        }

        private void publisher_Click(object sender, EventArgs e) {
            this.BookRowImage_Click(null, null);
        }

        private void price_Click(object sender, EventArgs e) {
            this.BookRowImage_Click(null, null);
        }

        private void pages_Click(object sender, EventArgs e) {
            this.BookRowImage_Click(null, null);
        }

        /// <summary>
        /// Delegated to the panel so that every row changes, not just this one.
        /// </summary>
        private void checkAllToolStripMenuItem_Click(object sender, EventArgs e) {
            owner.checkAllMethod();
        }

        private void uncheckAllToolStripMenuItem_Click(object sender, EventArgs e) {
            owner.uncheckAll();
        }

        /// <summary>
        /// Sets the check state from code, as the panel's check-all and uncheck-all loops do.
        /// </summary>
        public void check() {
            checkBox1.Checked = true;
        }

        public void uncheck() {
            checkBox1.Checked = false;
        }

    }

}
