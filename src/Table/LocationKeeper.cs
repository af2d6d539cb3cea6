using VL1.Rows;

namespace VL1.Table
{
    public class LocationKeeper : RecordKeeper
    {
        public Location get(int id)
        {
            return (Location)getRecord(id);
        }

        /// <summary>
        /// The first location. A collection that has none gets one named "Default".
        /// </summary>
        public Location getDefault()
        {
            if (size() == 0)
                add(new Location("Default"));
            return (Location)recordAt(0);
        }

        protected override Record blank()
        {
            return new Location("");
        }

        protected override void setID(Record r, int id)
        {
            ((Location)r).id = id;
        }
    }
}
