/*
 * Passes the author's getName() with the collection and Main to RecordView, then adds a picture
 * from coverPic and the name, birth and death fields, in that order.
 */
using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.SimpleViews
{
    /// <summary>
    /// An author's main fields.
    /// </summary>
    public class SimpleAuthorView : RecordView
    {
        public SimpleAuthorView(Author a, Collection c, Main main)
            : base(a.getName(), c, main)
        {
            picture("Picture", a.coverPic);
            field("Name", a.name);
            field("Born", date(a.birth));
            field("Died", date(a.death));
        }
    }
}
