/*
 * Tests that saved reminders are checked when a Main starts with periodic updates turned on. A
 * local HttpListener answers every request with a Last-Modified one minute in the past, so a web
 * reminder checked earlier counts as changed. The constructor finds a free loopback port, serves
 * on it from a background thread and clears the default proxy so requests go straight there.
 * reports pumps window messages, collects the lines of every "Reminders" window, then closes those
 * windows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using VL1.Helpers;
using VL1.Rows;
using Xunit;

namespace VL1.Tests
{
    public class ReminderTests : IDisposable
    {
        private HttpListener server;
        private string page;

        /// <summary>
        /// A page on this machine that says it was modified a minute ago.
        /// </summary>
        public ReminderTests()
        {
            Startup.clean();
            WebRequest.DefaultWebProxy = null;
            // Port 0 lets the OS pick a free port; the listener is stopped right away so the
            // HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            page = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/page.html";
            free.Stop();
            server = new HttpListener();
            // The prefix is the page address without the file name, so it ends in '/', as
            // HttpListener prefixes must.
            server.Prefixes.Add(page.Replace("page.html", ""));
            server.Start();
            new Thread(delegate()
            {
                // After Dispose calls Stop, GetContext throws; the catch swallows that, and the
                // loop ends because IsListening is then false.
                while (server.IsListening)
                {
                    try
                    {
                        HttpListenerResponse response = server.GetContext().Response;
                        // The "R" format gives the RFC 1123 date form that HTTP headers use.
                        response.Headers.Add("Last-Modified", DateTime.UtcNow.AddMinutes(-1).ToString("R"));
                        // A one-byte body is sent, and willBlock false lets Close return without
                        // waiting for the send.
                        response.Close(new byte[] { 65 }, false);
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { server.Stop(); Shelf.closeOtherWindows(); Startup.clean(); }

        /// <summary>
        /// Runs the window messages for a while; returns the lines of the reminder reports shown.
        /// </summary>
        private static string[] reports()
        {
            // 20 rounds of DoEvents with a 20 ms sleep give the checks about 400 ms of message
            // processing.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            string[] lines = Application.OpenForms.Cast<Form>().Where(f => f.Text == "Reminders")
                .SelectMany(f => ((ListBox)f.Controls[0]).Items.Cast<string>()).ToArray();
            // Closing the windows here means the next call sees only reports from later checks.
            Shelf.closeOtherWindows();
            return lines;
        }

        [Fact]
        public void UpdatesReportExpiredRemindersAndChangedPagesUntilStoppedAndAreSaved()
        {
            Main main = new Main();
            // now - 2 makes one reminder already expired and now + 2 makes one not yet due.
            double now = new Date().time;
            main.reminders.reminders.add(new Reminder("Return library books", now - 2));
            main.reminders.reminders.add(new Reminder("Renew passport", now + 2));
            // Only this reminder has lastTimeChecked set, to now - 1. The second reminder for the
            // same page is expected to give no line, and neither is the address on port 1, where
            // nothing listens.
            WebReminder changed = new WebReminder(page);
            changed.lastTimeChecked = now - 1;
            main.reminders.webReminders.add(changed);
            main.reminders.webReminders.add(new WebReminder(page));
            main.reminders.webReminders.add(new WebReminder("127.0.0.1:1/nothing-listens-here"));
            main.prefs.updateRemindersPeriodically = true;
            // close saves the reminders and the preference, so the next Main starts with them.
            main.close();

            main = new Main();
            // The new Main's start reports one expired reminder and then one changed page.
            Assert.Equal(new string[] { "Expired " + Date.toString(now - 2) + ": Return library books", "Changed: " + page }, reports());
            WebReminder w = (WebReminder)main.reminders.webReminders.elementAt(0);
            Assert.False(w.seen);
            // The check moves lastTimeChecked past now and leaves seen false.
            Assert.True(w.lastTimeChecked > now);

            // While updates are stopped, no report appears. After the restart, the page already
            // checked gives no Changed line, but the expired reminder is reported again.
            main.stopReminderUpdates();
            Assert.Empty(reports());
            main.startReminderUpdates();
            Assert.Equal(new string[] { "Expired " + Date.toString(now - 2) + ": Return library books" }, reports());

            // What leaving the program runs; Application.Exit would also close the other Mains of the tests.
            main.close();
            main = new Main();
            // After another close and reopen, seen is still false, and all three web reminders,
            // the unreachable one included, are kept.
            Assert.False(((WebReminder)main.reminders.webReminders.elementAt(0)).seen);
            Assert.Equal(3, main.reminders.webReminders.size());
        }
    }
}
