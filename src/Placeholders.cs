using System;
using System.Windows.Forms;
using VL1.Col;
using VL1.Rows;
namespace VL1.Interface.Export { public class HTMLDialog : Form { public HTMLDialog(Main m) {} public bool wasCanceled() { return true; } public string saveDir() { return ""; } public string[] templateLocations() { return null; } public bool[] availableTemplates() { return null; } } }
namespace VL1.Helpers { public class ReminderHelper { public ReminderHelper(VL1.Interface.Components.Prefs.Prefs p, Reminders r) {} public void restart() {} public void stop() {} } }
