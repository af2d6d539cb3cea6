/*
 * Holds a named reminder with an id and a numeric expiration, and checks whether the current time
 * has passed that expiration. save writes id, name and expiration in that order, each followed by
 * RecordKeeper.entryBreak(). load reads the tokens back in the same order, so the two methods must
 * change together.
 */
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

        public bool hasExpired()
        {
            Date date = new Date();

            // The current time is compared against the value Date.justAfterMidnight returns for
            // expiration, not against the raw expiration.
            if (date.time >= Date.justAfterMidnight(this.expiration))
                return true;

            return false;
        }

        public string save()
        {
            // Only the name goes through replaceBreaks, and load reverses it with unreplaceBreaks.
            return id.ToString() + RecordKeeper.entryBreak() +
	            RecordKeeper.replaceBreaks(name) + RecordKeeper.entryBreak() +
	            expiration.ToString() + RecordKeeper.entryBreak();
        }

        public void load(string s)
        {
            Tokenizer t = new Tokenizer(s, RecordKeeper.entryBreak());

            id = int.Parse(t.NextToken());
            name = RecordKeeper.unreplaceBreaks(t.NextToken());
            // Any parse failure throws, leaving the fields that were already read updated.
            expiration = double.Parse(t.NextToken());
        }
    }
}
