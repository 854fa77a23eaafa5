/*
 * Declares a few System.Windows.Forms types in the test project. Their members only store values
 * or do nothing: SetBounds ignores its arguments, and no code here raises Click or FormClosing.
 */
using System.Collections.Generic;

namespace System.Windows.Forms
{
    public class Control : ComponentModel.Component
    {
        /// <summary>
        /// A plain List, so adding a control records no parent.
        /// </summary>
        public class ControlCollection : List<Control> { }
        public ControlCollection Controls { get; } = new ControlCollection();
        public virtual string Text { get; set; }
        public event EventHandler Click;
        /// <summary>
        /// Discards the bounds, so no size or location is kept.
        /// </summary>
        public void SetBounds(int x, int y, int width, int height) { }
    }
    public class Form : Control
    {
        public Drawing.Size ClientSize { get; set; }
        public FormBorderStyle FormBorderStyle { get; set; }
        public event FormClosingEventHandler FormClosing;
    }
    public class Button : Control { }
    public class ProgressBar : Control { }
    public enum FormBorderStyle { None, FixedSingle, Fixed3D, FixedDialog, Sizable, FixedToolWindow, SizableToolWindow }
    /// <summary>
    /// Cancel comes from CancelEventArgs.
    /// </summary>
    public class FormClosingEventArgs : ComponentModel.CancelEventArgs { }
    public delegate void FormClosingEventHandler(object sender, FormClosingEventArgs e);
}
