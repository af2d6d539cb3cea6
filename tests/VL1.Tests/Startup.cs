using System.IO;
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
            if (Directory.Exists(dir + "temp"))
                Directory.Delete(dir + "temp", true);
        }
    }
}
