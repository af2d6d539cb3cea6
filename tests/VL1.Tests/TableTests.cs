/*
 * Checks the book table that MainDisplay puts in its first tab: row contents, sorting, selection
 * colours, live search, bulk checking, deletion, reading-log entries and colour groups. Each test
 * builds a MainDisplay over Shelf.withBooks data, takes the BookTable through table, and compares
 * a whole row order as one string from titles. Dispose resets windows and shared state after every
 * test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VL1.Col;
using VL1.Helpers;
using VL1.Interface;
using VL1.Interface.Components.Table;
using Xunit;

namespace VL1.Tests
{
    public class TableTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes each test's instance, so windows and state that one test leaves behind
        /// are cleared before the next test runs.
        /// </summary>
        public void Dispose() { Shelf.closeOtherWindows(); Startup.clean(); }

        private static BookTable table(MainDisplay md, int tab)
        {
            TabControl tabs = md.Controls.OfType<TabControl>().First();
            return (BookTable)tabs.TabPages[tab].Controls[0];
        }

        private static string titles(BookTable t)
        {
            // Each title ends with ";", so three rows give "Anathem;Dune;The Hobbit;" and a table
            // with no rows gives an empty string.
            string s = "";
            for (int i = 0; i < t.panel.rowCount(); i++)
                s += t.panel.getBookAtRow(i).title + ";";
            return s;
        }

        [Fact]
        public void MainWindowShowsATabOfBooksForEachOpenCollection()
        {
            Main main = Shelf.withBooks();
            main.collections.add(new Collection(main.register, ""));
            MainDisplay md = new MainDisplay(main);
            Assert.Equal(1, md.Controls.OfType<TabControl>().First().TabCount);
            Assert.Equal("Anathem;Dune;The Hobbit;", titles(table(md, 0)));
            Label[] labels = Shelf.row(table(md, 0), 1).Controls.OfType<Label>().ToArray();
            foreach (string text in new string[] { "Dune", "Frank Herbert", "Paperback", "Chilton", "$9.99", "412 pages" })
                Assert.Contains(labels, l => l.Text == text);
        }

        [Fact]
        public void SortSelectSearchCheckAndDelete()
        {
            Main main = Shelf.withBooks();
            BookTable t = table(new MainDisplay(main), 0);
            // Title skips a leading "The "; author sorts by the last name.
            string[] byKey = { "Anathem;Dune;The Hobbit;", "Dune;Anathem;The Hobbit;", "Anathem;The Hobbit;Dune;",
                "The Hobbit;Dune;Anathem;", "Dune;Anathem;The Hobbit;", "The Hobbit;Dune;Anathem;" };
            // The sorts run in turn on one table, so each key must reorder the rows fully,
            // whatever order the previous key left.
            for (int key = 0; key < 6; key++)
            {
                t.panel.sort(key);
                Assert.Equal(byKey[key], titles(t));
            }

            // A click colours the row; a sort gives every row its plain shade again.
            t.panel.rowSelected(Shelf.row(t, 1));
            // Index 3 of the colour set is the selected shade.
            Assert.Equal(ColorHelper.getSet(0)[3], Shelf.row(t, 1).BackColor);
            Assert.Equal(1, t.getSelectedRow());
            t.panel.sort(0);
            // Plain rows alternate between indices 0 and 2: i % 2 * 2 gives 0, 2, 0 for rows 0, 1,
            // 2.
            for (int i = 0; i < 3; i++)
                Assert.Equal(ColorHelper.getSet(0)[i % 2 * 2], Shelf.row(t, i).BackColor);

            // Setting Text filters the rows at once, and "dun" matching "Dune" shows that case is
            // ignored.
            TextBox search = t.Controls[1].Controls.OfType<TextBox>().First();
            BookRowImage old = Shelf.row(t, 0);
            search.Text = "dun";
            Assert.Equal("Dune;", titles(t));
            // Filtering rebuilds the rows, so a row fetched earlier is disposed and must be
            // fetched again through Shelf.row.
            Assert.True(old.IsDisposed);
            search.Text = "nothing like it";
            Assert.Equal(0, t.panel.rowCount());
            search.Text = "";
            Assert.Equal(3, t.panel.rowCount());

            // Check all and uncheck all act on every row, whichever row's menu is used.
            Shelf.click(Shelf.row(t, 0), "checkAllToolStripMenuItem");
            Assert.True(t.panel.isRowChecked(0) && t.panel.isRowChecked(1) && t.panel.isRowChecked(2));
            Shelf.click(Shelf.row(t, 2), "uncheckAllToolStripMenuItem");
            Assert.False(t.panel.isRowChecked(0) || t.panel.isRowChecked(1) || t.panel.isRowChecked(2));

            // The id is read first because after the delete, row 1 holds another book.
            int dune = t.panel.getBookAtRow(1).id;
            Shelf.click(Shelf.row(t, 1), "deleteToolStripMenuItem");
            Assert.Equal("Anathem;The Hobbit;", titles(t));
            // Deletion reaches the data: the book leaves the store, and its id leaves the book
            // list of the author at index 1.
            Assert.Null(main.collections.c[0].ds.books.get(dune));
            Assert.False(main.collections.c[0].ds.authors.authorAt(1).books.contains(dune));
        }

        [Fact]
        public void AddToReadingLogStoresTheEntryAndListsItInTheLogWindow()
        {
            Main main = Shelf.withBooks();
            BookTable t = table(new MainDisplay(main), 0);
            Shelf.click(Shelf.row(t, 1), "addToReadingLogToolStripMenuItem");
            Assert.Equal(1, main.readingLogs.size());
            ReadingLogs window = Application.OpenForms.OfType<ReadingLogs>().Single();
            ListViewItem entry = window.list.Items[0];
            Assert.Equal(new string[] { "Dune", "New Collection", "412" }, entry.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());

            // Closing first lets the empty check below show that the second add opened no window.
            window.Close();
            main.prefs.openRLOnAdd = false;
            Shelf.click(Shelf.row(t, 0), "addToReadingLogToolStripMenuItem");
            Assert.Equal(2, main.readingLogs.size());
            Assert.Empty(Application.OpenForms.OfType<ReadingLogs>());
        }

        [Fact]
        public void ColorGroupPicksTheRowAndPanelColours()
        {
            Main main = Shelf.withBooks();
            main.prefs.colorGroup = 2;
            BookTable t = table(new MainDisplay(main), 0);
            // Row 0 takes index 0, row 1 takes index 2 and the panel takes index 5 of the chosen
            // set.
            Assert.Equal(ColorHelper.getSet(2)[0], Shelf.row(t, 0).BackColor);
            Assert.Equal(ColorHelper.getSet(2)[2], Shelf.row(t, 1).BackColor);
            Assert.Equal(ColorHelper.getSet(2)[5], t.panel.BackColor);
            // The two sets must differ, or these asserts would also pass with group 0's colours.
            Assert.NotEqual(ColorHelper.getSet(0)[0], ColorHelper.getSet(2)[0]);
        }
    }
}
