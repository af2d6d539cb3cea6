/*
 * Builds a read-only window for one author. Its RecordView rows appear in call order: picture,
 * name, birth and death dates, then lists of books, pseudonyms, notes, media and properties.
 */
using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.FullViews
{
    /// <summary>
    /// Every field of an author, its lists included.
    /// </summary>
    public class FullAuthorView : RecordView
    {
        public FullAuthorView(Author a, Collection c, Main main)
            : base(a.getName(), c, main)
        {
            picture("Picture", a.coverPic);
            field("Name", a.name);
            // A stored date of 0 shows as a blank value.
            field("Born", date(a.birth));
            field("Died", date(a.death));
            books("Books", a.books);
            authors("Pseudonyms", a.pseudonyms);
            notes("Notes", a.notes);
            media("Media", a.media);
            properties("Properties", a.properties);
        }
    }
}
