/*
 * Builds a shop window. The top holds the store and search fields, a Search button and a progress
 * bar. A content panel in the middle holds a hidden web browser, and an Import button sits below.
 * Search passes the store index and the five field texts to ShopHelper, which reports back through
 * done. When that result is 0, the hits collection from helper.aBCDone is shown as a BookTable
 * with "Import" check boxes. Import copies each checked hit into the collection the window was
 * opened for. progressBar and button expose the progress bar and Search button through
 * Progressible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VL1.Col;
using VL1.Helpers;
using VL1.Interface.Components;
using VL1.Interface.Components.Table;
using VL1.Rows;

namespace VL1.Interface
{
    /// <summary>
    /// Searches a store. Amazon's hits are listed with "Import" check boxes, and Import copies the
    /// checked ones into the collection the window was opened for. Barnes &amp; Noble and Powell's
    /// show in the window's browser; AbeBooks and eBay open in the web browser.
    /// </summary>
    public class ShopView : Form, Progressible, ColorForm
    {
        private Main main;
        private Collection collection;
        private ShopHelper helper;
        public ComboBox store;
        public TextBox keywords, title, author, publisher, isbn;
        private Button search, import;
        private ProgressBar progress;
        public WebBrowser browser;
        private Panel content;
        public BookTable results;

        /// <summary>
        /// bookID -1 gives an empty form; otherwise Amazon is searched at once for the first author
        /// of that book of c.
        /// </summary>
        public ShopView(Main main, int bookID, Collection c)
        {
            this.main = main;
            this.collection = c;
            this.Text = "Shop";
            this.Size = new Size(560, 640);

            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 176;
            store = new ComboBox();
            store.DropDownStyle = ComboBoxStyle.DropDownList;
            // In ShopHelper.shop's store numbers.
            store.Items.AddRange(new object[] { "Amazon", "AbeBooks", "Barnes & Noble", "eBay", "Powell's" });
            store.SelectedIndex = 0;
            keywords = new TextBox();
            title = new TextBox();
            author = new TextBox();
            publisher = new TextBox();
            isbn = new TextBox();
            string[] captions = { "Store", "Keywords", "Title", "Author", "Publisher", "ISBN" };
            // Captions and fields share an order, one row each. Labels sit at y 8 + i * 26 and
            // fields 3 pixels higher. For example, ISBN (i 5) is at 135, inside the 176-pixel top
            // panel.
            Control[] fields = { store, keywords, title, author, publisher, isbn };
            for (int i = 0; i < fields.Length; i++)
            {
                Label label = new Label();
                label.Text = captions[i];
                label.Location = new Point(8, 8 + i * 26);
                label.AutoSize = true;
                fields[i].Location = new Point(80, 5 + i * 26);
                fields[i].Width = 260;
                top.Controls.Add(label);
                top.Controls.Add(fields[i]);
            }
            search = new Button();
            search.Text = "Search";
            search.Location = new Point(360, 5);
            search.Click += new EventHandler(this.search_Click);
            progress = new ProgressBar();
            progress.Location = new Point(360, 36);
            progress.Width = 160;
            top.Controls.Add(search);
            top.Controls.Add(progress);

            import = new Button();
            import.Text = "Import";
            import.Dock = DockStyle.Bottom;
            import.Click += new EventHandler(this.import_Click);

            content = new Panel();
            content.Dock = DockStyle.Fill;
            browser = new WebBrowser();
            browser.Dock = DockStyle.Fill;
            browser.Visible = false;
            content.Controls.Add(browser);

            // content is the Fill control and is added before the Bottom and Top ones, so the
            // Import button and the search form keep their edges.
            this.Controls.Add(content);
            this.Controls.Add(import);
            this.Controls.Add(top);
            // Enter runs Search from any field.
            this.AcceptButton = search;
            // The helper gets this window, so it can use the progress bar, the Search button and
            // done. It also gets the browser to show pages in.
            helper = new ShopHelper(this, main, browser);
            setColorScheme();

            if (bookID != -1)
            {
                // Only the first author is filled in. A book with no authors leaves the box blank,
                // but the search still runs.
                Book b = c.ds.books.get(bookID);
                if (b.authorCount() > 0)
                    author.Text = c.ds.authors.get(b.authorAt(0)).name;
                // The search is tied to Shown, so it starts once the window is on screen, not
                // inside the constructor.
                this.Shown += new EventHandler(this.search_Click);
            }
        }

        public ProgressBar progressBar()
        {
            return progress;
        }

        public Button button()
        {
            return search;
        }

        /// <summary>
        /// Called from the search's thread; the hits are shown on the window's own thread.
        /// </summary>
        public void done(int result)
        {
            // done runs on the search's thread, and controls may be touched only from the thread
            // that made them. BeginInvoke posts the work to that thread without waiting.
            this.BeginInvoke(new MethodInvoker(delegate
            {
                // Search is enabled again whatever the result, but only a result of 0 shows hits.
                search.Enabled = true;
                if (result == 0)
                    showResults();
            }));
        }

        private void showResults()
        {
            // The previous table is disposed, so the content panel never holds more than one
            // results table.
            if (results != null)
                results.Dispose();
            results = new BookTable(helper.aBCDone(), "Import", main);
            results.Dock = DockStyle.Fill;
            content.Controls.Add(results);
        }

        public void setColorScheme()
        {
            this.BackColor = ColorHelper.getSet(main.prefs.colorGroup)[5];
        }

        private void search_Click(object sender, EventArgs e)
        {
            // Whether the browser is hidden first is decided by the helper's shouldHideBrowser.
            if (helper.shouldHideBrowser)
                browser.Visible = false;
            // The texts are passed in the order keywords, title, author, publisher, ISBN.
            helper.shop(store.SelectedIndex, new string[] { keywords.Text, title.Text, author.Text, publisher.Text, isbn.Text });
        }

        /// <summary>
        /// Copies the checked hits, with what they point to, into the collection.
        /// </summary>
        private void import_Click(object sender, EventArgs e)
        {
            // Before any search has shown results there is nothing to import.
            if (results == null)
                return;
            Collection hits = helper.aBCDone();
            // The checked rows are ids of books in the hits collection, which is why they are
            // looked up there.
            Index checkedBooks = results.panel.getAllCheckedRows();
            for (int i = 0; i < checkedBooks.size(); i++)
            {
                // The hits collection goes along with the book, since the book's ids refer to
                // records in it and not in the target collection.
                collection.importBook(hits.ds.books.get(checkedBooks.elementAt(i)), hits);
            }
        }
    }
}
