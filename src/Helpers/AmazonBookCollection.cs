/*
 * Looks up a list of ISBNs on the Amazon product web service and turns each valid response into a
 * Book in a new Collection, optionally adding editorial reviews as notes and downloaded cover
 * images as media. Run loops on a worker thread and hands each parsed XMLDoc to buildBook.
 * buildBook reads fixed element paths and writes authors, formats, publishers, notes and media
 * into amazonCollection.ds. Progress state is shared through incr and percentDone, and
 * upPercentDone posts it to the controller's bar on the window's thread. controller.done(0) is
 * called once the loop ends.
 */
using System;
using System.Windows.Forms;
using VL1.Col;
using VL1.Interface.Components;
using VL1.Rows;

using System.Threading;
using System.Text;
using System.IO;


namespace VL1.Helpers
{
	public class AmazonBookCollection
	{
		// Entries to be searched for and added.
		string[] isbns;
		Progressible controller;

		// For each ISBN, look up the image.
		bool getImages, getReviews;

		public StringBuilder report;
		/// <summary>
		/// ds.isOpen is set to true in the constructor, before buildBook adds any rows.
		/// </summary>
		public Collection amazonCollection;

		/// <summary>
		/// incr is the bar's share for one step. Each ISBN gets four steps: one in Run and three
		/// for its images.
		/// </summary>
		double incr, percentDone;

		// AmazonBookCollection constructor
		public AmazonBookCollection(String[] isbns,
			Progressible controller, Boolean getImages,Boolean getReviews)
		{
			this.getReviews = getReviews;
			// The ISBN array is cleaned in place, so the caller's array changes too.
			this.isbns = cleanISBNList(isbns);
			this.controller = controller;
			this.getImages = getImages;
			this.amazonCollection = new Collection(new Register(5), "");
			this.amazonCollection.ds.isOpen = true;
		}

		public void Run()
		{
			report = new StringBuilder();
			// Example: 5 ISBNs give incr = 100 / 20 = 5, so a found book moves the bar 20 points
			// and a not-found one moves it 5. With no ISBNs incr is infinite, but the loop never
			// runs to use it.
			incr = 100.0 / (isbns.Length * 4);
			percentDone = 0;
			// Run is on its own thread; the bar and the button are set on the window's thread.
			controller.progressBar().BeginInvoke(new MethodInvoker(delegate
			{
				controller.progressBar().Value = 0;
				controller.button().Enabled = false;
			}));

			try
			{
				//  For each ISBN, do a lookup operation. The ItemId parameter takes
				//  an International Standard Book Number (10- and 13-digit ISBN are 
				//  supported).
				XMLDoc doc;
				for (int i = 0; i < isbns.Length; i++)
				{
					doc = new XMLDoc(SupportClass.makeRequest("http://webservices.amazon.com/onca/xml?" +
									"Service=AWSECommerceService&AWSAccessKeyId=YOUR_AWS_ACCESS_KEY_ID" +
									"&Operation=ItemLookup" +
									"&ItemId=" + isbns[i] +
									"&ResponseGroup=Medium"));
					// A missing Request element or an Errors child means nothing usable came back,
					// and only one progress step is taken for that ISBN.
					if (!isValidResponse(doc))
					{
						this.report.Append("Unable to find anything for " + isbns[i] + ".\n");
					}
					else
					{
						//  If the response is valid, store the data in the Book
						//object.
						Thread thread = new Thread(new ParameterizedThreadStart(buildBook));
						thread.Start(doc);
						// Each book is finished before the next starts and before done(0) shows them.
						thread.Join();
					}
					// This is the step for the lookup itself; buildBook adds the other three.
					upPercentDone();
				}
			}
			catch (Exception)
			{
			}
			// Reached both after the last ISBN and after any exception from the loop, which stops
			// the remaining lookups.
			controller.done(0);
		}

