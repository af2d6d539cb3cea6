/*
 * Work is a named row of record type 10 with a cover picture id, a rating, Index lists of notes,
 * media, books, authors and characters, and a PropertyList. save writes ten fields in a fixed
 * order, each followed by RecordKeeper.entryBreak(). load reads them back in that order with a
 * Tokenizer, so a new field must go at the same spot in both. The name passes through
 * replaceBreaks on save and unreplaceBreaks on load.
 */
using System;
using System.Text;
using VL1.Helpers;
using VL1.Table;

namespace VL1.Rows
{
    public class Work : Record, IComparable
    {
        public int id, coverPic, rating;
        public String name;
        public Index notes, media, books, authors, characters;
        public PropertyList properties;

        public Work(String name) : base()
        {
            this.name = name;
            this.id = -1;
            // coverPic starts at -1 and rating at 0 until they are set.
            this.coverPic = -1;
            this.rating = 0;
            this.notes = new Index();
            this.media = new Index();
            this.books = new Index();
            this.authors = new Index();
            this.characters = new Index();
            this.properties = new PropertyList();
        }
        public override int getID()
        {
            return id;
        }

        public override byte type()
        {
            return 10;
        }

        public override String getName()
        {
            return this.name;
        }

        /// <summary>
        /// Compares this name to the other record's, so works sort by name in ascending order.
        /// </summary>
        public override int CompareTo(Object o)
        {
            return name.CompareTo(((Record)o).getName());
        }

        /// <summary>
        /// Example: a new Work named A saves as -1, -1, 0, A, then what each empty list's save
        /// returns, with every field ended by a break.
        /// </summary>
        public override String save()
        {
            StringBuilder s = new StringBuilder();
            s.Append(this.id);
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.coverPic);
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.rating);
            s.Append(RecordKeeper.entryBreak());
            s.Append(RecordKeeper.replaceBreaks(this.name));
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.notes.save());
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.media.save());
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.books.save());
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.authors.save());
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.characters.save());
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.properties.save());
            s.Append(RecordKeeper.entryBreak());
            return s.ToString();
        }

        /// <summary>
        /// A non-number in any of the first three fields makes Int32.Parse throw.
        /// </summary>
        public override void load(String file)
        {
            Tokenizer t = new Tokenizer(file, RecordKeeper.entryBreak());
            this.id = Int32.Parse(t.NextToken());
            this.coverPic = Int32.Parse(t.NextToken());
            this.rating = Int32.Parse(t.NextToken());
            this.name = RecordKeeper.unreplaceBreaks(t.NextToken());
            this.notes.load(t.NextToken());
            this.media.load(t.NextToken());
            this.books.load(t.NextToken());
            this.authors.load(t.NextToken());
            this.characters.load(t.NextToken());
            this.properties.load(t.NextToken());
        }
    }
}
