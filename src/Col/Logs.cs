/*
 * Writes the reading log to one file and reads it back in the same order, each entry passed
 * through RecordKeeper's escaping and split on its break.
 */
using System;
using System.Text;
using VL1.Helpers;
using VL1.Rows;
using VL1.Table;

namespace VL1.Col
{
    /// <summary>
    /// The reading log, in the order the entries were added. Each entry's saved text is escaped and
    /// followed by a break.
    /// </summary>
    public class Logs
    {
        private Vector logs;

        public Logs()
        {
            logs = new Vector();
        }

        public void add(Log log)
        {
            logs.add(log);
        }

        public int size()
        {
            return logs.size();
        }

        public Log logAt(int index)
        {
            return (Log)logs.elementAt(index);
        }

        public bool save(string path)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < logs.size(); i++)
            {
                // The entry is escaped before its break is appended, so a break inside the entry's
                // own text cannot split it when load tokenizes the file.
                sb.Append(RecordKeeper.replaceBreaks(logAt(i).save()) + RecordKeeper.entryBreak());
            }
            return FileHelper.writeFile(path, sb.ToString());
        }

        public void load(string path)
        {
            Tokenizer t = new Tokenizer(FileHelper.readFile(path), RecordKeeper.entryBreak());
            while (t.HasMoreTokens())
            {
                // load appends to whatever is already held, so calling it twice doubles the
                // entries; this placeholder Log is then filled from the token by log.load.
                Log log = new Log(-1, "", 0);
                log.load(RecordKeeper.unreplaceBreaks(t.NextToken()));
                logs.add(log);
            }
        }
    }
}
