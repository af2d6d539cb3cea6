using System;
using System.Text;
using VL1.Helpers;
using VL1.Rows;
using VL1.Table;

namespace VL1.Col
{
    /// <summary>
    /// The dated reminders and the web pages to watch. Each is saved as a kind ("R" or "W") and its
    /// own saved text, escaped, each followed by a break.
    /// </summary>
    public class Reminders
    {
        public Vector reminders, webReminders;

        public Reminders()
        {
            reminders = new Vector();
            webReminders = new Vector();
        }

        public bool save(string path)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < reminders.size(); i++)
            {
                sb.Append("R" + RecordKeeper.entryBreak());
                sb.Append(RecordKeeper.replaceBreaks(((Reminder)reminders.elementAt(i)).save()) + RecordKeeper.entryBreak());
            }
            for (int i = 0; i < webReminders.size(); i++)
            {
                sb.Append("W" + RecordKeeper.entryBreak());
                sb.Append(RecordKeeper.replaceBreaks(((WebReminder)webReminders.elementAt(i)).save()) + RecordKeeper.entryBreak());
            }
            return FileHelper.writeFile(path, sb.ToString());
        }

        /// <summary>
        /// Adds what the file holds; a bad entry throws.
        /// </summary>
        public void load(string path)
        {
            Tokenizer t = new Tokenizer(FileHelper.readFile(path), RecordKeeper.entryBreak());
            while (t.HasMoreTokens())
            {
                if (t.NextToken().CompareTo("R") == 0)
                {
                    Reminder r = new Reminder("", 0);
                    r.load(RecordKeeper.unreplaceBreaks(t.NextToken()));
                    reminders.add(r);
                }
                else
                {
                    WebReminder w = new WebReminder("");
                    w.load(RecordKeeper.unreplaceBreaks(t.NextToken()));
                    webReminders.add(w);
                }
            }
        }
    }
}
