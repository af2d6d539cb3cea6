/*
 * Builds a read-only window for one work: its cover, name and rating, then lists of authors,
 * books, characters, notes, media and properties.
 */
using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.FullViews
{
    /// <summary>
    /// Every field of a work, its lists included.
    /// </summary>
    public class FullWorkView : RecordView
    {
        public FullWorkView(Work w, Collection c, Main main)
            : base(w.getName(), c, main)
        {
            picture("Cover", w.coverPic);
            field("Name", w.name);
            // A rating of 4 shows as "4/5".
            field("Rating", w.rating + "/5");
            authors("Authors", w.authors);
            books("Books", w.books);
            characters("Characters", w.characters);
            notes("Notes", w.notes);
            media("Media", w.media);
            properties("Properties", w.properties);
        }
    }
}
