using System;
using System.IO;
using System.Net;

namespace VL1.Helpers
{
    public class SupportClass
    {
        /// <summary>
        /// The body of the answer to a GET of url; "" when the request fails.
        /// </summary>
        public static string makeRequest(string url)
        {
            try
            {
                using (WebResponse response = WebRequest.Create(url).GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// An ItemSearch answer is valid when it has ItemSearchResponse/Items/Request and no Errors
        /// under it.
        /// </summary>
        public static bool isValidLookupResponse(XMLDoc doc)
        {
            Tag tag = doc.getTag(new string[] { "?xml", "ItemSearchResponse", "Items", "Request" });
            return tag != null && tag.get("Errors") == null;
        }
    }
}
