using System;
using System.Windows.Forms;
using VL1.Col;
using VL1.Rows;
namespace VL1.Helpers { public class ReminderHelper { public ReminderHelper(VL1.Interface.Components.Prefs.Prefs p, Reminders r) {} public void restart() {} public void stop() {} } }
