/*
 * Casts RecordKeeper results to Book; blank supplies the empty Book that RecordKeeper.load fills,
 * and setID writes the id that add hands out.
 */
using VL1.Rows;

namespace VL1.Table
{
    public class BookKeeper : RecordKeeper
    {
        public Book get(int id)
        {
            return (Book)getRecord(id);
        }

        public Book bookAt(int index)
        {
            return (Book)recordAt(index);
        }

        protected override Record blank()
        {
            return new Book("");
        }

        protected override void setID(Record r, int id)
        {
            ((Book)r).id = id;
        }
    }
}
