using System;
using System.Text;
using VL1.Helpers;

namespace VL1.Interface.Components.Prefs
{
    /// <summary>
    /// The user's preferences, saved one "name=value" line each, so prefs.vl can be edited by hand.
    /// </summary>
    public class Prefs
    {
        /// <summary>
        /// 0 simple, 1 medium (books only), 2 full.
        /// </summary>
        public int viewType;
        /// <summary>
        /// The colour set of ColorHelper.getSet.
        /// </summary>
        public int colorGroup;
        public bool openRLOnAdd, updateRemindersPeriodically, showImagesInTable, getAmazonReviews;

        public Prefs()
        {
            viewType = 0;
            colorGroup = 0;
            openRLOnAdd = true;
            updateRemindersPeriodically = false;
            showImagesInTable = true;
            getAmazonReviews = true;
        }

        /// <summary>
        /// A value that does not parse throws, leaving the lines before it loaded. Unknown names are
        /// skipped.
        /// </summary>
        public void load(string path)
        {
            Tokenizer t = new Tokenizer(FileHelper.readFile(path), "\n");
            while (t.HasMoreTokens())
            {
                string[] pair = t.NextToken().Trim().Split('=');
                switch (pair[0])
                {
                    case "viewType": viewType = Int32.Parse(pair[1]); break;
                    case "colorGroup": colorGroup = Int32.Parse(pair[1]); break;
                    case "openRLOnAdd": openRLOnAdd = Boolean.Parse(pair[1]); break;
                    case "updateRemindersPeriodically": updateRemindersPeriodically = Boolean.Parse(pair[1]); break;
                    case "showImagesInTable": showImagesInTable = Boolean.Parse(pair[1]); break;
                    case "getAmazonReviews": getAmazonReviews = Boolean.Parse(pair[1]); break;
                }
            }
        }

        public bool save(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("viewType=" + viewType + "\n");
            sb.Append("colorGroup=" + colorGroup + "\n");
            sb.Append("openRLOnAdd=" + openRLOnAdd + "\n");
            sb.Append("updateRemindersPeriodically=" + updateRemindersPeriodically + "\n");
            sb.Append("showImagesInTable=" + showImagesInTable + "\n");
            sb.Append("getAmazonReviews=" + getAmazonReviews + "\n");
            return FileHelper.writeFile(path, sb.ToString());
        }
    }
}
