/*
 * Casts RecordKeeper results to Note, by id in get and by position in noteAt; blank and setID let
 * RecordKeeper load and number notes.
 */
using VL1.Rows;

namespace VL1.Table
{
    public class NoteKeeper : RecordKeeper
    {
        public Note get(int id)
        {
            return (Note)getRecord(id);
        }

        public Note noteAt(int index)
        {
            return (Note)recordAt(index);
        }

        protected override Record blank()
        {
            return new Note("");
        }

        protected override void setID(Record r, int id)
        {
            ((Note)r).id = id;
        }
    }
}
