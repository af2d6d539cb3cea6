/*
 * Keeps objects in an array that is replaced by a copy one slot larger on every add and one slot
 * smaller on every removal. size() is therefore always the array length, and each change costs a
 * full copy.
 */
using System;
using VL1.Rows;

namespace VL1.Helpers
{
    public class Vector
    {
        private Object[] array;

        public Vector()
        {
            array = new Object[0];
        }

        public void add(Object o)
        {
            growArray();
            array[array.Length - 1] = o;
        }

        public Object elementAt(int index)
        {
            return (array[index]);
        }

        public void removeElementAt(int index)
        {
            shrinkArrayAt(index);
        }

        public int size()
        {
            return array.Length;
        }

        /// <summary>
        /// Adds the elements one at a time, so n elements cause n grow-and-copy passes.
        /// </summary>
        public void add(Object[] newArray)
        {
            for (int i = 0; i < newArray.Length; i++)
            {
                add(newArray[i]);
            }
        }

        /// <summary>
        /// Every element must be a String or null, or the cast throws InvalidCastException.
        /// </summary>
        public String[] toStringArray()
        {
            String[] str = new String[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                str[i] = (String)array[i];
            }
            return str;
        }

        private void growArray()
        {
            Object[] temp = new Object[array.Length + 1];
            for (int i = 0; i < array.Length; i++)
            {
                temp[i] = array[i];
            }
            array = temp;
        }

        /// <summary>
        /// Copies every element except the one at index. An index outside the array leaves one
        /// element too many for the smaller copy, and the copy throws.
        /// </summary>
        private void shrinkArrayAt(int index)
        {
            Object[] temp = new Object[array.Length - 1];
            int count = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (i != index)
                {
                    temp[count] = array[i];
                    count++;
                }
            }
            array = temp;
        }
    }
}
