/*
 * Holds one series row and turns it to and from its record text: id, coverPic, name, then the
 * authors, books, media, notes and properties lists, eight fields each ended by
 * RecordKeeper.entryBreak. authors is a plain list of ids, with no roles as Book keeps, and load
 * reads every field back by the same position.
 */
using System;
using System.Text;
using VL1.Helpers;
using VL1.Table;

namespace VL1.Rows
{
    /// <summary>
    /// A series of books, with the authors who wrote it.
    /// </summary>
    public class Series : Record, IComparable
    {
        public int id, coverPic;
        public String name;
        public Index authors, books, media, notes;
        public PropertyList properties;

        public Series(String name) : base()
        {
            // id and coverPic start at -1, meaning none; every list starts empty.
            this.id = -1;
            this.coverPic = -1;
            this.name = name;
            this.authors = new Index();
            this.books = new Index();
            this.media = new Index();
            this.notes = new Index();
            this.properties = new PropertyList();
        }

        public override int getID() { return id; }

        public override byte type() { return 9; }

        public override String getName() { return name; }

        /// <summary>
        /// Compares names with the culture-sensitive String.CompareTo; o may be any Record.
        /// </summary>
        public override int CompareTo(Object o) { return name.CompareTo(((Record)o).getName()); }

        public override String save()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(id); sb.Append(RecordKeeper.entryBreak());
            sb.Append(coverPic); sb.Append(RecordKeeper.entryBreak());
            sb.Append(RecordKeeper.replaceBreaks(name)); sb.Append(RecordKeeper.entryBreak());
            sb.Append(authors.save()); sb.Append(RecordKeeper.entryBreak());
            sb.Append(books.save()); sb.Append(RecordKeeper.entryBreak());
            sb.Append(media.save()); sb.Append(RecordKeeper.entryBreak());
            sb.Append(notes.save()); sb.Append(RecordKeeper.entryBreak());
            sb.Append(properties.save()); sb.Append(RecordKeeper.entryBreak());
            return sb.ToString();
        }

        public override void load(String file)
        {
            try
            {
                // A bad number or too few fields throws into the empty catch, so the lists after
                // the failing field stay as they were.
                string[] separators = { RecordKeeper.entryBreak() }, x = file.Split(separators, StringSplitOptions.None);
                this.id = Int32.Parse(x[0]);
                this.coverPic = Int32.Parse(x[1]);
                this.name = RecordKeeper.unreplaceBreaks(x[2]);
                this.authors.load(x[3]);
                this.books.load(x[4]);
                this.media.load(x[5]);
                this.notes.load(x[6]);
                this.properties.load(x[7]);
            }
            catch (Exception) { }
        }
    }
}
