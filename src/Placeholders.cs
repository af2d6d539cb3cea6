using System;
using System.Windows.Forms;
using VL1.Col;
using VL1.Rows;
namespace VL1.Interface {
  public class ShopView : Form { public ShopView(Main m, int id, Collection c) {} } }
namespace VL1.Interface.Export { public class HTMLDialog : Form { public HTMLDialog(Main m) {} public bool wasCanceled() { return true; } public string saveDir() { return ""; } public string[] templateLocations() { return null; } public bool[] availableTemplates() { return null; } } }
namespace VL1.Interface.Components { public interface Progressible { ProgressBar progressBar(); Button button(); void done(int x); } }
namespace VL1.Helpers { public class XMLDoc { public XMLDoc(string s) {} public Tag getTag(string[] p) { return null; } public Tag[] getTags(string n) { return null; } public Tag getFirst(string n) { return null; } }
 public class Tag { public string name, value_Renamed; public object[] extra; public int size() { return 0; } public Tag get_Renamed(int i) { return null; } public Tag get_Renamed(string n) { return null; } public Tag[] getTagArray(string n) { return new Tag[0]; } }
 public class SupportClass { public static string makeRequest(string u) { return ""; } public static bool isValidLookupResponse(XMLDoc d) { return false; } }
 public class ReminderHelper { public ReminderHelper(VL1.Interface.Components.Prefs.Prefs p, Reminders r) {} public void restart() {} public void stop() {} } }
