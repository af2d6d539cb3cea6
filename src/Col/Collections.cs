/*
 * Keeps the collections in a plain array that grows by one slot on each add.
 */
using System;

namespace VL1.Col
{
    /// <summary>
    /// The collections, in the order main.vl lists them.
    /// </summary>
    public class Collections
    {
        public Collection[] c;

        public Collections()
        {
            c = new Collection[0];
        }

        public void add(Collection collection)
        {
            // Each add copies every element into a new array one slot longer.
            Collection[] a = new Collection[c.Length + 1];
            c.CopyTo(a, 0);
            a[c.Length] = collection;
            c = a;
        }

        public int size()
        {
            return c.Length;
        }
    }
}
