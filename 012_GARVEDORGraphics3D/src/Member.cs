/*
 * Draws one member as a textured box or as an upright cylinder through the inherited Geometry.
 * Both box paths build the four corners of the top face, centered on (startX, startZ) with width
 * along X and depth along Z, plus a second list of the same corners at the bottom face. They pass
 * both lists and the rotation angle to DrawParallelepiped. DrawMember2 also draws the box with
 * transparency on and then outlines its edges.
 */
using System.Collections.Generic;
using OpenTK;

namespace GARVEDOR.Graphics3D
{
    /// <summary>
    /// Class that defines members of a 3D model.
    /// </summary>
    class Member : Element
    {
        #region Properties
        /// <summary>
        /// Height property (gives the dimension of the member -d- * 2)
        /// </summary>
        internal float height {get;set;}
        /// <summary>
        /// Width property (gives the dimension of the member -h- * 2)
        /// </summary>
        internal float width {get;set;}
        /// <summary>
        /// Depth property (gives the plate length of the member -b-)
        /// </summary>
        internal float depth { get; set; }
        #endregion

        /// <summary>
        /// Constructor of Member.
        /// </summary>
        public Member()
        { }

        /// <summary>
        /// Method for drawing member when the value isPBmember is false.
        /// </summary>
        /// <param name="startX">Start point of x-axis. Middle point of first edge of member.</param>
        /// <param name="startY">Start point of y-axis. Middle point of first edge of member.</param>
        /// <param name="startZ">Start point of z-axis. Middle point of first edge of member.</param>
        /// <param name="angle">Rotation angle around y-axis.</param>
        internal void DrawMember1(float startX, float startY, float startZ, double angle )
        {
            
            // The box spans startY - height / 2 to startY + height / 2. vertices carry the top Y
            // and norms the bottom Y, with equal X and Z at each index.
            Vector3 vertex = new Vector3();
            Vector3 norm = new Vector3();
            List<Vector3> vertices = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();

            norm.Y = startY - height / 2;
            vertex.Y = startY + height / 2;
            vertex.X = norm.X = startX - width / 2;
            vertex.Z = norm.Z = startZ + depth / 2;
            // Corners go (-X,+Z), (-X,-Z), (+X,-Z), (+X,+Z). For startX 0, startZ 0, width 2 and
            // depth 4 that is (-1,2), (-1,-2), (1,-2), (1,2), in the same order in both lists.
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX - width / 2 ;
            vertex.Z = norm.Z = startZ - depth / 2 ;
            vertices.Add(vertex);norms.Add(norm);

            vertex.X = norm.X = startX + width / 2;
            vertex.Z = norm.Z = startZ - depth / 2;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX + width / 2;
            vertex.Z = norm.Z = startZ + depth / 2 ;
            vertices.Add(vertex);norms.Add(norm);

            this.generalGeom.DrawParallelepiped(vertices, norms,this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);   

        }
        /// <summary>
        /// Method for drawing member when the value isPBmember is true
        /// </summary>
        /// <param name="startX">Start point of x-axis. Middle point of first edge of member.</param>
        /// <param name="startY">Start point of y-axis. Middle point of first edge of member.</param>
        /// <param name="startZ">Start point of z-axis. Middle point of first edge of member.</param>
        /// <param name="angle">Rotation angle around y-axis.</param>
        internal void DrawMember2(float startX, float startY, float startZ, double angle, bool circular=false)
        {
           
            // Round members ignore startX, startZ, depth and angle: the cylinder stands on the Y
            // axis at X = 0, Z = 0 with radius width / 2 and length height, and the method returns
            // before any border is drawn.
            if (circular == true)
            {
                // Transparency is on only around the fill and off again afterward, so later
                // drawing starts with it off.
                this.generalGeom.EnableTransparency();
                this.generalGeom.DrawCylinder(new Vector3(0, startY + height / 2, 0), width / 2, height, 50, "y",
                    this.alpha, this.r, this.g, this.b, this.Texture,0,0,"+");
                this.generalGeom.DisableTransparency();
                return;
            }
            Vector3 vertex = new Vector3();
            Vector3 norm = new Vector3();
            List<Vector3> vertices = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            
            //1st face
            norm.Y = startY - height / 2;
            vertex.Y = startY + height / 2;
            vertex.X = norm.X = startX - width / 2;
            vertex.Z = norm.Z = startZ + depth / 2;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX - width / 2 ;
            vertex.Z = norm.Z = startZ - depth / 2 ;
            vertices.Add(vertex);norms.Add(norm);

            vertex.X = norm.X = startX + width / 2;
            vertex.Z = norm.Z = startZ - depth / 2;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX + width / 2;
            vertex.Z = norm.Z = startZ + depth / 2 ;
            vertices.Add(vertex);norms.Add(norm);

            this.generalGeom.EnableTransparency();
            this.generalGeom.DrawParallelepiped(vertices, norms,this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);   
            this.generalGeom.DisableTransparency();
            // The outline is drawn after transparency is switched off, over the same corners and
            // angle as the fill.
            this.generalGeom.DrawBorder(vertices, norms, angle);
        }

    }
}
