/*
 * Stacks one BookRowImage per book index vertically, each 105 pixels high, with alternating
 * background colors. The row array is kept in display order. sort reorders it with each row's
 * CompareTo and re-lays out the same controls, while reset disposes the rows and builds new ones
 * for a new index list. Rows report clicks here. The panel updates the highlight and passes the
 * row number to the owning BookTable, which also supplies the previously selected row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VL1.Rows;
using VL1.Col;
using VL1.Helpers;

namespace VL1.Interface.Components.Table {
    public partial class BookTablePanel : UserControl, ColorForm {

        private Collection c;
        /// <summary>
        /// Book ids to show; elementAt(i) is the id for row i.
        /// </summary>
        private Index bookIndices;
        /// <summary>
        /// Kept in display order: imageRows[i] sits at y = i * 105.
        /// </summary>
        private BookRowImage[] imageRows;
        public BookTable owner;
        private bool checkAll;
        private string checkBoxLabel;
        private Main main;
        /// <summary>
        /// True while this class sets Height itself, so the Resize handler does not react to that
        /// change.
        /// </summary>
        private bool myResize;

        public BookTablePanel(Collection c, Index bookIndices, int width, bool images, 
                BookTable owner, string checkBoxLabel, bool 
                checkAll, Main main) {
            this.c = c;
            this.bookIndices = bookIndices;
            this.owner = owner;
            this.checkAll = checkAll;
            this.checkBoxLabel = checkBoxLabel;
            this.main = main;

            InitializeComponent();
            this.Dock = DockStyle.None;
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Width = width;
            setColorScheme();

            // The height is only preset when images are shown, but rows are still laid out 105
            // pixels apart either way.
            if (images) {
                myResize = true;
                this.Height = 105 * bookIndices.size();
                myResize = false;
            }
            
            setupRows(true);
        }

        /// <summary>
        /// With createNewRows false, the existing rows are reused in their current array order, as
        /// sort requires.
        /// </summary>
        private void setupRows(bool createNewRows) {
            if (createNewRows) {
                imageRows = new BookRowImage[bookIndices.size()];
            }
            // Clearing first lets the rows be re-added in their new order.
            this.Controls.Clear();

            Book b;
            int colorNum = 0;
            for (int i = 0; i < bookIndices.size(); i ++) {
                b = c.ds.books.get(bookIndices.elementAt(i));
                if (createNewRows) {
                    imageRows[i] = new BookRowImage(b, c, this.Width, colorNum, 
                            this, checkBoxLabel, checkAll, main);
                } else {
                    imageRows[i].colorNum = colorNum;
                    imageRows[i].setColorScheme();
                }
                // Row i is placed at y = i * 105, so the third row (i = 2) starts at 210.
                imageRows[i].Location = new System.Drawing.Point(0, i * 105);
                this.Controls.Add(imageRows[i]);

                // Colors alternate 0, 2, 0, 2; odd values are left free for the selection
                // highlight.
                colorNum = (colorNum == 2 ? 0 : 2);
            }
        }

        public void reset(Index newBookIndices) {
            // The old rows are replaced, so their windows are let go.
            for (int i = 0; i < imageRows.Length; i ++) {
                imageRows[i].Dispose();
            }
            bookIndices = newBookIndices;
            // The guard stops BookTablePanel_Resize from handling this height change.
            myResize = true;
            this.Height = 105 * bookIndices.size();
            myResize = false;
            setupRows(true);
        }

        public void sort(int sortBy) {

            // compareType must be set on every row before sorting, because each comparison reads
            // it from the row it is called on.
            setSortType(sortBy);
            Array.Sort(imageRows);
            // Colors are reassigned by new position, which replaces any selection highlight a row
            // had.
            setupRows(false);
 
        }

        private void setSortType(int x) {
            for (int i = 0; i < imageRows.Length; i ++) {
                imageRows[i].compareType = x;
            }
        }

        public int rowCount() {
            return imageRows.Length;
        }

        /// <summary>
        /// Finds the row by reference. The highlight is moved before owner.rowSelected so that
        /// owner.getSelectedRow still returns the previous row.
        /// </summary>
        public void rowSelected(BookRowImage row) {
            for (int i = 0; i < imageRows.Length; i ++) {
                if (row == imageRows[i]) {
                    selectRow(i, owner.getSelectedRow());
                    owner.rowSelected(i);
                }
            }
        }

        /// <summary>
        /// Out-of-range indices such as -1 are skipped, so -1 for oldRow means nothing is
        /// deselected.
        /// </summary>
        public void selectRow(int newRow, int oldRow) {
            if (-1 < oldRow && oldRow < imageRows.Length) {
                imageRows[oldRow].deselectThis();
            }
            if (-1 < newRow && newRow < imageRows.Length) {
                imageRows[newRow].selectThis();
            }
        }

        public Book getBookAtRow(int rowNumber) {
            if (-1 < rowNumber && rowNumber < imageRows.Length) {
                return imageRows[rowNumber].getBook();
            } else {
                return null;
            }
        }

        /// <summary>
        /// row must lie in 0..rowCount()-1; no bounds check is made.
        /// </summary>
        public bool isRowChecked(int row) {
            return imageRows[row].isChecked();
        }

        public void setColorScheme() {
            // The panel background uses entry 5 of the color set.
            this.BackColor = ColorHelper.getSet(main.prefs.colorGroup)[5];
            // imageRows is still null when the constructor calls this, before setupRows has run.
            if (imageRows != null) {
                for (int i = 0; i < imageRows.Length; i ++) {
                    if (imageRows[i] != null) {
                        imageRows[i].setColorScheme();
                    }
                }
            }
        }

        /// <summary>
        /// Any outside height change is undone to 105 per book, so 4 books give 420.
        /// </summary>
        private void BookTablePanel_Resize(object sender, EventArgs e) {
            if (!myResize) {
                myResize = true;
                this.Height = bookIndices.size() * 105;
                myResize = false;
            }
        }

        /// <summary>
        /// Returns the book ids of checked rows, in display order.
        /// </summary>
        public Index getAllCheckedRows() {
            Index newRows = new Index();
            for (int i = 0; i < imageRows.Length; i ++) {
                if (imageRows[i].isChecked()) {
                    newRows.add(imageRows[i].b.id);
                }
            }
            return newRows;
        }

        public void checkAllMethod() {
            for (int i = 0; i < imageRows.Length; i ++) {
                imageRows[i].check();
            }
        }

        public void uncheckAll() {
            for (int i = 0; i < imageRows.Length; i ++) {
                imageRows[i].uncheck();
            }
        }

    }
}
