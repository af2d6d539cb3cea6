using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

// The program keeps its files beside the executable (Application.StartupPath), which is shared by
// every test, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VL1.Tests
{
    /// <summary>
    /// Removes what a run of the program leaves beside the executable, so each test starts as a
    /// first start does.
    /// </summary>
    static class Startup
    {
        public static string dir { get { return Application.StartupPath + "/"; } }

        public static void clean()
        {
            foreach (string f in new string[] { "main.vl", "prefs.vl", "rem.vl", "logs.vl", "rec.vl" })
                File.Delete(dir + f);
            foreach (string f in Directory.GetFiles(dir, "*.col"))
                File.Delete(f);
            // The temp folder, and the cover folders Amazon imports make, named by ISBN.
            foreach (string d in Directory.GetDirectories(dir))
                if (Path.GetFileName(d) == "temp" || Regex.IsMatch(Path.GetFileName(d), "^[0-9]{9}[0-9X]$"))
                    Directory.Delete(d, true);
        }
    }
}
