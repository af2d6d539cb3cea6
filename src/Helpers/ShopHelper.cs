/*
 * Turns a set of search terms into a book search at one of five stores, chosen by number. `shop`
 * dispatches on the store number. Two stores open an external browser process with a query URL
 * built from the escaped terms. Two others show content in the embedded WebBrowser. Store 0 sends
 * an item search request, collects the returned item IDs and starts an AmazonBookCollection on its
 * own thread. The caller reads that collection later through `aBCDone`, which depends on the `abc`
 * field having been set by a search that found items.
 */
using System;
using VL1.Col;
using System.Threading;
using System.Diagnostics;

namespace VL1.Helpers
{
	public class ShopHelper
	{
		/// <summary>
		/// Assigned only when an Amazon search returns at least one item; until then it is null and
		/// `aBCDone` would throw.
		/// </summary>
		private AmazonBookCollection abc;
		private VL1.Interface.Components.Progressible controller;
		private Main main;
		private System.Windows.Forms.WebBrowser webPage;
		/// <summary>
		/// Starts true; `shopAtBN` and `shopAtPowells` clear it and set it back to true before they
		/// return.
		/// </summary>
		public bool shouldHideBrowser;

        public ShopHelper(VL1.Interface.Components.Progressible controller, Main main, System.Windows.Forms.WebBrowser webPage)
		{
			this.controller = controller;
			this.main = main;
			this.webPage = webPage;
			shouldHideBrowser = true;
		}
		/// <summary>
		/// A storeNumber outside 0 to 4 does nothing. Stores 0 and 1 read exactly five entries
		/// (keyword, title, author, publisher, then an ID), so parameters must hold at least five
		/// there; empty strings are skipped, and a null entry would throw on CompareTo.
		/// </summary>
		public void  shop(int storeNumber, string[] parameters)
		{
			switch (storeNumber)
			{
				
				case 0: 
					shopAtAmazon(parameters);
					break;
				
				case 1: 
					shopAtAbeBooks(parameters);
					break;
				
				case 2: 
					shopAtBN(parameters);
					break;
				
				case 3: 
					shopAtEBay(parameters);
					break;
				
				case 4: 
					shopAtPowells(parameters);
					break;
				
				default: 
					break;
				
			}
		}

		private void  shopAtEBay(string[] parameters)
		{
			// `parametersToString` leaves a trailing "+", which is trimmed before launch; with no
			// nonempty terms the base URL ends in "/" and is opened unchanged.
			string url = "http://books.search.ebay.com/" + parametersToString(parameters);
            Process.Start("IExplore.exe", url.EndsWith("+") ? url.Substring(0, url.Length - 1) : url);
		}

		private void  shopAtAbeBooks(string[] parameters)
		{
			string url = "http://www.anrdoezrs.net/interactive?pid=YOUR_PID&aid=YOUR_AID&url=http://www.abebooks.com/servlet/SearchResults";
			// Each nonempty field adds its own named query pair, escaped by `formatForWeb`; fields
			// that are empty add nothing.
			if (parameters[0].CompareTo("") != 0)
			{
				url += "&kn=" + formatForWeb(parameters[0]);
			}
			if (parameters[1].CompareTo("") != 0)
			{
				url += "&tn=" + formatForWeb(parameters[1]);
			}
			if (parameters[2].CompareTo("") != 0)
			{
				url += "&an=" + formatForWeb(parameters[2]);
			}
			if (parameters[3].CompareTo("") != 0)
			{
				url += "&pn=" + formatForWeb(parameters[3]);
			}
			if (parameters[4].CompareTo("") != 0)
			{
				url += "&isbn=" + formatForWeb(parameters[4]);
			}
            Process.Start("IExplore.exe", url);
		}

		private void  shopAtPowells(string[] parameters)
		{
			shouldHideBrowser = false;
			string url = "http://powells.com/partners/banners/banner2.html?YOUR_PARTNER_ID";
			// Setting Url starts navigation in the embedded browser rather than in a separate
			// process.
			webPage.Visible = true;
            webPage.Url = new System.Uri(url);
			shouldHideBrowser = true;
		}

		private void  shopAtBN(string[] parameters)
		{
			shouldHideBrowser = false;
			// The page is a fixed HTML search form in which the user types the query; the given
			// parameters are not placed into it.
			string bnStuff = bnComSearch();
			webPage.Visible = true;
            webPage.DocumentText = bnStuff;
			shouldHideBrowser = true;
		}

