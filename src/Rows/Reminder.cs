namespace VL1.Rows
{
    using System.Windows.Forms;
    using VL1.Helpers;
    using VL1.Table;

    public class Reminder
    {
        public int id;
        public string name;
        public double expiration;

        public Reminder(string name, double expiration)
        {
            this.name = name;
            this.expiration = expiration;
        }

        /// <summary>
        /// Expired from the moment Date.justAfterMidnight gives for the stored expiration, compared
        /// against the current Date time.
        /// </summary>
        public bool hasExpired()
        {
            Helpers.Date date = new VL1.Helpers.Date();

            if (date.time >= VL1.Helpers.Date.justAfterMidnight(this.expiration))
                return true;

            return false;
        }

        public string save()
        {
            return id.ToString() + VL1.Table.RecordKeeper.entryBreak() +
	            VL1.Table.RecordKeeper.replaceBreaks(name) + VL1.Table.RecordKeeper.entryBreak() +
	            expiration.ToString() + VL1.Table.RecordKeeper.entryBreak();
        }

        /// <summary>
        /// Reads fields in the order save writes them: id, name, expiration. A missing or
        /// non-numeric field makes Parse throw.
        /// </summary>
        public void load(string s)
        {
            VL1.Helpers.Tokenizer t = new VL1.Helpers.Tokenizer(s, VL1.Table.RecordKeeper.entryBreak());

            id = int.Parse(t.NextToken());
            // Undoes replaceBreaks so a name containing the entry break survives the round trip.
            name = VL1.Table.RecordKeeper.unreplaceBreaks(t.NextToken());
            expiration = double.Parse(t.NextToken());
        }
    }
}
