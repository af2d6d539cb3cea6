using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.SimpleViews
{
    /// <summary>
    /// A book's table row fields with its catalogue number and type, date, edition, language,
    /// location, copies, rating and series.
    /// </summary>
    public class SimpleFullBookView : RecordView
    {
        public SimpleFullBookView(Book b, Collection c, Main main)
            : base(b.getName(), c, main)
        {
            bookRowFields(b);
            bookMediumFields(b);
        }
    }
}