		private void  shopAtAmazon(string[] parameters)
		{
			string amazonRequest = "http://webservices.amazon.com/onca/xml?Service=AWSECommerceService&AWSAccessKeyId=YOUR_AWS_ACCESS_KEY_ID&Operation=ItemSearch&SearchIndex=Books&ResponseGroup=Small,Images";
			// Each term is escaped, as for the other stores, so a space or "&" stays inside its field.
			if (parameters[0].CompareTo("") != 0)
			{
				amazonRequest += "&Keywords=" + formatForWeb(parameters[0]);
			}
			if (parameters[1].CompareTo("") != 0)
			{
				amazonRequest += "&Title=" + formatForWeb(parameters[1]);
			}
			if (parameters[2].CompareTo("") != 0)
			{
				amazonRequest += "&Author=" + formatForWeb(parameters[2]);
			}
			if (parameters[3].CompareTo("") != 0)
			{
				amazonRequest += "&Publisher=" + formatForWeb(parameters[3]);
			}
			if (parameters[4].CompareTo("") != 0)
			{
				amazonRequest += "&ASIN=" + formatForWeb(parameters[4]);
			}
			// An empty array means either no items or a reply that failed validation; both end in
			// the same dialog.
			string[] ASINs = makeAmazonSearch(amazonRequest);
			if (ASINs.Length == 0)
			{
                new VL1.Interface.Components.ErrorDialog("Sorry", "No results found", "", "", "OK").ShowDialog();
                return;
			}
			else
			{
				// Run executes on a new thread, so this method returns at once; the finished
				// collection is fetched later through `aBCDone`.
				abc = new AmazonBookCollection(ASINs, controller, true, main.prefs.getAmazonReviews);
				Thread abcThread = new Thread(new ThreadStart(abc.Run));
				abcThread.Start();
			}
		}
		
		private string[] makeAmazonSearch(string amazonRequest)
		{
            // The raw reply is parsed once; if `isValidLookupResponse` rejects it, no tags are
            // read.
            XMLDoc amazonDocument = new XMLDoc(SupportClass.makeRequest(amazonRequest));
            if (SupportClass.isValidLookupResponse(amazonDocument))
			{
                // Path from the document root down to Items; each Item child adds its ASIN text,
                // in document order.
                string[] structure = new string[]{"?xml", "ItemSearchResponse", "Items"};
				Tag tag = amazonDocument.getTag(structure);
                Tag[] items = tag.getTagArray("Item");
				string[] asins = new string[items.Length];
				for (int i = 0; i < items.Length; i++)
				{
					asins[i] = items[i].get("ASIN").value;
				}
				return asins;
			}
			else
			{
				return new string[0];
			}
		}
		
		public VL1.Col.Collection aBCDone()
		{
			return abc.amazonCollection;
		}
		
		private string parametersToString(string[] parameters)
		{
			string terms = "";
			// Example: {"war", "", "tolstoy"} gives "war+tolstoy+", and the empty entry is
			// skipped.
			for (int i = 0; i < parameters.Length; i++)
			{
				if (parameters[i].CompareTo("") != 0)
				{
					terms += formatForWeb(parameters[i]) + "+";
				}
			}
			return terms;
		}
		
		private string formatForWeb(string s)
		{
			// EscapeDataString percent-encodes reserved characters, so "a b&c" becomes "a%20b%26c"
			// and cannot split a query field.
			return Uri.EscapeDataString(s);
		}
		private string bnComSearch()
		{
            // Fixed markup whose form submits the chosen search type and the typed text by GET.
            return "<IMG SRC='http://service.bfast.com/bfast/serve?bfmid=2181&sourceid=YOUR_SOURCE_ID&categoryid=findbooks' BORDER='0' WIDTH='1' HEIGHT='1' NOSAVE ><FORM ACTION='http://service.bfast.com/bfast/click' METHOD='GET'><INPUT TYPE='hidden' NAME='sourceid' VALUE='YOUR_SOURCE_ID'><INPUT TYPE='hidden' NAME='categoryid' VALUE='rn_booksearch'><INPUT TYPE='hidden' NAME='bfmid' VALUE='2181'><TABLE WIDTH='468' HEIGHT='60' BORDER='1' CELLSPACING='0' CELLPADDING='0'>   <TR><TD HEIGHT='29' WIDTH='393' VALIGN='MIDDLE' ALIGN='CENTER'><IMG SRC='http://a1204.g.akamai.net/f/1204/1181/24h/www.affiliate.net/affnet/images/find_468search_may2002.gif' ALT='Find Books' WIDTH='172' HEIGHT='19'></TD><TD ROWSPAN='2' WIDTH='75'><A HREF='http://service.bfast.com/bfast/click?bfmid=2181&sourceid=YOUR_SOURCE_ID&categoryid=h'><IMG WIDTH='75' HEIGHT='58' BORDER='0' SRC='http://a1204.g.akamai.net/f/1204/1181/24h/www.affiliate.net/affnet/images/logo_468search_may2002.gif' ALT='Barnes and Noble.com'></A></TD>   </TR>   <TR BGCOLOR='#CCCC99'><TD ALIGN='CENTER' VALIGN='MIDDLE' WIDTH='393' HEIGHT='29'> <IMG SRC='http://a1204.g.akamai.net/f/1204/1181/24h/www.affiliate.net/affnet/images/qsearch_468search_may2002.gif' WIDTH='40' HEIGHT='20' BORDER='0'> <SELECT NAME='choice'><OPTION VALUE='titlesearch'>Title</OPTION><OPTION VALUE='authorsearch'>Author</OPTION><OPTION VALUE='keywordsearch' SELECTED='YES'>Keyword</OPTION></SELECT>  <INPUT TYPE='TEXT' NAME='userinput' class='search' SIZE='19'>  <INPUT TYPE='IMAGE' SRC='http://a1204.g.akamai.net/f/1204/1181/24h/www.affiliate.net/affnet/images/searchbtn_468search_may2002.gif' NAME='Go!' WIDTH='49' HEIGHT='20' ALT='Search' BORDER='0' HSPACE='5'></TD>  </TD>   </TR></TABLE> </FORM>";
		}
	}
}
