/*
 * Holds a format row as an id and a name, saved as two fields each ended by
 * RecordKeeper.entryBreak, with the name escaped by replaceBreaks and restored on load.
 */
using System;
using System.Text;
using VL1.Table;

namespace VL1.Rows
{
    /// <summary>
    /// A binding, such as Hardcover or Paperback.
    /// </summary>
    public class Format : Record, IComparable
    {
        public int id;
        public String name;

        public Format(String name) : base()
        {
            // id stays -1 until FormatKeeper.setID gives one through RecordKeeper.add.
            this.id = -1;
            this.name = name;
        }

        public override int getID() { return id; }

        public override byte type() { return 3; }

        public override String getName() { return name; }

        public override int CompareTo(Object o) { return name.CompareTo(((Record)o).getName()); }

        public override String save()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(id); sb.Append(RecordKeeper.entryBreak());
            sb.Append(RecordKeeper.replaceBreaks(name)); sb.Append(RecordKeeper.entryBreak());
            return sb.ToString();
        }

        public override void load(String file)
        {
            // The trailing empty piece after the last break is not read; a bad id throws into the
            // empty catch, leaving the Format unchanged.
            try
            {
                string[] separators = { RecordKeeper.entryBreak() }, x = file.Split(separators, StringSplitOptions.None);
                this.id = Int32.Parse(x[0]);
                this.name = RecordKeeper.unreplaceBreaks(x[1]);
            }
            catch (Exception) { }
        }
    }
}
