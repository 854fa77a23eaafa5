/*
 * Declares the three window states in System.Windows.
 */
namespace System.Windows
{
    public enum WindowState { Normal, Minimized, Maximized }
}
