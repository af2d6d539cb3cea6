/*
 * Builds a read-only window for one character: its picture and name, then lists of its books,
 * notes, media and properties. Rows appear in call order.
 */
using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.FullViews
{
    /// <summary>
    /// Every field of a character, its lists included.
    /// </summary>
    public class FullCharacterView : RecordView
    {
        public FullCharacterView(Characterr chr, Collection c, Main main)
            : base(chr.getName(), c, main)
        {
            picture("Picture", chr.coverPic);
            field("Name", chr.name);
            books("Books", chr.books);
            notes("Notes", chr.notes);
            media("Media", chr.media);
            properties("Properties", chr.properties);
        }
    }
}
