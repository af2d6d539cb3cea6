using System;
using System.Drawing;
using System.Windows.Forms;
using VL1.Col;
using VL1.Helpers;

namespace VL1.Interface.Components.Table
{
    /// <summary>
    /// The books of a collection in a BookTablePanel, in a scrolling area, with a search box that
    /// narrows the rows to the titles holding its text and a choice of the key they are sorted by.
    /// </summary>
    public class BookTable : UserControl, ColorForm
    {
        public BookTablePanel panel;
        private Collection c;
        private Main main;
        private TextBox searchBox;
        private ComboBox sortBox;
        private int selectedRow;

        public BookTable(Collection c, string checkBoxLabel, Main main)
        {
            this.c = c;
            this.main = main;
            this.selectedRow = -1;
            this.Size = new Size(460, 500);

            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 28;
            Label searchLabel = new Label();
            searchLabel.Text = "Search:";
            searchLabel.AutoSize = true;
            searchLabel.Location = new Point(4, 7);
            searchBox = new TextBox();
            searchBox.Location = new Point(56, 4);
            searchBox.Width = 180;
            searchBox.TextChanged += new EventHandler(this.searchBox_TextChanged);
            Label sortLabel = new Label();
            sortLabel.Text = "Sort by:";
            sortLabel.AutoSize = true;
            sortLabel.Location = new Point(248, 7);
            sortBox = new ComboBox();
            sortBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // In the order of BookRowImage.compareType.
            sortBox.Items.AddRange(new object[] { "Title", "Author", "Format", "Publisher", "Price", "Pages" });
            sortBox.SelectedIndex = 0;
            sortBox.Location = new Point(300, 4);
            sortBox.SelectedIndexChanged += new EventHandler(this.sortBox_SelectedIndexChanged);
            top.Controls.AddRange(new Control[] { searchLabel, searchBox, sortLabel, sortBox });

            Panel scroll = new Panel();
            scroll.Dock = DockStyle.Fill;
            scroll.AutoScroll = true;
            this.Controls.Add(scroll);
            this.Controls.Add(top);

            panel = new BookTablePanel(c, matchingBooks(), scroll.ClientSize.Width - SystemInformation.VerticalScrollBarWidth,
                    main.prefs.showImagesInTable, this, checkBoxLabel, false, main);
            panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            scroll.Controls.Add(panel);
            panel.sort(0);
            setColorScheme();
        }

        /// <summary>
        /// The ids of the books whose titles hold the search text, ignoring case.
        /// </summary>
        private Index matchingBooks()
        {
            Index books = new Index();
            string text = (searchBox.Text == null) ? "" : searchBox.Text.ToLower();
            for (int i = 0; i < c.ds.books.size(); i++)
            {
                if (c.ds.books.bookAt(i).title.ToLower().Contains(text))
                    books.add(c.ds.books.bookAt(i).id);
            }
            return books;
        }

        /// <summary>
        /// Shows the books that match the search text now, sorted by the chosen key; no row is
        /// selected after it.
        /// </summary>
        public void search()
        {
            selectedRow = -1;
            panel.reset(matchingBooks());
            panel.sort(sortBox.SelectedIndex);
        }

        public void resetSearchValue()
        {
            searchBox.Text = "";
            search();
        }

        public int getSelectedRow()
        {
            return selectedRow;
        }

        public void rowSelected(int row)
        {
            selectedRow = row;
        }

        public void setColorScheme()
        {
            this.BackColor = ColorHelper.getSet(main.prefs.colorGroup)[5];
            panel.setColorScheme();
        }

        private void searchBox_TextChanged(object sender, EventArgs e)
        {
            search();
        }

        /// <summary>
        /// Sorting gives the rows their plain shades again, so the selection is dropped.
        /// </summary>
        private void sortBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedRow = -1;
            panel.sort(sortBox.SelectedIndex);
        }
    }
}
