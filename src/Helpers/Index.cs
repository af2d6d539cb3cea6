/*
 * Keeps a list of distinct ints in insertion order, backed by an array that is reallocated one
 * slot larger or smaller on every add or remove. The value -1 is the not-found result of find and
 * elementAt, so add refuses to store it. add also skips duplicates, and merge and load both go
 * through add, so they filter the same way. save writes each value followed by a colon, and load
 * splits its input on colons and re-adds the parsed values.
 */
namespace VL1.Helpers
{
using System;
using System.Text;

    public class Index
    {
        private int[] array;

        public Index()
        {
            array = new int[0];
        }

        /// <summary>
        /// adds the element at the end of the index
        /// </summary>
        public void add(int id)
        {
            // Duplicates are dropped, so calling add(5) twice leaves size at 1; -1 is dropped
            // because it would be indistinguishable from a failed find.
            if (!this.contains(id) &&
                    id != -1)
            {
                // growArray copies every element into an array one longer, so each add costs a
                // full copy, and the new last slot is filled on the next line.
                growArray();
                array[array.Length-1] = id;
            }
        }

        public void remove(int id)
        {
            int i = this.find(id);

            if (i != -1)
                shrinkArrayAt(i);

            return;
        }

        /// <summary>
        /// An out-of-range index is ignored by shrinkArrayAt rather than throwing.
        /// </summary>
        public void removeElementAt(int index)
        {
            shrinkArrayAt(index);

            return;
        }

        /// <summary>
        /// Values already present are skipped, so merging {2,3} into {1,2} gives 1,2,3.
        /// </summary>
        public void merge(Index index)
        {
            for (int i = 0; i < index.size(); i++)
            {
                this.add(index.elementAt(i));
            }
        }

        public int size()
        {
            return array.Length;
        }

        /// <summary>
        /// Out-of-range indexes are ignored; unlike add, this does no duplicate or -1 check.
        /// </summary>
        public void setElementAt(int id, int index)
        {
            if (index > -1 &&
                    index < array.Length)
            {
                array[index] = id;
            }
        }

        /// <summary>
        /// Only -1 is guarded; any other out-of-range index throws IndexOutOfRangeException from
        /// the array access.
        /// </summary>
        public int elementAt(int index)
        {
            if (index != -1)
            {
                return array[index];
            }

            return -1;
        }

        public bool contains(int id)
        {
            int i = this.find(id);

            if (i == -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when at least one element is shared, not when all of them are present.
        /// </summary>
        public bool contains(Index index)
        {
            for (int i = 0; i < index.size(); i++)
            {
                if (this.contains(index.elementAt(i)))
                    return true;
            }

            return false;
        }

        private int find(int id)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == id)
                    return i;
            }

            return -1;
        }

        private void growArray()
        {
            int[] a = new int[array.Length + 1];

            for (int i = 0; i < array.Length; i++)
                a[i] = array[i];

            array = a;
        }

        /// <summary>
        /// For a one-element array, only index 0 removes anything. Otherwise every slot except
        /// index is copied in order, so removing index 1 from {4,7,9} gives {4,9}.
        /// </summary>
        private void shrinkArrayAt(int index)
        {
            if (array.Length == 1)
            {
                if (index == 0)
                    array = new int[0];

                return;
            }

            if (array.Length != 0 &&
                    0 <= index && index < array.Length)
            {
                int[] a = new int[array.Length - 1];

                int i = 0;
                int j = 0;

                while (i < array.Length)
                {
                    if (i != index)
                    {
                        a[j] = array[i];
                        j += 1;
                    }

                    i += 1;
                }
                array = a;
            }
        }

        public String save()
        {
            // Example: {3,8} saves as "3:8:".
            if (array.Length == 0)
                return ":";

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < array.Length; i++)
            {
                sb.Append(array[i].ToString());
                sb.Append(":");
            }

            return sb.ToString();
        }

        public void load(String file)
        {
            Tokenizer t = new Tokenizer(file, ":");

            while (t.HasMoreTokens())
            {
                String token = t.NextToken();
                // int.Parse throws FormatException on a non-numeric token; loading appends to the
                // current contents instead of replacing them.
                add(int.Parse(token));
            }
        }

        public int[] toArray()
        {
            // A copy is returned, so changes the caller makes to it do not affect the index.
            int[] a = new int[this.size()];

            for (int i = 0; i < array.Length; i++)
            {
                a[i] = array[i];
            }

            return a;
        }
    }
}
