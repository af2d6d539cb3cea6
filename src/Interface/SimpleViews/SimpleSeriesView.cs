/*
 * Passes the series' getName() with the collection and Main to RecordView, then adds its coverPic
 * as "Cover" and its Name field.
 */
using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.SimpleViews
{
    /// <summary>
    /// A series' main fields.
    /// </summary>
    public class SimpleSeriesView : RecordView
    {
        public SimpleSeriesView(Series s, Collection c, Main main)
            : base(s.getName(), c, main)
        {
            picture("Cover", s.coverPic);
            field("Name", s.name);
        }
    }
}
