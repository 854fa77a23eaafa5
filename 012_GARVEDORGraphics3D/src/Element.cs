/*
 * Base for every drawn part: it holds the Geometry instance that does the drawing, integer fill,
 * second-texture and contour color channels, the default plate sizes, and OpenGL texture handles.
 * A subclass sets textureName and calls SetTexture, which reads a JPEG embedded in the assembly,
 * uploads its pixels and keeps the returned name in Texture. The subclass's own draw methods then
 * pass Texture and its colors to Geometry.
 */
using System;
using System.IO;
using System.Reflection;
using CommonGraphics;
using System.Drawing.Imaging;
using OpenTK.Graphics.OpenGL;

using System.Drawing;
namespace GARVEDOR.Graphics3D
{
    /// <summary>
    /// Abstract Class that defines an element object which will be drawn.
    /// </summary>
    abstract class Element
    {
        #region Properties
        /// <summary>
        /// Name of the texture which will be used to draw this element. 
        /// </summary>
        protected internal String textureName { get; set; }
        /// <summary>
        /// Name of the second texture which may be used for this element.
        /// </summary>
        protected internal String secondTextureName { get; set; }
        /// <summary>
        /// OpenGL ID of TextureName.
        /// </summary>
        protected internal int id { get; set; }
        /// <summary>
        /// OpenGL ID of secondTextureName.
        /// </summary>
        protected internal int id2 { get; set; }
        #endregion

        #region Variables
        /// <summary>
        /// Container of OpenGL drawings that will be converted into easy draw methods.
        /// </summary>
        protected Geometry generalGeom = new Geometry();
        /// <summary>
        /// Container Texture of TextureName.
        /// </summary>
        protected uint Texture;
        /// <summary>
        /// Containter Texture of SecondTextureName.
        /// </summary>
        protected uint Texture2;
        /// <summary>
        /// Alpha value of image.
        /// </summary>
        protected internal int alpha;
        /// <summary>
        /// Red value of image.
        /// </summary>
        protected internal int r;
        /// <summary>
        /// Green value of image.
        /// </summary>
        protected internal int g;
        /// <summary>
        /// Blue value of image.
        /// </summary>
        protected internal int b;
        /// <summary>
        /// Second alpha value of secondTexture.
        /// </summary>
        protected internal int secondAlpha;
        /// <summary>
        /// Second red value of secondTexture.
        /// </summary>
        protected internal int secondR;
        /// <summary>
        /// Second green value of secondTexture.
        /// </summary>
        protected internal int secondG;
        /// <summary>
        ///  Second blue value of secondTexture.
        /// </summary>
        protected internal int secondB;
        /// <summary>
        /// Default contour value of alpha.
        /// </summary>
        protected int quoteAlpha;
        /// <summary>
        /// Default contour value of red color.
        /// </summary>
        protected int quoteR;
        /// <summary>
        /// Default contour value of green color.
        /// </summary>
        protected int quoteG ;
        /// <summary>
        /// Default contour value of blue color.
        /// </summary>
        protected int quoteB;
        /// <summary>
        /// Number of sampling value for smooth drawings.
        /// </summary>
        protected int nSample = 50;
        /// <summary>
        /// Default thickness value (Gfc) of cover plates.
        /// </summary>
        protected float plateThickness = 0.15f;
        /// <summary>
        /// Default depth value (d) of cover plates.
        /// </summary>
        protected float plateDepth = (float)(1);

        #endregion

        
        /// <summary>
        /// Default constructor for class Element.
        /// </summary>
        protected Element()
        {            
            // Zero is OpenGL's reserved default texture name, so 0 here means no texture has been
            // loaded yet.
            Texture = Texture2 = 0;
            alpha = r = g = b = 0;
            secondAlpha = secondR = secondG = secondB = 0;
            // All fill and second colors start at 0, while the contour starts as opaque black.
            quoteAlpha = 255; quoteR = quoteG = quoteB = 0;
        }

        /// <summary>
        /// Needs textureName set and a current GL context, because LoadTexture issues GL calls
        /// directly; each call deletes the previous texture and generates a new one in Texture.
        /// </summary>
        protected internal void SetTexture()
        {
            if (Texture != 0)
            {
                GL.DeleteTexture((int)Texture);
            }
                Texture = (uint)LoadTexture( textureName + ".jpg");
        }
        
        /// <summary>
        /// Loads the texture with the given name of file.
        /// </summary>
        /// <param name="filename">Name of the file that contains texture.</param>
        /// <returns>OpenTK Texture ID.</returns>
        protected int LoadTexture(String filename)
        {
            // generate a texture ID for us to use
            id = GL.GenTexture();
            
            
            // bind to it for configuration
            GL.BindTexture(TextureTarget.Texture2D, id);
            
            // generate a bitmap from the manifest resource stream embedded
            // in the Texture folder of the assembly.
            Assembly _assembly = Assembly.GetExecutingAssembly();
            // Embedded resources are named by default namespace, folder and file, so a textureName
            // of "steel" is looked up as GARVEDOR.Graphics3D.Texture.steel.jpg. A missing resource
            // yields a null stream, and the Bitmap constructor then throws.
            using (Stream _textureStream = _assembly.GetManifestResourceStream("GARVEDOR.Graphics3D.Texture." + filename))
            // LockBits below converts the decoded JPEG into 32-bit ARGB, which lies in memory as
            // B, G, R, A bytes on little-endian machines; that is why the upload names Bgra as the
            // source format.
            using (Bitmap _texture = new Bitmap(_textureStream))
            {
            
            // lock the pixels to prepare transfer of data
            BitmapData data = _texture.LockBits(new System.Drawing.Rectangle(0, 0,
                _texture.Width, _texture.Height), ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            
            // bitmap color data is in an unknown format, OpenTK's TexImage2D
            // provides a pixelformat parameter.  Bgra is one of them.
            GL.TexImage2D(TextureTarget.Texture2D,0,PixelInternalFormat.Rgba, 
                data.Width, data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, 
                PixelType.UnsignedByte, data.Scan0);


            //dispose the data after all transferring done.
            _texture.UnlockBits(data);
            }


            // after we're done, always set a texture filter
            GL.TexParameter(TextureTarget.Texture2D,TextureParameterName.TextureMinFilter,
                (int)All.Linear);
                        
            // The same name is also left in the id property, and the texture stays bound to
            // Texture2D after return. The Linear min filter set above is needed because the
            // default min filter expects mipmap levels that are never created here.
            return id;

        }
    }
}