		/// <summary>
		/// Runs on the thread Run starts, and receives the XMLDoc as an Object. Absent elements
		/// give empty strings or 0 rather than failing.
		/// </summary>
		public void buildBook(Object o)
		{
			XMLDoc doc = (XMLDoc)o;
			Book book = new Book("");
			book.title = title(doc);
			amazonCollection.ds.books.add(book);
			book.catalogType = 0;
			book.catalogID = isbn(doc);
			// The value returned by formats.add is what the book keeps as its format; the
			// publisher is handled the same way.
			book.format = amazonCollection.ds.formats.add(new Format(format(doc)));
			book.pages = pages(doc);
			book.publisher = amazonCollection.ds.pubs.add(new Publisher(publisher(doc)));
			book.datePublished = formatDate(datePublished(doc));
			book.currentPrice = currentPrice(doc);
			book.doCurrentPrice = new Date().time;
			book.pricePaid = pricePaid(doc);
			// Each row is {name, role}, with creators before authors.
			string[][] authorList = author(doc);
			int tempID;
			for (int i = 0; i < authorList.Length; i++)
			{
				// The author's own book list gets this book's id, so the link exists on both
				// sides.
				tempID = amazonCollection.ds.authors.add(new Author(authorList[i][0]));
				book.addAuthor(tempID, authorList[i][1]);
				amazonCollection.ds.authors.get(tempID).books.add(book.id);
			}
			book.language = "English";
			book.edition = edition(doc);
			book.copies = 1;
			book.location = amazonCollection.ds.locations.getDefault().id;
			int[] noteIDs;
			if (getReviews) {
				noteIDs = review(doc);
				for (int i = 0; i < noteIDs.Length; i++)
					book.review.add(noteIDs[i]);
			}
			// Both branches take three progress steps, so every found book uses its full four.
			if (getImages)
			{
				getImagesForABook(book, doc);
			} else
			{
				// keep it up to date...
				upPercentDone();
				upPercentDone();
				upPercentDone();
			}
			report.Append("Successfully added " + book.title + " for " + book.catalogID + ".\n");
		}

		/// <summary>
		/// Requires ?xml/ItemLookupResponse/Items/Request to exist and none of Request's direct
		/// children to be named Errors.
		/// </summary>
		public static Boolean isValidResponse(XMLDoc doc)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Request" };
			Tag tag = doc.getTag(structure);
			if (tag == null) return false;
			for (int i = 0; i < tag.size(); i++)
			{
				if (tag.get(i).name.CompareTo("Errors") == 0) return false;
			}
			return true;
		}

