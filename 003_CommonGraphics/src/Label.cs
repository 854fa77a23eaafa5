/*
 * A text label of the 3D view: a value (with the name of the input it edits) or an axis letter.
 * SetLabelParameters places it at a point, moved by offset along the direction angle (degrees from Z
 * towards X, as in Geometry.DrawQuote), on a quad that faces the camera and is sized by the camera
 * distance, so it keeps its size on screen. It records the distance from the camera, by which the
 * scenes draw labels from far to near, and the quad's top-left and bottom-right corners, which
 * Convert projects to screen coordinates (Y up) for picking. DrawLabel writes the text into a GL
 * texture (id, freed by the caller after the frame) and draws the quad with it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace CommonGraphics
{
    /// <summary>
    /// Label contains a text drawn in the 3D view as a textured quad
    /// </summary>
    public class Label
    {
        /// <summary>
        /// Text shown; for a value label the value as typed into its input.
        /// </summary>
        public string label;
        /// <summary>
        /// Name of the input the value label edits; empty for axis letters.
        /// </summary>
        public string name;
        /// <summary>
        /// 0 a value, 1 a variable load (second colour, as its arrow), 2 an axis letter (axis colour).
        /// </summary>
        public int type;
        /// <summary>
        /// GL texture holding the text, made by DrawLabel.
        /// </summary>
        public int id;
        public float distFromCamera;
        public Vector3 topLeftPoint;
        public Vector3 btmRightPoint;

        private Vector3 topRightPoint;
        private Vector3 btmLeftPoint;

        // Text height in scene units per unit of camera distance, and width of a character per
        // unit of height.
        private const float heightPerRadius = 0.025f;
        private const float charWidth = 0.6f;
        private const int textureHeight = 64;

        public Label(decimal value, string name) : this(value.ToString(), 0, name)
        {
        }

        public Label(string text, int type) : this(text, type, "")
        {
        }

        public Label(string text, int type, string name)
        {
            label = text;
            this.type = type;
            this.name = name;
        }

        #region Placing

        public void SetLabelParameters(float x, float y, float z, float offset, double cameraRadius, double angle, double theta, double phi)
        {
            double a = Math.PI * angle / 180.0;
            Vector3 center = new Vector3(x + offset * (float)Math.Sin(a), y, z + offset * (float)Math.Cos(a));

            // The camera sits on a sphere around the origin and looks at it with Y up (Camera.CalcPov).
            Vector3 camera = new Vector3((float)(cameraRadius * Math.Sin(theta) * Math.Cos(phi)),
                (float)(cameraRadius * Math.Sin(phi)), (float)(cameraRadius * Math.Cos(theta) * Math.Cos(phi)));
            distFromCamera = (camera - center).Length;

            Vector3 right = new Vector3((float)Math.Cos(theta), 0, -(float)Math.Sin(theta));
            Vector3 up = new Vector3(-(float)(Math.Sin(theta) * Math.Sin(phi)), (float)Math.Cos(phi),
                -(float)(Math.Cos(theta) * Math.Sin(phi)));

            float height = (float)cameraRadius * heightPerRadius;
            float width = height * charWidth * Math.Max(1, label.Length);
            topLeftPoint = center - right * (width / 2) + up * (height / 2);
            topRightPoint = center + right * (width / 2) + up * (height / 2);
            btmRightPoint = center + right * (width / 2) - up * (height / 2);
            btmLeftPoint = center - right * (width / 2) - up * (height / 2);
        }

        /// <summary>
        /// Screen position of a scene point in pixels, from the bottom-left corner (Y up).
        /// </summary>
        public Vector2 Convert(Vector3 point, Matrix4 view, Matrix4 projection, int screenWidth, int screenHeight)
        {
            Vector4 clip = Vector4.Transform(new Vector4(point, 1f), view * projection);
            return new Vector2((clip.X / clip.W + 1f) / 2f * screenWidth, (clip.Y / clip.W + 1f) / 2f * screenHeight);
        }
        #endregion

        #region Drawing

        /// <summary>
        /// Draws the label; transparent leaves the quad clear around the text, otherwise it is white.
        /// </summary>
        public void DrawLabel(bool transparent)
        {
            id = MakeTexture(transparent);

            GL.PushAttrib(AttribMask.EnableBit | AttribMask.ColorBufferBit | AttribMask.CurrentBit);
            GL.Disable(EnableCap.Lighting);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Color4(Color.White);
            GL.BindTexture(TextureTarget.Texture2D, id);

            GL.Begin(BeginMode.Quads);
            GL.TexCoord2(0, 0);
            GL.Vertex3(topLeftPoint);
            GL.TexCoord2(1, 0);
            GL.Vertex3(topRightPoint);
            GL.TexCoord2(1, 1);
            GL.Vertex3(btmRightPoint);
            GL.TexCoord2(0, 1);
            GL.Vertex3(btmLeftPoint);
            GL.End();

            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.PopAttrib();
        }

        private int MakeTexture(bool transparent)
        {
            int width = (int)(textureHeight * charWidth * Math.Max(1, label.Length));
            int texture = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, texture);

            using (Bitmap bmp = new Bitmap(width, textureHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            using (Graphics gfx = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, textureHeight * 0.75f, GraphicsUnit.Pixel))
            using (SolidBrush brush = new SolidBrush(TextColor()))
            using (StringFormat centered = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                gfx.Clear(transparent ? Color.Transparent : Color.White);
                gfx.TextRenderingHint = TextRenderingHint.AntiAlias;
                gfx.DrawString(label, font, brush, new RectangleF(0, 0, width, textureHeight), centered);

                BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, textureHeight), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, width, textureHeight, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                bmp.UnlockBits(data);
            }
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)All.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)All.Linear);
            return texture;
        }

        // The colours of the arrows and axes the labels belong to (Axis in the Graphics3D folders).
        private Color TextColor()
        {
            if (type == 1) return Color.FromArgb(255, 25, 25, 255);
            if (type == 2) return Color.FromArgb(255, 0, 50, 0);
            return Color.Black;
        }
        #endregion
    }
}
