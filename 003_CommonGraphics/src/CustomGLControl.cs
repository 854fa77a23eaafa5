/*
 * Wraps the OpenTK GL control with a fixed setup: 32-bit color, 24-bit depth, 8-bit stencil, 8
 * samples and a forward-compatible OpenGL 3.0 context.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonGraphics
{
    public class CustomGLControl : OpenTK.GLControl
    {
        public CustomGLControl() : base(new OpenTK.Graphics.GraphicsMode(32, 24, 8, 8), 3, 0, OpenTK.Graphics.GraphicsContextFlags.ForwardCompatible)
        {

        }

        private void CustomGLControl_Load(object sender, EventArgs e)
        {

        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomGLControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CustomGLControl";
            this.Load += new System.EventHandler(this.CustomGLControl_Load);
            this.ResumeLayout(false);

        }
    }
}
