/*
 * Casts RecordKeeper results to Format; blank gives the empty Format that load fills, and setID
 * stores ids from add.
 */
using VL1.Rows;

namespace VL1.Table
{
    public class FormatKeeper : RecordKeeper
    {
        public Format get(int id)
        {
            return (Format)getRecord(id);
        }

        protected override Record blank()
        {
            return new Format("");
        }

        protected override void setID(Record r, int id)
        {
            ((Format)r).id = id;
        }
    }
}
