using System.Windows.Forms;

namespace VL1.Interface.Components
{
    /// <summary>
    /// A window that shows the progress of work done on another thread. done is called from that
    /// thread when the work ends; 0 means it ended normally.
    /// </summary>
    public interface Progressible
    {
        ProgressBar progressBar();
        Button button();
        void done(int result);
    }
}
