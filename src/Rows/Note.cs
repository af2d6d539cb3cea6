/*
 * Holds a note or review as an id and its full text, saved as two fields each ended by
 * RecordKeeper.entryBreak; replaceBreaks lets the text hold the break and escape characters
 * without splitting the field.
 */
using System;
using System.Text;
using VL1.Table;

namespace VL1.Rows
{
    /// <summary>
    /// A note or a review, kept as free text.
    /// </summary>
    public class Note : Record, IComparable
    {
        public int id;
        public String note;

        public Note(String note) : base()
        {
            this.id = -1;
            this.note = note;
        }

        public override int getID() { return id; }

        public override byte type() { return 7; }

        /// <summary>
        /// The whole text serves as the name, so CompareTo sorts notes alphabetically by their full
        /// text.
        /// </summary>
        public override String getName() { return note; }

        public override int CompareTo(Object o) { return note.CompareTo(((Record)o).getName()); }

        public override String save()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(id); sb.Append(RecordKeeper.entryBreak());
            sb.Append(RecordKeeper.replaceBreaks(note)); sb.Append(RecordKeeper.entryBreak());
            return sb.ToString();
        }

        public override void load(String file)
        {
            // A bad id or a missing text field is swallowed by the empty catch.
            try
            {
                string[] separators = { RecordKeeper.entryBreak() }, x = file.Split(separators, StringSplitOptions.None);
                this.id = Int32.Parse(x[0]);
                this.note = RecordKeeper.unreplaceBreaks(x[1]);
            }
            catch (Exception) { }
        }
    }
}
