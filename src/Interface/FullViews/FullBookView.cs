/*
 * Builds the read-only window for one book. It first adds the rows the book's table row and medium
 * view show. Then come its type, issue, volume, condition, yes/no flags and prices, followed by
 * lists of related records. Rows appear in the order the calls run.
 */
using VL1.Col;
using VL1.Rows;

namespace VL1.Interface.FullViews
{
    /// <summary>
    /// Every field of a book, its lists included.
    /// </summary>
    public class FullBookView : RecordView
    {
        public FullBookView(Book b, Collection c, Main main)
            : base(b.getName(), c, main)
        {
            bookRowFields(b);
            bookMediumFields(b);
            string[] types = { "Book", "Magazine", "Newspaper" };
            // Only 0 to 2 name a type; 1 gives "Magazine". Any other value, such as -1, shows
            // blank instead of indexing out of range.
            field("Type", (b.bookType >= 0 && b.bookType < types.Length) ? types[b.bookType] : "");
            field("Issue", b.issue.ToString());
            field("Volume", b.volume.ToString());
            field("Condition", b.condition);
            field("Collectible", yesNo(b.collectible));
            field("First edition", yesNo(b.firstEdition));
            field("For sale", yesNo(b.forSale));
            field("Signed", yesNo(b.signed));
            field("Price paid", "$" + b.pricePaid.ToString());
            field("Price checked", date(b.doCurrentPrice));
            characters("Characters", b.characters);
            genres("Genres", b.genre);
            works("Works", b.work);
            notes("Notes", b.notes);
            // Reviews are stored as note ids, so they are listed the same way as notes.
            notes("Reviews", b.review);
            media("Media", b.media);
            books("Sources", b.sources);
            properties("Properties", b.properties);
        }
    }
}
