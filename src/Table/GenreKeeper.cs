/*
 * Casts RecordKeeper results to Genre; blank gives a Genre built from an empty string for load to
 * fill, and setID stores ids from add.
 */
using VL1.Rows;

namespace VL1.Table
{
    public class GenreKeeper : RecordKeeper
    {
        public Genre get(int id)
        {
            return (Genre)getRecord(id);
        }

        protected override Record blank()
        {
            return new Genre("");
        }

        protected override void setID(Record r, int id)
        {
            ((Genre)r).id = id;
        }
    }
}
