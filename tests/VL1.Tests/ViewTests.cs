/*
 * Checks which window opens for a book or for a record linked to it, and what those windows show.
 * Helpers act as a user would: doubleClick raises a control's DoubleClick event, open selects a
 * list entry and double-clicks it, and value finds the control beside a caption. opened fetches
 * the single open form of a type, so a test looks a type up only while one such form is open. The
 * view comes from prefs.viewType, a named menu item, or the index passed to viewBook.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VL1.Col;
using VL1.Interface;
using VL1.Interface.Components.Table;
using VL1.Interface.FullViews;
using VL1.Interface.SimpleViews;
using VL1.Rows;
using Xunit;

namespace VL1.Tests
{
    public class ViewTests : IDisposable
    {
        public void Dispose() { Shelf.closeOtherWindows(); Startup.clean(); }

        private static void doubleClick(Control control)
        {
            // OnDoubleClick is protected, so reflection calls it to run the DoubleClick handlers
            // without mouse input.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The control shown beside a caption of a view.
        /// </summary>
        private static Control value(Form view, string caption)
        {
            // The view's first control holds captions at even indices, each followed by its value
            // control, so the loop steps by two.
            Control rows = view.Controls[0];
            for (int i = 0; i < rows.Controls.Count; i += 2)
                if (rows.Controls[i].Text == caption)
                    return rows.Controls[i + 1];
            // Throwing plain Exception lets Assert.Throws<Exception>, which wants that exact type,
            // prove that a caption is absent.
            throw new Exception("no " + caption);
        }

        private static T opened<T>() where T : Form
        {
            // Single throws when no form of the type is open or when more than one is.
            return Application.OpenForms.OfType<T>().Single();
        }

        /// <summary>
        /// Double-clicks the entry of a view's list, as a user opens it.
        /// </summary>
        private static void open(Form view, string caption, int entry)
        {
            ListBox list = (ListBox)value(view, caption);
            // The entry is selected before the double-click, which opens the selected entry.
            list.SelectedIndex = entry;
            doubleClick(list);
        }

        private static BookTable table(Main main)
        {
            return (BookTable)new MainDisplay(main).Controls.OfType<TabControl>().First().TabPages[0].Controls[0];
        }

        [Fact]
        public void ARowOpensItsBookInTheViewThatPrefsOrTheViewMenuName()
        {
            Main main = Shelf.withBooks();
            BookTable t = table(main);
            BookRowImage dune = Shelf.row(t, 1);
            Type[] kinds = { typeof(SimpleBookView), typeof(SimpleFullBookView), typeof(FullBookView) };
            string[] items = { "simpleToolStripMenuItem", "mediumToolStripMenuItem", "fullToolStripMenuItem" };
            for (int viewType = 0; viewType < 3; viewType++)
            {
                main.prefs.viewType = viewType;
                doubleClick(dune);
                // The last form in OpenForms is taken as the one just opened.
                Assert.Equal(kinds[viewType], Application.OpenForms[Application.OpenForms.Count - 1].GetType());
                Shelf.closeOtherWindows();
                // Prefs are set to 2 - viewType, so for viewType 0 they become 2, yet
                // "simpleToolStripMenuItem" still opens SimpleBookView and leaves prefs at 2.
                main.prefs.viewType = 2 - viewType;
                Shelf.click(dune, items[viewType]);
                Assert.Equal(kinds[viewType], Application.OpenForms[Application.OpenForms.Count - 1].GetType());
                Assert.Equal(2 - viewType, main.prefs.viewType);
                Shelf.closeOtherWindows();
            }
            // The third argument picks the view: 0 here opens SimpleBookView, and 1 below opens
            // SimpleFullBookView.
            main.viewBook(dune.getBook(), main.collections.c[0], 0);
            SimpleBookView simple = opened<SimpleBookView>();
            Assert.Equal("Dune", value(simple, "Title").Text);
            Assert.Equal("Frank Herbert (Author)", ((ListBox)value(simple, "Authors")).Items[0]);
            Assert.Equal("$9.99", value(simple, "Price").Text);
            // The simple view has no Edition caption, so value throws.
            Assert.Throws<Exception>(() => value(simple, "Edition"));
            main.viewBook(dune.getBook(), main.collections.c[0], 1);
            Assert.Equal("Default", value(opened<SimpleFullBookView>(), "Location").Text);
        }

        [Fact]
        public void TheFullBookViewOpensItsAuthorCharacterSeriesAndWork()
        {
            Main main = Shelf.withBooks();
            Collection c = main.collections.c[0];
            Book b = c.ds.books.bookAt(1);
            // Each link is set on both sides where the views read it: the book stores what each
            // add returns, and the character and series list the book's id.
            b.addAuthor(c.ds.authors.add(new Author("John Schoenherr")), "Illustrator");
            Characterr paul = new Characterr("Paul Atreides");
            c.ds.chars.add(paul);
            paul.books.add(b.id);
            b.characters.add(paul.id);
            Series s = new Series("Dune Chronicles");
            b.series = c.ds.series.add(s);
            s.books.add(b.id);
            Work w = new Work("Dune (novel)");
            w.rating = 4;
            b.work.add(c.ds.works.add(w));
            w.characters.add(paul.id);
            b.review.add(c.ds.notes.add(new Note("A classic.")));

            main.prefs.viewType = 2;
            // Without a view index, viewBook follows prefs.viewType, which is 2 here, giving
            // FullBookView.
            main.viewBook(b, c);
            FullBookView full = opened<FullBookView>();
            // The added illustrator comes second, after Frank Herbert, with the role in
            // parentheses.
            Assert.Equal("John Schoenherr (Illustrator)", ((ListBox)value(full, "Authors")).Items[1]);
            Assert.Equal("A classic.", ((ListBox)value(full, "Reviews")).Items[0]);

            open(full, "Authors", 1);
            Assert.Equal("John Schoenherr", value(opened<FullAuthorView>(), "Name").Text);
            open(full, "Characters", 0);
            Assert.Equal("Dune", ((ListBox)value(opened<FullCharacterView>(), "Books")).Items[0]);
            open(full, "Series", 0);
            Assert.Equal("Dune", ((ListBox)value(opened<FullSeriesView>(), "Books")).Items[0]);
            open(full, "Works", 0);
            FullWorkView work = opened<FullWorkView>();
            Assert.Equal("4/5", value(work, "Rating").Text);
            // The other full views open what they list too.
            open(work, "Characters", 0);
            // A second FullCharacterView is now open, so opened<FullCharacterView> would throw
            // from here on.
            Assert.Equal(2, Application.OpenForms.OfType<FullCharacterView>().Count());

            // With prefs at 0, the same lists open simple views, and each kind is opened once, so
            // each lookup below finds a single form.
            main.prefs.viewType = 0;
            open(full, "Authors", 0);
            Assert.Equal("Frank Herbert", value(opened<SimpleAuthorView>(), "Name").Text);
            open(full, "Characters", 0);
            open(full, "Series", 0);
            open(full, "Works", 0);
            Assert.Equal("Paul Atreides", value(opened<SimpleCharacterView>(), "Name").Text);
            Assert.Equal("Dune Chronicles", value(opened<SimpleSeriesView>(), "Name").Text);
            Assert.Equal("Dune (novel)", value(opened<SimpleWorkView>(), "Name").Text);
        }

        [Fact]
        public void ABookWithoutFormatPublisherOrSeriesShowsBlanks()
        {
            Main main = Shelf.withBooks();
            Book bare = new Book("Bare");
            main.collections.c[0].ds.books.add(bare);
            // Index 2 opens FullBookView, where an unset format, publisher and series show as
            // empty text or an empty list.
            main.viewBook(bare, main.collections.c[0], 2);
            FullBookView full = opened<FullBookView>();
            Assert.Equal("", value(full, "Format").Text);
            Assert.Equal("", value(full, "Publisher").Text);
            Assert.Equal("", value(full, "Location").Text);
            Assert.Empty(((ListBox)value(full, "Series")).Items);
        }
    }
}
