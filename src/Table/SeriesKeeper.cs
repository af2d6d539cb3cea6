/*
 * A typed view of a RecordKeeper for Series rows: get and seriesAt cast the base records to
 * Series, and the overrides give the base an empty Series and set a record's id.
 */
using VL1.Rows;

namespace VL1.Table
{
    public class SeriesKeeper : RecordKeeper
    {
        public Series get(int id)
        {
            return (Series)getRecord(id);
        }

        public Series seriesAt(int index)
        {
            return (Series)recordAt(index);
        }

        protected override Record blank()
        {
            return new Series("");
        }

        protected override void setID(Record r, int id)
        {
            ((Series)r).id = id;
        }
    }
}
