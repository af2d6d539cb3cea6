// Stand-in for the Amazon product service, for running VL1 where it cannot be reached. It is an
// HTTP server on 127.0.0.1 that the program uses as its HTTP proxy (http_proxy), so every request
// the program makes comes here. It answers Operation=ItemSearch (Keywords, Title, Author,
// Publisher, ASIN) and Operation=ItemLookup (ItemId) from catalogue.xml, in the element paths
// VL1 reads, and draws the cover images that its answers name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace AmazonService
{
    public class AmazonService
    {
        private XElement[] books;

        public AmazonService(string cataloguePath)
        {
            books = XDocument.Load(cataloguePath).Root.Elements("book").ToArray();
        }

        /// <summary>
        /// Usage: AmazonService.exe [port]; the port is 18080 when not given.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = (args.Length > 0) ? int.Parse(args[0]) : 18080;
            Console.WriteLine("Amazon service stand-in on 127.0.0.1:" + port);
            start(port).Join();
        }

        /// <summary>
        /// Serves on 127.0.0.1:port on a background thread, with the catalogue beside this program.
        /// </summary>
        public static Thread start(int port)
        {
            AmazonService service = new AmazonService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.xml"));
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread thread = new Thread(delegate()
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(delegate() { service.answer(client); }) { IsBackground = true }.Start();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Reads one request, whose target is a whole address as a proxy gets it, and answers it.
        /// </summary>
        private void answer(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = reader.ReadLine().Split(' ');
                while (reader.ReadLine().Length > 0) { }
                Uri uri = new Uri(requestLine[1].StartsWith("/") ? "http://localhost" + requestLine[1] : requestLine[1]);
                string status = "200 OK", type = "text/xml";
                byte[] body;
                // Only the operation and the search fields are read from the query; the access
                // key, signature, SearchIndex and ResponseGroup are never checked, while the real
                // service rejects a request that lacks a valid key and signature.
                Dictionary<string, string> query = parse(uri.Query);
                if (uri.AbsolutePath.EndsWith(".jpg"))
                {
                    type = "image/jpeg";
                    body = cover(uri.AbsolutePath);
                }
                else if (get(query, "Operation") == "ItemSearch")
                    body = Encoding.UTF8.GetBytes(itemSearch(query).ToString());
                else if (get(query, "Operation") == "ItemLookup")
                    body = Encoding.UTF8.GetBytes(itemLookup(query).ToString());
                else
                {
                    status = "404 Not Found";
                    type = "text/plain";
                    body = Encoding.UTF8.GetBytes("Not found: " + uri);
                }
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\nContent-Type: " + type
                    + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        private static Dictionary<string, string> parse(string query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in query.TrimStart('?').Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    values[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return values;
        }

        private static string get(Dictionary<string, string> query, string name)
        {
            string value;
            return query.TryGetValue(name, out value) ? value.Trim() : "";
        }

        private static bool holds(string text, string part)
        {
            return text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static string people(XElement book)
        {
            return string.Join(" ", book.Elements().Where(e => e.Name != "review").Select(e => e.Value));
        }

        /// <summary>
        /// A book matches when it meets every criterion given: each keyword in its title, people or
        /// publisher; the title, an author or creator, and the publisher holding the text given;
        /// the ASIN equal. With no criterion nothing matches.
        /// </summary>
        private bool matches(XElement book, Dictionary<string, string> query)
        {
            string keywords = get(query, "Keywords"), title = get(query, "Title"), author = get(query, "Author"),
                publisher = get(query, "Publisher"), asin = get(query, "ASIN");
            if (keywords + title + author + publisher + asin == "")
                return false;
            string all = (string)book.Attribute("title") + " " + people(book) + " " + (string)book.Attribute("publisher");
            return keywords.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).All(k => holds(all, k))
                && holds((string)book.Attribute("title"), title)
                && holds(people(book), author)
                && holds((string)book.Attribute("publisher"), publisher)
                && (asin == "" || asin == (string)book.Attribute("asin"));
        }

        /// <summary>
        /// Items/Request, with Errors under it when nothing was found.
        /// </summary>
        private static XElement request(bool found)
        {
            XElement request = new XElement("Request", new XElement("IsValid", "True"));
            if (!found)
                request.Add(new XElement("Errors", new XElement("Error", new XElement("Code", "AWS.ECommerceService.NoExactMatches"),
                    new XElement("Message", "We did not find any matches for your request."))));
            return request;
        }

        /// <summary>
        /// All hits come back in one answer, each with only its ASIN and image links, whatever
        /// ResponseGroup asks for; the real ItemSearch returns results in pages of ten, chosen by
        /// ItemPage.
        /// </summary>
        private XElement itemSearch(Dictionary<string, string> query)
        {
            XElement[] hits = books.Where(b => matches(b, query)).ToArray();
            return new XElement("ItemSearchResponse", new XElement("Items", request(hits.Length > 0),
                new XElement("TotalResults", hits.Length),
                hits.Select(b => new XElement("Item", new XElement("ASIN", (string)b.Attribute("asin")), images(b)))));
        }

        /// <summary>
        /// ItemId is compared whole with one ASIN, so a comma-separated list finds nothing here,
        /// unlike the real ItemLookup, which takes several ids at once.
        /// </summary>
        private XElement itemLookup(Dictionary<string, string> query)
        {
            XElement[] hits = books.Where(b => (string)b.Attribute("asin") == get(query, "ItemId")).ToArray();
            return new XElement("ItemLookupResponse", new XElement("Items", request(hits.Length > 0), hits.Select(b => item(b))));
        }

        private static XElement[] images(XElement b)
        {
            string asin = (string)b.Attribute("asin");
            return new XElement[] {
                new XElement("SmallImage", new XElement("URL", "http://images.amazon.com/images/P/" + asin + ".SMALL.jpg")),
                new XElement("MediumImage", new XElement("URL", "http://images.amazon.com/images/P/" + asin + ".MEDIUM.jpg")),
                new XElement("LargeImage", new XElement("URL", "http://images.amazon.com/images/P/" + asin + ".LARGE.jpg")) };
        }

        private static XElement price(string name, string formatted)
        {
            return new XElement(name, new XElement("FormattedPrice", formatted));
        }

        /// <summary>
        /// An item as ResponseGroup=Medium gives it. The editorial reviews sit under ItemAttributes,
        /// where VL1 reads them.
        /// </summary>
        private static XElement item(XElement b)
        {
            XElement attributes = new XElement("ItemAttributes",
                b.Elements("author").Select(a => new XElement("Author", a.Value)),
                b.Elements("creator").Select(c => new XElement("Creator", new XAttribute("Role", (string)c.Attribute("role")), c.Value)),
                new XElement("Binding", (string)b.Attribute("binding")),
                new XElement("ISBN", (string)b.Attribute("asin")),
                price("ListPrice", (string)b.Attribute("listPrice")),
                new XElement("NumberOfPages", (string)b.Attribute("pages")),
                new XElement("PublicationDate", (string)b.Attribute("date")),
                new XElement("Publisher", (string)b.Attribute("publisher")),
                new XElement("Title", (string)b.Attribute("title")));
            if ((string)b.Attribute("edition") != "")
                attributes.Add(new XElement("Edition", (string)b.Attribute("edition")));
            if (b.Element("review") != null)
                attributes.Add(new XElement("EditorialReviews", new XElement("EditorialReview",
                    new XElement("Source", "Product Description"), new XElement("Content", b.Element("review").Value))));
            return new XElement("Item", new XElement("ASIN", (string)b.Attribute("asin")), images(b), attributes,
                new XElement("OfferSummary", price("LowestNewPrice", (string)b.Attribute("lowestPrice"))));
        }

        /// <summary>
        /// A cover for "/images/P/ASIN.SIZE.jpg", drawn with the book's title at SMALL, MEDIUM or
        /// LARGE size.
        /// </summary>
        private byte[] cover(string path)
        {
            // The cover is a plain block coloured from the title's hash with the title drawn on
            // it, not a photo of the book; its width is two thirds of its height, so MEDIUM gives
            // 106 by 160, and any size name other than SMALL or MEDIUM gives 333 by 500.
            string[] parts = Path.GetFileName(path).Split('.');
            XElement book = books.FirstOrDefault(b => (string)b.Attribute("asin") == parts[0]);
            string title = (book == null) ? parts[0] : (string)book.Attribute("title");
            int height = (parts.Length > 1 && parts[1] == "SMALL") ? 75 : (parts.Length > 1 && parts[1] == "MEDIUM") ? 160 : 500;
            using (Bitmap bitmap = new Bitmap(height * 2 / 3, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (MemoryStream jpeg = new MemoryStream())
            {
                g.Clear(Color.FromArgb(unchecked((int)0xFF000000) | (title.GetHashCode() & 0x7F7F7F)));
                g.DrawString(title, new Font(FontFamily.GenericSansSerif, height / 12f), Brushes.White,
                    new RectangleF(4, 4, bitmap.Width - 8, bitmap.Height - 8));
                bitmap.Save(jpeg, ImageFormat.Jpeg);
                return jpeg.ToArray();
            }
        }
    }
}
