/*
 * Casts RecordKeeper results to Characterr, by id in get and by position in charAt; blank and
 * setID let RecordKeeper load and number characters.
 */
using VL1.Rows;

namespace VL1.Table
{
    public class CharacterKeeper : RecordKeeper
    {
        public Characterr get(int id)
        {
            return (Characterr)getRecord(id);
        }

        public Characterr charAt(int index)
        {
            return (Characterr)recordAt(index);
        }

        protected override Record blank()
        {
            return new Characterr("");
        }

        protected override void setID(Record r, int id)
        {
            ((Characterr)r).id = id;
        }
    }
}
