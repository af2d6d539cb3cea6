using System;
using System.Xml;

namespace VL1.Helpers
{
    /// <summary>
    /// An XML document as a tree of Tags. The root is named "?xml" and holds the document element;
    /// names are local names, without prefixes. Text that does not parse gives a root alone.
    /// </summary>
    public class XMLDoc
    {
        private Tag root;

        public XMLDoc(string xml)
        {
            root = new Tag("?xml");
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                root.add(new Tag(doc.DocumentElement));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Follows the path from the root, path[0] being "?xml", taking the first child of each
        /// name; null when a step is missing.
        /// </summary>
        public Tag getTag(string[] path)
        {
            if (path.Length == 0 || path[0].CompareTo(root.name) != 0)
                return null;
            Tag t = root;
            for (int i = 1; i < path.Length && t != null; i++)
                t = t.get(path[i]);
            return t;
        }

        /// <summary>
        /// Every tag of that name, in document order; null when there is none.
        /// </summary>
        public Tag[] getTags(string name)
        {
            Vector found = new Vector();
            root.find(name, found);
            return (found.size() == 0) ? null : Tag.toArray(found);
        }

        public Tag getFirst(string name)
        {
            Tag[] tags = getTags(name);
            return (tags == null) ? null : tags[0];
        }
    }

    /// <summary>
    /// An element: its name, its text (value), its attribute values (extra) and its child
    /// elements.
    /// </summary>
    public class Tag
    {
        public string name;
        public string value;
        public object[] extra;
        private Vector children;

        public Tag(string name)
        {
            this.name = name;
            this.value = "";
            this.extra = new object[0];
            this.children = new Vector();
        }

        public Tag(XmlElement e) : this(e.LocalName)
        {
            extra = new object[e.Attributes.Count];
            for (int i = 0; i < extra.Length; i++)
                extra[i] = e.Attributes[i].Value;
            foreach (XmlNode n in e.ChildNodes)
            {
                if (n is XmlElement)
                    add(new Tag((XmlElement)n));
                else if (n is XmlText || n is XmlCDataSection)
                    value += n.Value;
            }
        }

        public void add(Tag t)
        {
            children.add(t);
        }

        public int size()
        {
            return children.size();
        }

        public Tag get(int i)
        {
            return (Tag)children.elementAt(i);
        }

        /// <summary>
        /// The first child of that name, or null.
        /// </summary>
        public Tag get(string childName)
        {
            for (int i = 0; i < size(); i++)
                if (get(i).name.CompareTo(childName) == 0)
                    return get(i);
            return null;
        }

        /// <summary>
        /// The children of that name; an empty array when there are none.
        /// </summary>
        public Tag[] getTagArray(string childName)
        {
            Vector found = new Vector();
            for (int i = 0; i < size(); i++)
                if (get(i).name.CompareTo(childName) == 0)
                    found.add(get(i));
            return toArray(found);
        }

        public static Tag[] toArray(Vector tags)
        {
            Tag[] a = new Tag[tags.size()];
            for (int i = 0; i < a.Length; i++)
                a[i] = (Tag)tags.elementAt(i);
            return a;
        }

        /// <summary>
        /// Adds this tag's descendants of that name to found, in document order.
        /// </summary>
        public void find(string tagName, Vector found)
        {
            for (int i = 0; i < size(); i++)
            {
                if (get(i).name.CompareTo(tagName) == 0)
                    found.add(get(i));
                get(i).find(tagName, found);
            }
        }
    }
}
