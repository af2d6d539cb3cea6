/*
 * Builds a read-only window for one series: its cover and name, then lists of authors, books,
 * notes, media and properties. Rows appear in call order.
 */
using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.FullViews
{
    /// <summary>
    /// Every field of a series, its lists included.
    /// </summary>
    public class FullSeriesView : RecordView
    {
        public FullSeriesView(Series s, Collection c, Main main)
            : base(s.getName(), c, main)
        {
            picture("Cover", s.coverPic);
            field("Name", s.name);
            authors("Authors", s.authors);
            books("Books", s.books);
            notes("Notes", s.notes);
            media("Media", s.media);
            properties("Properties", s.properties);
        }
    }
}
