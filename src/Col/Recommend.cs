/*
 * Reads the recommended titles from a file when constructed and writes them back with save in the
 * same escaped, break-separated layout.
 */
using System;
using System.Text;
using VL1.Helpers;
using VL1.Table;

namespace VL1.Col
{
    /// <summary>
    /// Recommended titles, saved escaped, each followed by a break.
    /// </summary>
    public class Recommend
    {
        public Vector titles;

        /// <summary>
        /// An empty path gives no titles.
        /// </summary>
        public Recommend(string path)
        {
            titles = new Vector();
            // Tokenizer drops empty tokens, so an empty file also gives no titles.
            if (path.CompareTo("") != 0)
            {
                Tokenizer t = new Tokenizer(FileHelper.readFile(path), RecordKeeper.entryBreak());
                while (t.HasMoreTokens())
                {
                    titles.add(RecordKeeper.unreplaceBreaks(t.NextToken()));
                }
            }
        }

        public bool save(string path)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < titles.size(); i++)
            {
                // The cast expects every element of the public titles Vector to be a string;
                // anything else stored there throws here.
                sb.Append(RecordKeeper.replaceBreaks((string)titles.elementAt(i)) + RecordKeeper.entryBreak());
            }
            return FileHelper.writeFile(path, sb.ToString());
        }
    }
}
