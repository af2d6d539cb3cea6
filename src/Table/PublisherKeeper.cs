/*
 * Casts RecordKeeper results to Publisher, by id in get and by position in publisherAt; blank and
 * setID let RecordKeeper load and number publishers.
 */
using VL1.Rows;

namespace VL1.Table
{
    public class PublisherKeeper : RecordKeeper
    {
        public Publisher get(int id)
        {
            return (Publisher)getRecord(id);
        }

        public Publisher publisherAt(int index)
        {
            return (Publisher)recordAt(index);
        }

        protected override Record blank()
        {
            return new Publisher("");
        }

        protected override void setID(Record r, int id)
        {
            ((Publisher)r).id = id;
        }
    }
}
