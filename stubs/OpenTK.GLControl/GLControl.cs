/*
 * Stand-in for OpenTK.GLControl (the OpenTK WinForms OpenGL control, package OpenTK.GLControl),
 * which is not served. A WinForms UserControl of that name with only the members the suite calls:
 * when its window handle is created it makes, with the served OpenTK 2.0, an OpenGL context on that
 * handle (Windows window info) with the constructor's pixel format, version and flags, makes it
 * current and loads its entry points. MakeCurrent creates the control first if it has no handle yet,
 * SwapBuffers swaps the context, and the context is disposed with the control. The WinForms members
 * (Paint, Resize, mouse events, Invalidate, Size) come from UserControl.
 */
using System;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        private readonly GraphicsMode mode;
        private readonly int major;
        private readonly int minor;
        private readonly GraphicsContextFlags flags;
        private IWindowInfo windowInfo;
        private GraphicsContext context;

        public GLControl(GraphicsMode mode, int major, int minor, GraphicsContextFlags flags)
        {
            this.mode = mode;
            this.major = major;
            this.minor = minor;
            this.flags = flags;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            windowInfo = Utilities.CreateWindowsWindowInfo(Handle);
            context = new GraphicsContext(mode, windowInfo, major, minor, flags);
            context.MakeCurrent(windowInfo);
            context.LoadAll();
            base.OnHandleCreated(e);
        }

        public void MakeCurrent()
        {
            if (!IsHandleCreated)
                CreateControl();
            context.MakeCurrent(windowInfo);
        }

        public void SwapBuffers()
        {
            context.SwapBuffers();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && context != null)
                context.Dispose();
            base.Dispose(disposing);
        }
    }
}
