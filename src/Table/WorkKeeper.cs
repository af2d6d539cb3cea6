/*
 * A typed view of a RecordKeeper for Work rows: get and workAt cast the base records to Work,
 * blank makes an empty Work, and setID writes a record's id.
 */
using VL1.Rows;

namespace VL1.Table
{
    public class WorkKeeper : RecordKeeper
    {
        public Work get(int id)
        {
            return (Work)getRecord(id);
        }

        public Work workAt(int index)
        {
            return (Work)recordAt(index);
        }

        protected override Record blank()
        {
            return new Work("");
        }

        protected override void setID(Record r, int id)
        {
            ((Work)r).id = id;
        }
    }
}
