/*
 * Genre is a named row of record type 4 with a parent id and an Index of children, saved as one
 * text line and read back the same way. save writes id, parent, name and children, each followed
 * by RecordKeeper.entryBreak(). load reads them with a Tokenizer in the same order, so the two
 * must change together.
 */
using System;
using System.Text;
using VL1.Helpers;
using VL1.Table;

namespace VL1.Rows
{
    public class Genre : Record, IComparable
    {
        public int id, parent;
        public String name;
        public Index children;

        public Genre(String name) : base()
        {
            // id and parent start at -1 until they are assigned.
            this.id = -1;
            this.parent = -1;
            this.name = name;
            this.children = new Index();

        }
        public override int getID()
        {
            return id;
        }

        public override byte type()
        {
            return 4;
        }

        public override String getName()
        {
            return this.name;
        }

        /// <summary>
        /// Orders by name through getName, so o may be any Record.
        /// </summary>
        public override int CompareTo(Object o)
        {
            return name.CompareTo(((Record)o).getName());
        }

        public override String save()
        {
            StringBuilder s = new StringBuilder();
            s.Append(this.id);
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.parent);
            s.Append(RecordKeeper.entryBreak());
            s.Append(RecordKeeper.replaceBreaks(this.name));
            s.Append(RecordKeeper.entryBreak());
            s.Append(this.children.save());
            s.Append(RecordKeeper.entryBreak());
            return s.ToString();
        }

        public override void load(String file)
        {
            Tokenizer t = new Tokenizer(file, RecordKeeper.entryBreak());
            this.id = Int32.Parse(t.NextToken());
            this.parent = Int32.Parse(t.NextToken());
            this.name = RecordKeeper.unreplaceBreaks(t.NextToken());
            this.children.load(t.NextToken());
        }
    }
}
