/*
 * Passes the character's getName() with the collection and Main to RecordView, then adds its
 * coverPic picture and its Name field.
 */
using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.SimpleViews
{
    /// <summary>
    /// A character's main fields.
    /// </summary>
    public class SimpleCharacterView : RecordView
    {
        public SimpleCharacterView(Characterr chr, Collection c, Main main)
            : base(chr.getName(), c, main)
        {
            picture("Picture", chr.coverPic);
            field("Name", chr.name);
        }
    }
}
