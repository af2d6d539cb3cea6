/*
 * Passes the work's getName() to RecordView, then adds its cover, name and rating.
 */
using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.SimpleViews
{
    /// <summary>
    /// A work's main fields.
    /// </summary>
    public class SimpleWorkView : RecordView
    {
        public SimpleWorkView(Work w, Collection c, Main main)
            : base(w.getName(), c, main)
        {
            picture("Cover", w.coverPic);
            field("Name", w.name);
            // The rating is joined to "/5", so a rating of 4 shows as "4/5".
            field("Rating", w.rating + "/5");
        }
    }
}
