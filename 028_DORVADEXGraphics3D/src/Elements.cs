/*
 * Defines the drawable pieces of the connection view. Each piece keeps its own sizes, colours and
 * texture handles and passes the geometry work to its own CommonGraphics.Geometry helper. Element
 * holds the shared colour channels and loads JPEG images embedded in the assembly into OpenGL
 * textures. Wood draws a member as a textured box whose colour and texture follow its material
 * category. Screw builds head, shank and tip from pyramid, cap and cylinder calls. Axis, Loads and
 * Quote draw the coordinate axes, force and moment arrows, and dimension lines. All drawing needs
 * a current GL context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Material = DORVADEX.Project.Material;
using System.Reflection;
using System.Drawing.Imaging;
using CommonGraphics;
using System.Linq;

namespace DORVADEX.Graphics3D
{
    abstract class Element
    {
        #region UI Graph Color
        /// <summary>
        /// Colour channels range from 0 to 255 and go straight to the geometry helper; the default
        /// is opaque black.
        /// </summary>
        protected internal int alpha, r, g, b;
        /// <summary>
        /// Of the second colour, only secondR, secondG and secondB are read here, by
        /// Loads.DrawMomentum, which pairs them with the primary alpha.
        /// </summary>
        protected internal int secondAlpha, secondR, secondG, secondB;

        protected int quoteAlpha, quoteR, quoteG, quoteB;
        #endregion

        #region Texture - Specific from beam profile
        /// <summary>
        /// Base name of an embedded texture without its extension; SetTexture appends ".jpg".
        /// </summary>
        protected internal string textureName { get; set; }
        protected internal string secondTextureName { get; set; }
        #endregion

        /// <summary>
        /// Receives the GL name of the texture most recently made by LoadTexture.
        /// </summary>
        protected internal int id { get; set; }
        protected internal int id2 { get; set; }
        /// <summary>
        /// Zero is GL's default texture name and is what an element passes when it has not loaded a
        /// texture.
        /// </summary>
        protected uint Texture;
        protected uint Texture2;

        protected CommonGraphics.Geometry generalGeom = new Geometry();


        /// <summary>
        /// Passed as the sample count to every round shape these elements draw.
        /// </summary>
        protected int nSample = 50;

        protected Element()
        {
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

        /// <summary>
        /// Deletes the previous GL texture and creates a new one on every call, from the name
        /// currently held in textureName.
        /// </summary>
        protected internal void SetTexture()
        {
            if (Texture != 0)
            {
                GL.DeleteTexture((int)Texture);
            }
            Texture = (uint)this.LoadTexture(textureName + ".jpg");
        }

        /// <summary>
        /// The resource name is "DORVADEX.Graphics3D.Texture." followed by filename, so the image
        /// must be embedded under that namespace path. The new texture is left bound on return.
        /// </summary>
        protected int LoadTexture(String filename)
        {
            id = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, id);

            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            using (System.IO.Stream stream = assembly.GetManifestResourceStream("DORVADEX.Graphics3D.Texture." + filename))
            using (Bitmap bmp = new Bitmap(stream))
            {
                // The bitmap is locked as 32-bit ARGB so the pixel layout is known whatever format the
                // file had.
                System.Drawing.Imaging.BitmapData bmp_data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                // In memory, GDI+ 32bpp ARGB pixels are stored in B, G, R, A byte order, which is why
                // the upload names Bgra.
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp_data.Width, bmp_data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);
                bmp.UnlockBits(bmp_data);
            }

            // Only level 0 is uploaded; GL's default minification filter samples mipmaps, so this
            // Linear filter is what makes the texture usable without them.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            return id;
        }
    }

    class Wood : Element
    {
        /// <summary>
        /// Height runs up Y from startY, width is centred on startX along X, and thickness runs
        /// from startZ toward negative Z.
        /// </summary>
        internal float height { get; set; }
        internal float width { get; set; }
        internal float thickness { get; set; }

        public Material material { get; set; }

        public Wood()
        {
            // Tan is the colour for any category that matches none of the branches in
            // ManageMemberColor.
            alpha = 255; r = 205; g = 133; b = 63;
            secondAlpha = 255; secondR = 0; secondG = 0; secondB = 0;
            material = new Material();
        }

        /// <summary>
        /// The top and bottom corner lists hold the same four footprint corners in the same order,
        /// one at each height. With startX 0, width 2, startZ 0 and thickness 0.5, the footprint is
        /// (-1,0), (-1,-0.5), (1,-0.5), (1,0) in X and Z.
        /// </summary>
        internal void DrawMember(float startX, float startY, float startZ, double angle, Material material)
        {
            Vector3 bottomCorner = new Vector3();
            Vector3 topCorner = new Vector3();
            List<Vector3> topCorners = new List<Vector3>();
            List<Vector3> bottomCorners = new List<Vector3>();

            ManageMemberColor();

            topCorner.Y = startY + height;
            bottomCorner.Y = startY;

            #region standardView
            topCorner.X = bottomCorner.X = startX - width / 2;
            topCorner.Z = bottomCorner.Z = startZ;
            // Vector3 is a struct, so Add stores a copy and the same locals can be reused for the
            // next corner.
            topCorners.Add(topCorner);
            bottomCorners.Add(bottomCorner);

            topCorner.X = bottomCorner.X = startX - width / 2;
            topCorner.Z = bottomCorner.Z = startZ - thickness;
            topCorners.Add(topCorner);
            bottomCorners.Add(bottomCorner);

            topCorner.X = bottomCorner.X = startX + width / 2;
            topCorner.Z = bottomCorner.Z = startZ - thickness;
            topCorners.Add(topCorner);
            bottomCorners.Add(bottomCorner);

            topCorner.X = bottomCorner.X = startX + width / 2;
            topCorner.Z = bottomCorner.Z = startZ;
            topCorners.Add(topCorner);
            bottomCorners.Add(bottomCorner);
            #endregion

            // Transparency is switched on only around this member's faces and borders and switched
            // off again afterwards.
            generalGeom.EnableTransparency();
            generalGeom.DrawParallelepiped(topCorners, bottomCorners, alpha, r, g, b, true, angle, Texture, 0);
            generalGeom.DrawBorder(topCorners, bottomCorners, angle);
            generalGeom.DisableTransparency();
        }

        /// <summary>
        /// Reads the material property of the instance and resets textureName to "wood" before the
        /// category checks. The steel branch changes only the texture, so the colour stays whatever
        /// r, g, b already hold, either the constructor's tan or a colour left by an earlier call.
        /// </summary>
        private void ManageMemberColor()
        {
            textureName = "wood";
            // The categories are compared with strings returned by Helper.Helper.getWords, so a
            // match depends on what those lookups give back.
            if (material.category == Helper.Helper.getWords("934"))
            {
                alpha = 255;
                r = 101;
                g = 67;
                b = 33;
                textureName = "hardwood";
            }
            else if (material.category == Helper.Helper.getWords("933"))
            {
                alpha = 255;
                r = 64;
                g = 64;
                b = 64;
                textureName = "glulam";
            }
            else if (material.category == "steel" || material.category == "Carbon Steel" || material.category == "Coated Steel" || material.category == "Stainless")
            {
                textureName = "steel";
            }

            // Runs on every DrawMember, so each draw loads the texture again.
            SetTexture();
        }
    }

    class Screw : Element
    {
        internal float height { get; set; }
        /// <summary>
        /// Direction's first character names the axis passed to DrawCylinder, and whether it
        /// contains "+" picks the layout, so it must not be empty.
        /// </summary>
        internal Vector3 center;
        internal float radius;
        internal string direction;
        internal int angle;

        /// <summary>
        /// Shank and tip use this silver colour; heads are always drawn in grey 128.
        /// </summary>
        public Screw(Vector3 center, float radius, float h, string direction, int a = 0)
        {
            this.center = center;
            this.radius = radius;
            this.direction = direction;
            this.height = h;
            this.angle = a;
            alpha = 255; r = 192; g = 192; b = 192;
        }

        /// <summary>
        /// isSLS takes precedence over isRES. Each layout draws a wide grey head pyramid at four
        /// times the shank radius and 0.25 high, with its border and caps, plus a shank cylinder
        /// and a small tip pyramid in the screw colour. The layouts differ only in where these
        /// parts sit relative to center.
        /// </summary>
        public void DrawScrew(bool isSLS, bool isRES)
        {
            List<Vector3> capCoord;

            if (isSLS)
            {
                // Head at center; shank and tip start one height further along +Z.
                if (direction.Contains("+"))
                {
                    capCoord = generalGeom.DrawPyramid(center, radius * 4, 0.25f, nSample, direction, alpha, 128, 128, 128, angle, 0);
                    generalGeom.DrawPyramidBorder(capCoord, angle, direction, 0.25f, center);
                    generalGeom.DrawCaps(capCoord, center, alpha, 128, 128, 128, angle);
                    generalGeom.DrawCylinder(new Vector3(center.X, center.Y, center.Z + height), radius, height, nSample, direction.Substring(0, 1), alpha, r, g, b, Texture, Texture2, angle);
                    generalGeom.DrawPyramid(new Vector3(center.X, center.Y, center.Z + height), radius, 0.25f, nSample, direction, alpha, r, g, b, angle, height);
                }
                else
                {
                    // Head at center; the shank gets center with "-", and the tip sits one height
                    // back along -Z.
                    capCoord = generalGeom.DrawPyramid(center, radius * 4, 0.25f, nSample, direction, alpha, 128, 128, 128, angle, 0);
                    generalGeom.DrawPyramidBorder(capCoord, angle, direction, 0.25f, center);
                    generalGeom.DrawCaps(capCoord, center, alpha, 128, 128, 128, angle);
                    generalGeom.DrawCylinder(center, radius, height, nSample, direction.Substring(0, 1), alpha, r, g, b, Texture, Texture2, angle, "-");
                    generalGeom.DrawPyramid(new Vector3(center.X, center.Y, center.Z - height), radius, 0.25f, nSample, direction, alpha, r, g, b, angle, height, "-");
                }
            }
            else if (isRES)
            {
                // Offsets run along Y: head one height above center, shank and tip two heights
                // above.
                if (direction.Contains("+"))
                {
                    generalGeom.DrawCylinder(new Vector3(center.X, center.Y + height * 2, center.Z), radius, height, nSample, direction.Substring(0, 1), alpha, r, g, b, Texture, Texture2, angle);
                    capCoord = generalGeom.DrawPyramid(new Vector3(center.X, center.Y + height, center.Z), radius * 4, 0.25f, nSample, direction, alpha, 128, 128, 128, angle, 0);
                    generalGeom.DrawPyramidBorder(capCoord, angle, direction, 0.25f, center);
                    generalGeom.DrawCaps(capCoord, new Vector3(center.X, center.Y + height, center.Z), alpha, 128, 128, 128, angle);
                    generalGeom.DrawPyramid(new Vector3(center.X, center.Y + height * 2, center.Z), radius, 0.25f, nSample, direction, alpha, r, g, b, angle, 0);
                }
                else
                {
                    // Head and shank one height above center on Y; the tip stays at center.
                    generalGeom.DrawCylinder(new Vector3(center.X, center.Y + height, center.Z), radius, height, nSample, direction.Substring(0, 1), alpha, r, g, b, Texture, Texture2, angle);
                    capCoord = generalGeom.DrawPyramid(new Vector3(center.X, center.Y + height, center.Z), radius * 4, 0.25f, nSample, direction, alpha, 128, 128, 128, angle, 0);
                    generalGeom.DrawPyramidBorder(capCoord, angle, direction, 0.25f, center);
                    generalGeom.DrawCaps(capCoord, new Vector3(center.X, center.Y + height, center.Z), alpha, 128, 128, 128, angle);
                    generalGeom.DrawPyramid(center, radius, 0.25f, nSample, direction, alpha, r, g, b, angle, 0);

                }
            }
            else
            {
                // Offsets run along Z: shank and tip at center, head one height back toward -Z.
                if (direction.Contains("+"))
                {
                    generalGeom.DrawCylinder(center, radius, height, nSample, direction.Substring(0, 1), alpha, r, g, b, Texture, Texture2, angle);
                    capCoord = generalGeom.DrawPyramid(new Vector3(center.X, center.Y, center.Z - height), radius * 4, 0.25f, nSample, direction, alpha, 128, 128, 128, angle, 0);
                    generalGeom.DrawPyramidBorder(capCoord, angle, direction, 0.25f, center);
                    generalGeom.DrawCaps(capCoord, new Vector3(center.X, center.Y, center.Z - height), alpha, 128, 128, 128, angle);
                    generalGeom.DrawPyramid(center, radius, 0.25f, nSample, direction, alpha, r, g, b, angle, 0);
                }
                else
                {
                    // Shank and head one height back along -Z, tip two heights back.
                    generalGeom.DrawCylinder(new Vector3(center.X, center.Y, center.Z - height), radius, height, nSample, direction.Substring(0, 1), alpha, r, g, b, Texture, Texture2, angle);
                    capCoord = generalGeom.DrawPyramid(new Vector3(center.X, center.Y, center.Z - height), radius * 4, 0.25f, nSample, direction, alpha, 128, 128, 128, angle, 0);
                    generalGeom.DrawPyramidBorder(capCoord, angle, direction, 0.25f, center);
                    generalGeom.DrawCaps(capCoord, new Vector3(center.X, center.Y, center.Z - height), alpha, 128, 128, 128, angle);
                    generalGeom.DrawPyramid(new Vector3(center.X, center.Y, center.Z - height * 2), radius, 0.25f, nSample, direction, alpha, r, g, b, angle, 0);
                }
            }
        }
    }

    class Axis : Element
    {
        /// <summary>
        /// Defaults are 3.2 along X and Z and 1.6 along Y.
        /// </summary>
        internal float axisLenghtX { get; set; }
        internal float axisLenghtY { get; set; }
        internal float axisLenghtZ { get; set; }
        internal float normalForceLength { get; set; }
        internal float shearForceLength { get; set; }
        internal float momentumLength { get; set; }
        internal float arrowHeight { get; set; }
        internal float arrowThick { get; set; }
        internal float pace { get; set; }
        internal float axisThick { get; set; }
        internal float momentumRadius { get; set; }
        internal int forceR { get; set; }
        internal int forceG { get; set; }
        internal int forceB { get; set; }

        private Vector3 axisOriginX;
        private Vector3 axisOriginY;
        private Vector3 axisOriginZ;
        private Vector3 normalForceOrigin;
        private Vector3 shearOrigin;
        private Vector3 momentOrigin;

        internal Axis()
        {
            axisLenghtX = axisLenghtZ = 3.2f;
            axisLenghtY = 1.6f;
            normalForceLength = shearForceLength = momentumLength = 0.8f;
            momentumRadius = 0.5f;
            axisThick = 0.003f;
            arrowHeight = 0.06f;
            // Arrowheads are four shaft thicknesses wide: 0.012 by default.
            arrowThick = axisThick * 4;
            pace = 0.3f;
            alpha = 255; r = 0; g = 50; b = 0;
            secondAlpha = 255; secondR = 0; secondG = 0; secondB = 0;
        }

        /// <summary>
        /// With start (0,0,0) the arrowheads sit at (3.2,0,0), (0,1.6,0) and (0,0,3.2). The X and Z
        /// shafts get their far end as origin with a positive length, while Y gets the start point
        /// with a negated length. Keep each pairing together if an axis length changes.
        /// </summary>
        internal virtual void DrawElement(float startX, float startY, float startZ)
        {
            axisOriginX = new Vector3(startX + axisLenghtX, startY, startZ);
            axisOriginY = new Vector3(startX, startY, startZ);
            axisOriginZ = new Vector3(startX, startY, startZ + axisLenghtZ);

            generalGeom.DrawCylinder(axisOriginX, axisThick, axisLenghtX, nSample, "x", alpha, r, g, b, 0, 0, 0, "+");
            generalGeom.DrawCylinder(axisOriginY, axisThick, -axisLenghtY, nSample, "y", alpha, r, g, b, 0, 0, 0, "+");
            generalGeom.DrawCylinder(axisOriginZ, axisThick, axisLenghtZ, nSample, "z", alpha, r, g, b, 0, 0, 0, "+");

            generalGeom.DrawPyramid(axisOriginX, arrowThick, arrowHeight, nSample, "x+", alpha, r, g, b);
            generalGeom.DrawPyramid(new Vector3(startX, startY + axisLenghtY, startZ), arrowThick, arrowHeight, nSample, "y+", alpha, r, g, b);
            generalGeom.DrawPyramid(axisOriginZ, arrowThick, arrowHeight, nSample, "z+", alpha, r, g, b);
        }
    }

    class Loads : Element
    {
        /// <summary>
        /// Defaults: shaft length 1, shaft thickness 0.01, arrowhead 0.1 high and 0.04 wide.
        /// </summary>
        internal float length { get; set; }
        internal float arrowHeight { get; set; }
        internal float arrowThick { get; set; }
        internal float axisThick { get; set; }
        internal int forceR { get; set; }
        internal int forceG { get; set; }
        internal int forceB { get; set; }

        private Vector3 axisOriginX;
        private Vector3 axisOriginY;
        private Vector3 axisOriginZ;
        private Vector3 normalForceOrigin;
        private Vector3 shearOrigin;
        private Vector3 momentOrigin;

        internal Loads()
        {
            length = 1f;
            axisThick = 0.01f;
            arrowHeight = 0.1f;
            arrowThick = axisThick * 4;
            alpha = 255; r = 0; g = 0; b = 0;
            secondAlpha = 255; secondR = 0; secondG = 0; secondB = 0;
        }

        /// <summary>
        /// The axis comes from the first character of direction, with "y" and "z" checked by
        /// Contains and everything else drawn as X. For Y the shaft starts one arrowhead height
        /// above the start point; with "+" the head sits at the start point, otherwise at startY -
        /// length + arrowHeight (-0.9 for start 0). For Z the head always sits at startZ - length
        /// whatever the sign. For X the head sits at the start point with "+", otherwise at startX
        /// - length.
        /// </summary>
        internal virtual void DrawElement(float startX, float startY, float startZ, string direction)
        {
            if (direction.Contains("y"))
            {
                generalGeom.DrawCylinder(new Vector3(startX, startY + arrowHeight, startZ), axisThick, length,
                    nSample, direction.Substring(0, 1), alpha, r, g, b, 0, 0, 0, "+");
                if (direction.Contains("+"))
                {
                    generalGeom.DrawPyramid(new Vector3(startX, startY, startZ), arrowThick, arrowHeight, nSample, direction, alpha, r, g, b);
                }
                else
                {
                    generalGeom.DrawPyramid(new Vector3(startX, startY - length + arrowHeight, startZ), arrowThick, arrowHeight, nSample, direction, alpha, r, g, b);
                }
            }
            else if (direction.Contains("z"))
            {
                generalGeom.DrawCylinder(new Vector3((startX), startY, startZ), axisThick, length,
                           nSample, direction.Substring(0, 1), alpha, r, g, b, 0, 0, 0, "+");
                generalGeom.DrawPyramid(new Vector3(startX, startY, startZ - length), arrowThick, arrowHeight, nSample, direction, alpha, r, g, b);
            }
            else
            {
                generalGeom.DrawCylinder(new Vector3(startX, startY, startZ), axisThick, length,
                    nSample, direction.Substring(0, 1), alpha, r, g, b, 0, 0, 0, "+");
                if (direction.Contains("+"))
                {
                    generalGeom.DrawPyramid(new Vector3(startX, startY, startZ), arrowThick, arrowHeight, nSample, direction, alpha, r, g, b);
                }
                else
                {
                    generalGeom.DrawPyramid(new Vector3(startX - length, startY, startZ), arrowThick, arrowHeight, nSample, direction, alpha, r, g, b);
                }
            }
        }

        /// <summary>
        /// The moment arc is twice the shaft thickness (0.02 by default) and uses the second colour
        /// with the primary alpha.
        /// </summary>
        internal virtual void DrawMomentum(float startX, float startY, float startZ, float radius, string direction)
        {
            generalGeom.DrawMomentum(new Vector3(startX, startY, startZ), radius, axisThick * 2, nSample, direction, alpha, secondR, secondG, secondB, 0);
        }
    }

    class Quote : Element
    {
        #region Fields
        /// <summary>
        /// Passed unchanged to Geometry.DrawQuote with each dimension line.
        /// </summary>
        internal float distance { get; set; }
        #endregion

        public Quote(float d)
        {
            this.distance = d;
        }

        #region Methods & Draw
        /// <summary>
        /// Hands both end points, direction and angle straight to the geometry helper; this class
        /// keeps only the distance.
        /// </summary>
        internal void DrawQuote(Vector3 startPoint, Vector3 endPoint, string direction, int angle)
        {
            generalGeom.DrawQuote(startPoint, endPoint, distance, direction, angle);
        }
        #endregion
    }
}
