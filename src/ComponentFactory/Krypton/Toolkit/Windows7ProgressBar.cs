using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Progress bar that can mirror its progress on the taskbar button of its container's window.
    /// No taskbar here offers that, so only the bar itself shows progress.
    /// </summary>
    public class Windows7ProgressBar : ProgressBar
    {
        public ContainerControl ContainerControl { get; set; }

        public bool ShowInTaskbar { get; set; }
    }
}
