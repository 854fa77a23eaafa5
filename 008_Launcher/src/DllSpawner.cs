using System.Windows;

namespace Launcher
{
    /// <summary>
    /// Shows a module window (SCREWS, GARVEDOR, DORVADEX), already built by the caller, in the launcher's
    /// process and UI thread.
    /// </summary>
    public class DllSpawner
    {
        public DllSpawner(Window window)
        {
            window.Show();
        }
    }
}
