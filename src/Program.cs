using System;

namespace VL1
{
    /// <summary>
    /// The start: Main cannot hold a method named Main, so the entry point is here.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            new Main().mainDisplay();
        }
    }
}
