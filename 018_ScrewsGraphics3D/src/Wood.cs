/*
 * Draws one timber member as a textured box whose colour and texture follow its material category.
 * DrawMember builds the four top and four bottom corners and sets the colour and texture through
 * ManageMemberColor. It then has the shared Geometry helper draw the faces and border with
 * transparency enabled.
 */
using CommonGraphics;
using OpenTK;
using System.Collections.Generic;

namespace Screws.Graphics3D
{
    class Wood : Element
    {
        internal float height
        {
            get;
            set;
        }

        internal float width
        {
            get;
            set;
        }

        public double loadAngle
        {
            get;
            set;
        }

        public SCREWS.Project.MaterialCategory material
        {
            get;
            set;
        }

        public Wood()
        {
        }

        /// <summary>
        /// Colour and texture come from the material property, not the material parameter, so the
        /// property must be set first; width sets the size along Y and height the size along X.
        /// </summary>
        internal void DrawMember(float startX, float startY,float startZ, float width, float height,double angle, SCREWS.Project.MaterialCategory material)
        {
            Vector3 p1=new Vector3(),p2=new Vector3();
            List<Vector3> top = new List<Vector3>();
            List<Vector3> bottom = new List<Vector3>();

            ManageMemberColor();
            // Corners go round the rectangle with Z running from startZ to −startZ; for startX 0,
            // startY 0, startZ 2, width 1 and height 5 the top corners are (0,1,2), (0,1,−2),
            // (5,1,−2) and (5,1,2).
            p1.Y = startY + width;
            p2.Y = startY;

            p1.X = p2.X = startX;
            p1.Z = p2.Z = startZ;
            // Vector3 is a struct, so Add stores copies, and p1 and p2 can be reused for the next
            // corner.
            top.Add(p1);
            bottom.Add(p2);

            p1.X = p2.X = startX;
            p1.Z = p2.Z = -startZ;
            top.Add(p1);
            bottom.Add(p2);

            p1.X = p2.X = startX + height;
            p1.Z = p2.Z = -startZ;
            top.Add(p1);
            bottom.Add(p2);

            p1.X = p2.X = startX + height;
            p1.Z = p2.Z = startZ;
            top.Add(p1);
            bottom.Add(p2);

            generalGeom.EnableTransparency();
            generalGeom.DrawParallelepiped(top, bottom, alpha, r, g, b, true, angle, Texture, 0);
            generalGeom.DrawBorder(top,bottom,angle);
            generalGeom.DisableTransparency();
        }

        //---------------------------------------------------------------------
        // Sets the color and texture of the member according to its material
        //---------------------------------------------------------------------
        private void ManageMemberColor()
        {
            if (material == SCREWS.Project.MaterialCategory.SOLID)   // MaderaBlanda
            {
                alpha = 255;
                r = 205;
                g = 133;
                b = 63;

                textureName = "softwood";
            }
            else if (material == SCREWS.Project.MaterialCategory.PLYWOOD)  // MaderaDura
            {
                alpha = 255;
                r = 101;
                g = 67;
                b = 33;
                textureName = "hardwood";
            }
            else if (material == SCREWS.Project.MaterialCategory.GLULAM)  // MadLaminada
            {
                alpha = 255;
                r = 64;
                g = 64;
                b = 64;
                textureName = "glulam";
            }
            else if (material == SCREWS.Project.MaterialCategory.LVL)  // MadChapa
            {
                alpha = 255;
                r = 47;
                g = 47;
                b = 47;
                textureName = "lvl";
            }

            // A category outside these four keeps the previous colour and texture name, and
            // SetTexture still loads a texture.
            SetTexture();
        }
    }
}
