/*
 * Stand-in for OpenTK.GLControl (the OpenTK WinForms OpenGL control, package OpenTK.GLControl),
 * which is not served. A plain WinForms UserControl of that name with only the members the suite
 * calls: the constructor taking the pixel format and context version, MakeCurrent and SwapBuffers.
 * It creates no OpenGL context and draws nothing of its own; the WinForms members (Paint, Resize,
 * mouse events, Invalidate, Size) come from UserControl.
 */
using System.Windows.Forms;
using OpenTK.Graphics;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        public GLControl()
        {
        }

        public GLControl(GraphicsMode mode, int major, int minor, GraphicsContextFlags flags)
        {
        }

        public void MakeCurrent()
        {
        }

        public void SwapBuffers()
        {
        }
    }
}
