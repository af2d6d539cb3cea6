using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.SimpleViews
{
    /// <summary>
    /// A book's main fields, those of its table row.
    /// </summary>
    public class SimpleBookView : RecordView
    {
        public SimpleBookView(Book b, Collection c, Main main)
            : base(b.getName(), c, main)
        {
            bookRowFields(b);
        }
    }
}
