/*
 * Casts RecordKeeper results to Media; blank makes an empty image-type Media, mediaType 0, for
 * load to fill.
 */
using VL1.Rows;

namespace VL1.Table
{
    public class MediaKeeper : RecordKeeper
    {
        public Media get(int id)
        {
            return (Media)getRecord(id);
        }

        protected override Record blank()
        {
            return new Media("", "", 0);
        }

        protected override void setID(Record r, int id)
        {
            ((Media)r).id = id;
        }
    }
}
