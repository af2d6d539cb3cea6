using System;
using System.Text;

namespace VL1.Helpers
{
    /// <summary>
    /// Named values kept with a type each; type 2 is a price. Saved as "type:name:value:" for each
    /// property, with name and value escaped so they hold no colon and no break.
    /// </summary>
    public class PropertyList
    {
        private Vector names, values, types;

        public PropertyList()
        {
            names = new Vector();
            values = new Vector();
            types = new Vector();
        }

        public void add(string name, string value, int type)
        {
            names.add(name);
            values.add(value);
            types.add(type);
        }

        public int size()
        {
            return names.size();
        }

        public string nameAt(int i)
        {
            return (string)names.elementAt(i);
        }

        public string valueAt(int i)
        {
            return (string)values.elementAt(i);
        }

        public int typeAt(int i)
        {
            return (int)types.elementAt(i);
        }

        /// <summary>
        /// An empty list saves as ":", like an empty Index, so the field is never empty text.
        /// </summary>
        public string save()
        {
            if (size() == 0)
                return ":";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < size(); i++)
            {
                sb.Append(typeAt(i)); sb.Append(":");
                sb.Append(Uri.EscapeDataString(nameAt(i))); sb.Append(":");
                sb.Append(Uri.EscapeDataString(valueAt(i))); sb.Append(":");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Empty names and values stay in place, so the text is split keeping empty parts.
        /// </summary>
        public void load(string file)
        {
            string[] x = file.Split(':');
            for (int i = 0; i + 2 < x.Length; i += 3)
            {
                add(Uri.UnescapeDataString(x[i + 1]), Uri.UnescapeDataString(x[i + 2]), Int32.Parse(x[i]));
            }
        }
    }
}
