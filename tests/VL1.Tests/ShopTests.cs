/*
 * UI tests of the shop window. The program's web requests go through an HTTP proxy pointed at the
 * AmazonService started on a free local port, so searches are answered locally. A search is
 * started from the window's button, and hits pumps messages until the results table is replaced,
 * with a 30-second limit. Other tests cover XMLDoc parsing, the no-results dialog, the Similar
 * Items context menu, and the other store choices that open the browser or the in-window view.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using VL1.Col;
using VL1.Helpers;
using VL1.Interface;
using VL1.Interface.Components;
using VL1.Interface.Components.Table;
using VL1.Rows;
using Xunit;

namespace VL1.Tests
{
    public class ShopTests : IDisposable
    {
        /// <summary>
        /// Static so the service is started only once per test run; later constructors just set the
        /// proxy again.
        /// </summary>
        private static int port;

        /// <summary>
        /// The program reaches the Amazon service stand-in as its HTTP proxy, on a free port here.
        /// </summary>
        public ShopTests()
        {
            if (port == 0)
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                AmazonService.AmazonService.start(port);
            }
            // Set on every construction because other tests, such as ReminderTests, set
            // DefaultWebProxy to null.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            // As under a debugger on Windows: a control set from another thread throws.
            Control.CheckForIllegalCrossThreadCalls = true;
        }

        public void Dispose() { Shelf.closeOtherWindows(); Startup.clean(); }

        /// <summary>
        /// Runs the window's events until the hits are shown.
        /// </summary>
        private static BookTable hits(ShopView shop, BookTable before)
        {
            // Waits up to 30 seconds; if the table was never replaced, the NotSame assert fails
            // the test.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (shop.results == before && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.NotSame(before, shop.results);
            return shop.results;
        }

        private static string titles(BookTable t)
        {
            // Each title is followed by ';', so one row gives "The Hobbit;".
            string s = "";
            for (int i = 0; i < t.panel.rowCount(); i++)
                s += t.panel.getBookAtRow(i).title + ";";
            return s;
        }

        private static ShopView open(Main main)
        {
            ShopView shop = new ShopView(main, -1, main.collections.c[0]);
            shop.Show();
            return shop;
        }

        private static void search(ShopView shop)
        {
            shop.button().PerformClick();
        }

        [Fact]
        public void AnAmazonSearchListsTheHitsAndImportCopiesTheCheckedOnes()
        {
            Main main = Shelf.withBooks();
            ShopView shop = open(main);
            // Set after the window opens; the first search is expected to bring no reviews.
            main.prefs.getAmazonReviews = false;
            shop.title.Text = "hobbit";
            search(shop);
            // before is null because results stays null until the first search finishes.
            BookTable first = hits(shop, null);
            Assert.Equal("The Hobbit;", titles(first));
            Assert.Equal(0, shop.results.panel.getBookAtRow(0).review.size());
            main.prefs.getAmazonReviews = true;

            shop.title.Text = "";
            shop.author.Text = "Frank Herbert";
            search(shop);
            BookTable t = hits(shop, first);
            Assert.Equal("Children of Dune;Dune;Dune Messiah;", titles(t));
            // Showing the new table disposes of the one it replaces.
            Assert.True(first.IsDisposed);
            Book dune = t.panel.getBookAtRow(1);
            Assert.Equal(3, dune.media.size());
            Assert.NotEqual(-1, dune.coverPic);
            Assert.Equal(528, dune.pages);
            Assert.Equal(7.49, dune.currentPrice);
            Assert.Equal("Illustrator", dune.typeAt(0));

            // Rows 1 and 2 are Dune and Dune Messiah, so the import adds two books to the three: 5
            // in all.
            Shelf.row(t, 1).check();
            Shelf.row(t, 2).check();
            shop.Controls.OfType<Button>().Single(b => b.Text == "Import").PerformClick();
            Collection c = main.collections.c[0];
            Assert.Equal(5, c.ds.books.size());
            main.close();

            Main again = new Main();
            c = again.collections.c[0];
            // The imported books follow the three existing ones, so the imported Dune is at index
            // 3.
            Assert.Equal("The Hobbit;Dune;Anathem;Dune;Dune Messiah;", string.Concat(Enumerable.Range(0, 5).Select(i => c.ds.books.bookAt(i).title + ";")));
            Book imported = c.ds.books.bookAt(3);
            // The author order follows the hit, with the illustrator first, and the import links
            // the author back to the book.
            Assert.Equal("John Schoenherr, Frank Herbert", c.ds.authors.display(imported.getAuthorIndex()));
            Assert.Equal("Illustrator", imported.typeAt(0));
            Assert.True(c.ds.authors.get(imported.authorAt(1)).books.contains(imported.id));
            Assert.Equal("Paperback", c.ds.formats.get(imported.format).name);
            Assert.Equal("Ace", c.ds.pubs.get(imported.publisher).name);
            Assert.StartsWith("Set on the desert planet Arrakis", c.ds.notes.get(imported.review.elementAt(0)).note);
            Assert.Equal("Large Cover", c.ds.media.get(imported.coverPic).descr);
            // The cover is stored as a local file; Startup.clean removes the ISBN-named folders
            // these land in.
            Assert.True(File.Exists(c.ds.media.get(imported.coverPic).location));
        }
    
        private static string[] searchClosingDialog(ShopView shop)
        {
            return Shelf.closingDialog(delegate { search(shop); });
        }

        [Fact]
        public void XMLDocReadsLocalNamesAndGivesNullOrEmptyForWhatIsMissing()
        {
            // Prefixed names check that lookups match local names without the namespace prefix.
            XMLDoc doc = new XMLDoc("<a:ItemLookupResponse xmlns:a='urn:x'><a:Items><a:Request/><a:Item>"
                + "<a:Creator Role='Editor'>Ann</a:Creator></a:Item></a:Items></a:ItemLookupResponse>");
            Assert.True(AmazonBookCollection.isValidResponse(doc));
            Assert.Equal("Ann", doc.getFirst("Creator").value);
            Assert.Equal("Editor", doc.getFirst("Creator").extra[0]);
            // For a missing tag, getTags gives null, while getTagArray on an element gives an
            // empty array.
            Assert.Null(doc.getTags("Author"));
            Assert.Empty(doc.getFirst("Item").getTagArray("Author"));
            // A path through a missing element gives null rather than throwing.
            Assert.Null(doc.getTag(new string[] { "?xml", "ItemLookupResponse", "Nope", "Item" }));
            // An empty document is not a valid response.
            Assert.False(AmazonBookCollection.isValidResponse(new XMLDoc("")));
        }

        [Fact]
        public void ASearchWithNoFieldsOrNoMatchShowsNoResultsFound()
        {
            ShopView shop = open(Shelf.withBooks());
            // Even with every field empty, the search shows the dialog, and results stays null
            // throughout.
            Assert.Equal(new string[] { "Sorry", "No results found" }, searchClosingDialog(shop));
            shop.author.Text = "Nobody At All";
            Assert.Equal(new string[] { "Sorry", "No results found" }, searchClosingDialog(shop));
            // Not "Harper" Perennial's books: the "&" stays in the term.
            shop.author.Text = "";
            shop.publisher.Text = "Harper & Row";
            Assert.Equal(new string[] { "Sorry", "No results found" }, searchClosingDialog(shop));
            Assert.Null(shop.results);
        }

        [Fact]
        public void SimilarItemsSearchesAmazonForTheBooksFirstAuthor()
        {
            Main main = Shelf.withBooks();
            // The first control of the first tab is the main book table; row 1 is Dune.
            BookTable t = (BookTable)new MainDisplay(main).Controls.OfType<TabControl>().First().TabPages[0].Controls[0];
            Shelf.click(Shelf.row(t, 1), "similarItemsToolStripMenuItem");
            ShopView shop = Application.OpenForms.OfType<ShopView>().Single();
            Assert.Equal("Frank Herbert", shop.author.Text);
            // The shop opens with the book's first author filled in and searches straight away.
            Assert.Equal("Children of Dune;Dune;Dune Messiah;", titles(hits(shop, null)));
        }

        [Fact]
        public void TheOtherStoresOpenTheBrowserOnTheirSearchOrShowTheirPageInTheWindow()
        {
            Shelf.fakeBrowser();
            ShopView shop = open(Shelf.withBooks());
            shop.title.Text = "Dune Messiah";
            shop.author.Text = "Frank Herbert";
            // Stores 1 and 3 start the browser with a search address in which title and author are
            // URL-encoded, spaces as %20.
            shop.store.SelectedIndex = 1;
            search(shop);
            Assert.Equal("http://www.anrdoezrs.net/interactive?pid=YOUR_PID&aid=YOUR_AID&url=http://www.abebooks.com/servlet/SearchResults&tn=Dune%20Messiah&an=Frank%20Herbert",
                Shelf.browserStarted(1)[0]);
            shop.store.SelectedIndex = 3;
            search(shop);
            Assert.Equal("http://books.search.ebay.com/Dune%20Messiah+Frank%20Herbert", Shelf.browserStarted(2)[1]);

            // Stores 2 and 4 show a page in the window's browser, and store 0 hides it and lists
            // hits. The test waits for those hits so the next search starts only after them.
            Assert.False(shop.browser.Visible);
            shop.store.SelectedIndex = 2;
            search(shop);
            Assert.True(shop.browser.Visible);
            shop.store.SelectedIndex = 0;
            search(shop);
            Assert.False(shop.browser.Visible);
            hits(shop, null);
            shop.store.SelectedIndex = 4;
            search(shop);
            Assert.True(shop.browser.Visible);
        }
    }
}
