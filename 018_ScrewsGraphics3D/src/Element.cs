/*
 * Base for the drawn parts of the model. It holds their colours, texture names and GL texture
 * handles, plus a Geometry helper and a sample count that subclasses pass to its drawing calls. A
 * subclass sets textureName and calls SetTexture. SetTexture loads the matching embedded JPEG,
 * uploads it to OpenGL as a 2D texture and stores its handle in Texture.
 */
using System;
using System.Reflection;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Drawing.Imaging;
using CommonGraphics;

namespace Screws.Graphics3D
{
    abstract class Element
    {
        /// <summary>
        /// Channels run from 0 to 255 and are passed to the Geometry draw calls by subclasses.
        /// </summary>
        protected internal int alpha;
        protected internal int r;
        protected internal int g;
        protected internal int b;

        protected internal int secondAlpha;
        protected internal int secondR;
        protected internal int secondG;
        protected internal int secondB;

        protected int quoteAlpha;
        protected int quoteR;
        protected int quoteG;
        protected int quoteB;

        protected internal string textureName
        {
            get;
            set;
        }

        protected internal string secondTextureName
        {
            get;
            set;
        }

        protected uint Texture;
        protected uint Texture2;

        protected internal int id
        {
            get;
            set;
        }

        protected internal int id2
        {
            get;
            set;
        }

        /// <summary>
        /// Each element has its own Geometry instance; nSample is passed as the sample count for
        /// round shapes.
        /// </summary>
        protected Geometry generalGeom = new Geometry();
        protected int nSample = 50;

        //---------------------------------------------------------------------
        // Element Object constructor
        //---------------------------------------------------------------------
        protected Element()
        {
            // OpenGL reserves zero as the name for no texture; all three colours start opaque with
            // every channel at zero.
            Texture = Texture2 = 0;
            alpha = 255;
            r = 0;
            g = 0;
            b = 0;

            secondAlpha = 255;
            secondR = 0;
            secondG = 0;
            secondB = 0;

            quoteAlpha = 255;
            quoteR = 0;
            quoteG = 0;
            quoteB = 0;
        }

        //---------------------------------------------------------------------
        // This functions sets the texture for the object element
        //---------------------------------------------------------------------
        protected internal void SetTexture()
        {
            // Each call deletes the previous GL texture and creates a new one in Texture.
            if (Texture != 0)
            {
                GL.DeleteTexture((int)Texture);
            }
            Texture = (uint)LoadTexture(textureName + ".jpg");
        }

        //---------------------------------------------------------------------
        // Sets the texture from located file
        //---------------------------------------------------------------------
        protected int LoadTexture(string filename)
        {
            // Set up the texture name
            id = GL.GenTexture();

            // Bind the texture
            GL.BindTexture(TextureTarget.Texture2D, id);

            // Place the texture in the texture file
            using (System.IO.Stream textureStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Screws.Graphics3D.Texture." + filename))
            using (Bitmap searchTexture = new System.Drawing.Bitmap(textureStream))
            {
                // A bitmap locked as 32bpp ARGB lays out its bytes as blue, green, red, alpha on
                // little-endian machines, which is why the upload declares Bgra.
                BitmapData bitMapData = searchTexture.LockBits(new Rectangle(0, 0, searchTexture.Width, searchTexture.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bitMapData.Width, bitMapData.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bitMapData.Scan0);

                // Unlock bits
                searchTexture.UnlockBits(bitMapData);
            }

            // Set texture properties
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)All.Linear);

            // Only the minification filter is set to linear; under the default mipmap filter this
            // single-level texture would be incomplete.
            return id;
        }
    }
}