		/// <summary>
		/// This getter and the ones below each follow one fixed path from the root. A missing
		/// element yields "" (or 0 for numbers).
		/// </summary>
		public String title(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ItemAttributes", "Title" };
			Tag t = d.getTag(structure);
			if (t == null) return "";
			return t.value;
		}
		public String isbn(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ItemAttributes", "ISBN" };
			Tag t = d.getTag(structure);
			if (t == null) return "";
			return t.value;
		}
		public String format(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ItemAttributes", "Binding" };
			Tag t = d.getTag(structure);
			if (t == null) return "";
			return t.value;
		}
		public int pages(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ItemAttributes", "NumberOfPages" };
			Tag t = d.getTag(structure);
			if (t == null) return 0;
			// A NumberOfPages value that is not a whole number makes Int32.Parse throw.
			return Int32.Parse(t.value);
		}
		public String publisher(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ItemAttributes", "Publisher" };
			Tag t = d.getTag(structure);
			if (t == null) return "";
			return t.value;
		}
		public String datePublished(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ItemAttributes", "PublicationDate" };
			Tag t = d.getTag(structure);
			if (t == null) return "";
			return t.value;
		}
		public String edition(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ItemAttributes", "Edition" };
			Tag t = d.getTag(structure);
			if (t == null) return "";
			return t.value;
		}
		public Double currentPrice(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "OfferSummary", "LowestNewPrice", "FormattedPrice" };
			Tag t = d.getTag(structure);
			if (t == null) return 0;
			return formatPrice(t.value);
		}
		public Double pricePaid(XMLDoc d)
		{
			// The list price is what gets stored as the price paid.
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ItemAttributes", "ListPrice", "FormattedPrice" };
			Tag t = d.getTag(structure);
			if (t == null) return 0;
			return formatPrice(t.value);
		}
		/// <summary>
		/// Each Content element under EditorialReview becomes a Note after entity replacement. The
		/// array holds what notes.add returned for each note, or is empty if no review exists.
		/// </summary>
		public int[] review(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ItemAttributes", "EditorialReviews", "EditorialReview" };
			Tag t = d.getTag(structure);
			if (t == null) return new int[0];
			Tag[] t2 = t.getTagArray("Content");
			int[] reviews = new int[t2.Length];
			for (int i = 0; i < t2.Length; i++)
			{
				reviews[i] = amazonCollection.ds.notes.add(new Note(replaceSpecialChars(t2[i].value)));
			}
			return reviews;
		}
		/// <summary>
		/// Searches the whole document for Author and Creator tags. Creators fill the first rows,
		/// with their role taken from extra[0], and authors follow with the role "Author". If
		/// getTags returns null for Author, the result is empty even when creators exist.
		/// </summary>
		public string[][] author(XMLDoc d)
		{
			Tag[] authorTags = d.getTags("Author");
			Tag[] creatorTags = d.getTags("Creator");
			string[][] retarr = new String[0][];
			if (authorTags != null)
			{
				int count = 0;
				retarr = new string[authorTags.Length][];
				if (creatorTags != null)
				{
					retarr = new string[authorTags.Length + creatorTags.Length][];
					for (; count < creatorTags.Length; count++)
					{
						retarr[count] = new String[2];
						retarr[count][0] = creatorTags[count].value;
						retarr[count][1] = (String)(creatorTags[count].extra[0]);
					}
				}
				for (int i = 0; i < authorTags.Length; i++)
				{
					retarr[count] = new String[2];
					retarr[count][0] = authorTags[i].value;
					retarr[count][1] = "Author";
					count++;
				}
			}
			return retarr;
		}
		public static double formatDate(String s)
		{
			return Date.parse(s);
		}
		/// <summary>
		/// Drops the first character and parses the rest, so "$12.99" gives 12.99. A null, empty or
		/// unparsable string returns 0.
		/// </summary>
		public static double formatPrice(String s)
		{
			Double temp = 0;
			try
			{
				temp = Double.Parse(s.Substring(1));
			}
			catch (Exception) { }
			return temp;
		}
		/// <summary>
		/// Tries three places in turn: the ImageSets path, a SmallImage URL directly under Item,
		/// then the first SmallImage tag anywhere. If none is found it returns "". The medium and
		/// large versions use the same order.
		/// </summary>
		public String tryToGetSmallImageAddress(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ImageSets", "ImageSet", "SmallImage", "URL" };
			Tag t = d.getTag(structure);
			if (t == null)
			{
				structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "SmallImage", "URL" };
				t = d.getTag(structure);
				if (t == null)
				{
					t = d.getFirst("SmallImage");
					if (t == null) return "";
				}
			}
			return t.value;
		}
		public String tryToGetMediumImageAddress(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ImageSets", "ImageSet", "MediumImage", "URL" };
			Tag t = d.getTag(structure);
			if (t == null)
			{
				structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "MediumImage", "URL" };
				t = d.getTag(structure);
				if (t == null)
				{
					t = d.getFirst("MediumImage");
					if (t == null) return "";
				}
			}
			return t.value;
		}
		/*
		 * Some entries will have only a small image, others have only a large image.
		 * Various functions are provided to find all available info.
		 * */
		public String tryToGetLargeImageAddress(XMLDoc d)
		{
			String[] structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "ImageSets", "ImageSet", "LargeImage", "URL" };
			Tag t = d.getTag(structure);
			if (t == null)
			{
				structure = new String[] { "?xml", "ItemLookupResponse", "Items", "Item", "LargeImage", "URL" };
				t = d.getTag(structure);
				if (t == null)
				{
					t = d.getFirst("LargeImage");
					if (t == null) return "";
				}
			}
			return t.value;
		}

		/*
		* get and Image, given a book object...
		* */
		public void getImagesForABook(Book b, XMLDoc d) {
		String smallURL = tryToGetSmallImageAddress(d);
		String mediumURL = tryToGetMediumImageAddress(d);
		String largeURL = tryToGetLargeImageAddress(d);
		String path = imageFolderFor(b.catalogID);
		// With no usable folder nothing is downloaded, but the three progress steps are still
		// taken.
		if (path == null)
		{
			upPercentDone();
			upPercentDone();
			upPercentDone();
			return;
		}
		// A size is added as media only if it has an address and its download succeeds. coverPic
		// is overwritten each time, so the largest image that arrives becomes the cover.
		if (smallURL.CompareTo("") != 0 && FileHelper.downloadFile(smallURL, path + "Small.jpg")){
			Media m = new Media("Small Cover", path + "Small.jpg", 0);
			int mID = amazonCollection.ds.media.add(m);
			b.media.add(mID);
			b.coverPic = mID;
		}
		upPercentDone();
		if (mediumURL.CompareTo("") != 0 && FileHelper.downloadFile(mediumURL, path + "Medium.jpg")){
			Media m = new Media("Medium Cover", path + "Medium.jpg", 0);
			int mID = amazonCollection.ds.media.add(m);
			b.media.add(mID);
			b.coverPic = mID;
		}
		upPercentDone();
		if (largeURL.CompareTo("") != 0 && FileHelper.downloadFile(largeURL, path + "Large.jpg")) {
			Media m = new Media("Large Cover", path + "Large.jpg", 0);
			int mID = amazonCollection.ds.media.add(m);
			b.media.add(mID);
			b.coverPic = mID;
		}
		Console.WriteLine("Book.media.size() == " + b.media.size());
		upPercentDone();
	 }

		/// <summary>
		/// Resolves a folder named after the catalog ID under the startup folder, with a trailing
		/// separator so file names can be appended. Returns null if the path resolves outside that
		/// folder (for example an ID containing "..\") or if resolution throws.
		/// </summary>
		private static String imageFolderFor(String catalogID)
		{
			try
			{
				String basePath = Path.GetFullPath(Application.StartupPath + "\\");
				String path = Path.GetFullPath(Application.StartupPath + "\\" + catalogID + "\\");
				if (!path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)) return null;
				return path;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Removes every hyphen, then trims commas and spaces from both ends, so "12-34 ," becomes
		/// "1234". Inner spaces and commas stay.
		/// </summary>
		public String[] cleanISBNList(String[] s)
		{
			char[] charSet = new char[] { '-', ',', ' ' };
			for (int i = 0; i < s.Length; i++)
			{
				s[i] = s[i].Replace("-", "");
				s[i] = s[i].Trim(charSet);
			}
			return s;
		}
		private void upPercentDone()
		{
			// The value is copied to a local before BeginInvoke, so the posted delegate shows this
			// step's total. The cast truncates, so 12.5 shows as 12.
			percentDone += incr;
			int value = (int)percentDone;
			controller.progressBar().BeginInvoke(new MethodInvoker(delegate { controller.progressBar().Value = value; }));
		}
		/// <summary>
		/// &amp;lt; and &amp;gt; are decoded first, so "&amp;lt;BR&amp;gt;" also ends up as a line
		/// break. Only uppercase &lt;BR&gt; is replaced.
		/// </summary>
		public static String replaceSpecialChars(String s)
		{
			String ret = s.Replace("&lt;", "<");
			ret = ret.Replace("&gt;", ">");
			return ret.Replace("<BR>", "\n");
		}
	}
}
