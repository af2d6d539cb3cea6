using System;
using VL1.Table;

namespace VL1.Rows
{
    /// <summary>
    /// An entry of the reading log: a book, found by its id in the collection of that name, and
    /// its page count.
    /// </summary>
    public class Log
    {
        public int bookID, pages;
        public String collectionName;

        public Log(int bookID, String collectionName, int pages)
        {
            this.bookID = bookID;
            this.collectionName = collectionName;
            this.pages = pages;
        }

        public String save()
        {
            return bookID + RecordKeeper.entryBreak()
                + RecordKeeper.replaceBreaks(collectionName) + RecordKeeper.entryBreak()
                + pages + RecordKeeper.entryBreak();
        }

        public void load(String s)
        {
            string[] separators = { RecordKeeper.entryBreak() }, x = s.Split(separators, StringSplitOptions.None);
            this.bookID = Int32.Parse(x[0]);
            this.collectionName = RecordKeeper.unreplaceBreaks(x[1]);
            this.pages = Int32.Parse(x[2]);
        }
    }
}
