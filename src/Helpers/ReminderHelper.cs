using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using VL1.Col;
using VL1.Interface.Components.Prefs;
using VL1.Rows;

namespace VL1.Helpers
{
    /// <summary>
    /// Checks the reminders periodically and reports, in one window, each reminder that has expired
    /// and each watched web page that changed since it was last checked.
    /// </summary>
    public class ReminderHelper
    {
        /// <summary>
        /// The time between updates, in milliseconds: fifteen minutes.
        /// </summary>
        private const int period = 15 * 60 * 1000;
        private Prefs prefs;
        private Reminders reminders;
        private Timer timer;

        /// <summary>
        /// The updates start at once, the first as soon as the window messages are handled.
        /// </summary>
        public ReminderHelper(Prefs prefs, Reminders reminders)
        {
            this.prefs = prefs;
            this.reminders = reminders;
            timer = new Timer();
            timer.Tick += new EventHandler(this.timer_Tick);
            restart();
        }

        /// <summary>
        /// Starts the updates again, the first at once.
        /// </summary>
        public void restart()
        {
            timer.Stop();
            timer.Interval = 1;
            timer.Start();
        }

        public void stop()
        {
            timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Interval = period;
            update();
        }

        /// <summary>
        /// Reports the expired reminders and the changed pages; a changed page is marked unseen and
        /// checked now. Nothing to report opens no window.
        /// </summary>
        public void update()
        {
            ListBox lines = new ListBox();
            for (int i = 0; i < reminders.reminders.size(); i++)
            {
                Reminder r = (Reminder)reminders.reminders.elementAt(i);
                if (r.hasExpired())
                    lines.Items.Add("Expired " + Date.toString(r.expiration) + ": " + r.name);
            }
            for (int i = 0; i < reminders.webReminders.size(); i++)
            {
                WebReminder w = (WebReminder)reminders.webReminders.elementAt(i);
                if (changedSince(w.url, w.lastTimeChecked))
                {
                    w.seen = false;
                    w.lastTimeChecked = new Date().time;
                    lines.Items.Add("Changed: " + w.url);
                }
            }
            if (lines.Items.Count > 0)
            {
                Form report = new Form();
                report.Text = "Reminders";
                report.Size = new Size(420, 240);
                report.BackColor = ColorHelper.getSet(prefs.colorGroup)[5];
                lines.Dock = DockStyle.Fill;
                lines.BackColor = ColorHelper.getSet(prefs.colorGroup)[0];
                report.Controls.Add(lines);
                report.Show();
            }
        }

        /// <summary>
        /// Whether the page says it was modified after the time given; a page that cannot be
        /// fetched has not changed.
        /// </summary>
        private static bool changedSince(string url, double time)
        {
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)WebRequest.Create(url).GetResponse())
                {
                    return response.LastModified.ToOADate() > time;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
