using System;
using VL1.Helpers;

namespace VL1.Table
{
    /// <summary>
    /// Keeps the records of one kind in the order they were added, and hands out their ids. Each
    /// record is saved to a file of its own, named by its id, in the keeper's folder.
    /// </summary>
    public abstract class RecordKeeper
    {
        private Vector records;
        private int nextID;

        public RecordKeeper()
        {
            records = new Vector();
            nextID = 0;
        }

        /// <summary>
        /// The separator between saved fields. It is a control character that typed text does not
        /// hold; replaceBreaks escapes it in free text.
        /// </summary>
        public static string entryBreak()
        {
            return "\u001E";
        }

        /// <summary>
        /// The escape character is doubled as "\u001F0" first, then each break becomes "\u001F1", so
        /// the result holds no break and unreplaceBreaks gives back the exact text.
        /// </summary>
        public static string replaceBreaks(string s)
        {
            return s.Replace("\u001F", "\u001F0").Replace(entryBreak(), "\u001F1");
        }

        public static string unreplaceBreaks(string s)
        {
            return s.Replace("\u001F1", entryBreak()).Replace("\u001F0", "\u001F");
        }

        /// <summary>
        /// A new, empty record of this keeper's kind, for load to fill.
        /// </summary>
        protected abstract Record blank();

        protected abstract void setID(Record r, int id);

        /// <summary>
        /// Gives the record the next free id, keeps it at the end and returns the id.
        /// </summary>
        public int add(Record r)
        {
            setID(r, nextID);
            nextID++;
            records.add(r);
            return r.getID();
        }

        /// <summary>
        /// The record with this id, or null when there is none.
        /// </summary>
        public Record getRecord(int id)
        {
            int i = find(id);
            return (i == -1) ? null : recordAt(i);
        }

        /// <summary>
        /// The position of the record with this id, or -1.
        /// </summary>
        private int find(int id)
        {
            for (int i = 0; i < records.size(); i++)
            {
                if (recordAt(i).getID() == id)
                    return i;
            }
            return -1;
        }

        public Record recordAt(int index)
        {
            return (Record)records.elementAt(index);
        }

        public int size()
        {
            return records.size();
        }

        public void remove(int id)
        {
            int i = find(id);
            if (i != -1)
                records.removeElementAt(i);
        }

        /// <summary>
        /// dir must end in a separator. Files already in it are left as they are.
        /// </summary>
        public void save(string dir)
        {
            for (int i = 0; i < records.size(); i++)
            {
                FileHelper.writeFile(dir + recordAt(i).getID() + ".vlr", recordAt(i).save());
            }
        }

        /// <summary>
        /// Reads every record file in dir, in id order, so positions are as they were when saved.
        /// The next id handed out is one past the highest id read.
        /// </summary>
        public void load(string dir)
        {
            string[] files = FileHelper.listFiles(dir, false);
            Record[] loaded = new Record[files.Length];
            int[] ids = new int[files.Length];
            for (int i = 0; i < files.Length; i++)
            {
                loaded[i] = blank();
                loaded[i].load(FileHelper.readFile(files[i]));
                ids[i] = loaded[i].getID();
            }
            Array.Sort(ids, loaded);
            for (int i = 0; i < loaded.Length; i++)
            {
                records.add(loaded[i]);
                nextID = Math.Max(nextID, ids[i] + 1);
            }
        }
    }
}
