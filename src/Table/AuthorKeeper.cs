/*
 * Gives RecordKeeper typed access to Author rows and joins author names for display.
 */
using System.Text;
using VL1.Helpers;
using VL1.Rows;

namespace VL1.Table
{
    public class AuthorKeeper : RecordKeeper
    {
        public Author get(int id)
        {
            return (Author)getRecord(id);
        }

        public Author authorAt(int index)
        {
            return (Author)recordAt(index);
        }

        /// <summary>
        /// The names of the indexed authors, in index order, separated by ", ".
        /// </summary>
        public string display(Index authors)
        {
            // Every id in authors must be in this keeper, since get returns null for a missing
            // one; ids whose names are A and B give "A, B", and an empty Index gives an empty
            // string.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < authors.size(); i++)
            {
                if (i > 0)
                    sb.Append(", ");
                sb.Append(get(authors.elementAt(i)).name);
            }
            return sb.ToString();
        }

        protected override Record blank()
        {
            return new Author("");
        }

        protected override void setID(Record r, int id)
        {
            ((Author)r).id = id;
        }
    }
}
