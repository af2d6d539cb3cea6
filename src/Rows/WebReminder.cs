/*
 * WebReminder holds a web address, the time it was last checked and a seen flag. It is not a
 * Record, and it is saved to and loaded from a line split by RecordKeeper.entryBreak().
 */
using System;
using VL1.Helpers;
using VL1.Table;

namespace VL1.Rows
{
    public class WebReminder
    {
        public int id;
        public String url;
        public double lastTimeChecked;
        public Boolean seen;


        public WebReminder(String url):base()
        {
            if (url.StartsWith("http://") || url.StartsWith("https://")) this.url = url;
            else this.url = "http://" + url;
            this.lastTimeChecked = new Date().time;
            this.seen = true;
        }

        public String save()
        {
            // The flag is written as True or False, which Boolean.Parse in load accepts.
            return id + RecordKeeper.entryBreak()
                + RecordKeeper.replaceBreaks(url) + RecordKeeper.entryBreak()
                + lastTimeChecked + RecordKeeper.entryBreak()
                + seen + RecordKeeper.entryBreak();
        }

        public void load(String s)
        {
            Tokenizer t = new Tokenizer(s, RecordKeeper.entryBreak());
            this.id = Int32.Parse(t.NextToken());
            this.url = RecordKeeper.unreplaceBreaks(t.NextToken());
            this.lastTimeChecked = Double.Parse(t.NextToken());
            this.seen = Boolean.Parse(t.NextToken());
        }
    }
}
