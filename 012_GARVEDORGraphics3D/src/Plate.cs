/*
 * Draws the cover plates that wrap a member as flat boxes through the inherited Geometry. As in
 * Member, each box is given as four corners of its top face plus the same corners at its bottom Y,
 * then passed with the rotation angle to DrawParallelepiped. DrawPlates builds a channel under and
 * beside a box member, with flanges depending on the type. DrawPBPlates builds plates in front of
 * and behind a member, or stacks of cylinders for a round one. The PlatesType value picks which
 * pieces appear, and sizes come from the inherited plateThickness (0.15) and plateDepth (1).
 */
using System.Collections.Generic;
using OpenTK;
using GARVEDOR.Project;

namespace GARVEDOR.Graphics3D
{
    /// <summary>
    /// Class that defines Plates of a 3D model.
    /// </summary>
    class Plate : Element
    {
        #region Properties
        /// <summary>
        /// Height of the cover plate in meter.
        /// </summary>
        internal float height { get; set; }
        /// <summary>
        /// Width of the cover plate  in meter.
        /// </summary>
        internal float width { get; set; }
        #endregion

        /// <summary>
        /// Plate constructor that indicates default drawing color values.
        /// </summary>
        public Plate()
        {
            // The fill is a light, fully opaque grey; height 1.5 sets the length of the tube drawn
            // for round members in DrawPBPlates.
            alpha = 255; r = 224; g = 223; b = 219;
            height = (float)(1.5);
        }

        /// <summary>
        /// Method that draws the cover plates with the given position.
        /// </summary>
        /// <param name="plate">Typeof cover plate -whole or half.</param>
        /// <param name="startX">Start point of x-axis. Middle point of first edge of member.</param>
        /// <param name="startY">Start point of y-axis. Middle point of first edge of member.</param>
        /// <param name="startZ">Start point of z-axis. Middle point of first edge of member.</param>
        ///  <param name="memberW">Width of the box-type member.</param>
        /// <param name="memberH">Height of the box-type member.</param>
        /// <param name="angle">Rotation angle around y-axis.</param>
        internal void DrawPlates(PlatesType plate,float startX, float startY, float startZ, float memberW, float memberH,
            float angle)
        {
            //1- Bottom Part of Bottom Plate
            Vector3 vertex = new Vector3();
            // Worked numbers used below: startX 0, startY 0, startZ 0, memberW 2, memberH 3,
            // plateThickness 0.15 and plateDepth 1.
            Vector3 norm = new Vector3();
            List<Vector3> vertices = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            // Only JOIST_HANGER gets the bottom plate; POST_BASE and any other type start with the
            // side walls.
            if(plate == PlatesType.JOIST_HANGER)
            {
                
                // The bottom plate sits just below startY, from -0.15 to 0. It runs in X from
                // startX - plateThickness to startX + memberW + plateThickness, -0.15 to 2.15, so
                // it reaches under both side walls, and in Z from startZ to startZ + plateDepth, 0
                // to 1.
                norm.Y = startY - plateThickness; 
                vertex.Y = startY;

                vertex.X = norm.X = startX - plateThickness; 
                vertex.Z = norm.Z = startZ ;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX - plateThickness ;
                vertex.Z = norm.Z = startZ  + plateDepth;
                vertices.Add(vertex);norms.Add(norm);

                vertex.X = norm.X = startX + memberW + plateThickness;
                vertex.Z = norm.Z = startZ + plateDepth;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX + memberW + plateThickness;
                vertex.Z = norm.Z = startZ;
                vertices.Add(vertex);norms.Add(norm);

                this.generalGeom.DrawParallelepiped(vertices, norms, this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);
            }
                        
            //2- Vertical Parts of Bottom Plate
            norm.Y = startY;
            // The side walls rise from startY to startY + memberH, 0 to 3. norm.Y and vertex.Y are
            // not changed again, so parts 4 and 5 share this height range.
            vertex.Y = startY + memberH;

            // Clearing is required because the lists may still hold the bottom plate's four
            // corners, and each DrawParallelepiped call expects exactly one face's four.
            norms.Clear(); vertices.Clear();
            // The left wall runs from X -0.15 to 0, just outside the member's left face, over the
            // same Z span as the bottom plate.
            vertex.X = norm.X = startX -plateThickness;
            vertex.Z = norm.Z = startZ;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX - plateThickness ;
            vertex.Z = norm.Z = startZ + plateDepth;
            vertices.Add(vertex);norms.Add(norm);

            vertex.X = norm.X = startX;
            vertex.Z = norm.Z = startZ + plateDepth;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX;
            vertex.Z = norm.Z =startZ;
            vertices.Add(vertex);norms.Add(norm);

            this.generalGeom.DrawParallelepiped(vertices, norms, this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);

            //3- Another Vertical Part of Bottom Plate 
            norms.Clear(); vertices.Clear();
            // The right wall runs from startX + memberW to startX + memberW + plateThickness, 2 to
            // 2.15, mirroring the left wall.
            vertex.X = norm.X = startX + memberW;
            vertex.Z = norm.Z = startZ;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX + memberW;
            vertex.Z = norm.Z = startZ + plateDepth;
            vertices.Add(vertex);norms.Add(norm);

            vertex.X = norm.X = startX + memberW + plateThickness;
            vertex.Z = norm.Z = startZ + plateDepth;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX + memberW + plateThickness;
            vertex.Z = norm.Z = startZ;
            vertices.Add(vertex);norms.Add(norm);

            this.generalGeom.DrawParallelepiped(vertices, norms, this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);

            //If the type is not half plate there remains draw the other parts (2 other plates and 2 other half plates)
            if (plate != PlatesType.POST_BASE)
            {

            
                //4- With similar x,z values cover the left part of top plate
                norms.Clear(); vertices.Clear();
                // These pieces are drawn for every type except POST_BASE, so JOIST_HANGER gets all
                // five pieces and POST_BASE only the two walls. The left flange extends outward
                // from the wall's outer face by plateDepth, X -1.15 to -0.15, but is only
                // plateThickness deep in Z, 0 to 0.15.
                vertex.X = norm.X = startX - plateDepth - plateThickness;
                vertex.Z = norm.Z = startZ ;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX - plateDepth - plateThickness;
                vertex.Z = norm.Z = startZ + plateThickness;
                vertices.Add(vertex);norms.Add(norm);

                vertex.X = norm.X =  startX - plateThickness;
                vertex.Z = norm.Z = startZ + plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX - plateThickness;
                vertex.Z = norm.Z = startZ;
                vertices.Add(vertex);norms.Add(norm);

                this.generalGeom.DrawParallelepiped(vertices, norms, this.alpha, this.r, this.g, this.b,
                    true, angle, this.Texture, 0);
            
                //5- With similar x,z values cover the right part of top plate
                norms.Clear(); vertices.Clear();
                // The right flange runs in X from startX + memberW + plateThickness to startX +
                // memberW + plateThickness + plateDepth, 2.15 to 3.15, with the same Z span and
                // height as the left flange.
                vertex.X = norm.X = startX + memberW + plateThickness;
                vertex.Z = norm.Z = startZ;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX + memberW + plateThickness ;
                vertex.Z = norm.Z = startZ + plateThickness;
                vertices.Add(vertex);norms.Add(norm);

                vertex.X = norm.X =  startX + memberW + plateThickness + plateDepth;
                vertex.Z = norm.Z = startZ + plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX + memberW + plateThickness + plateDepth;
                vertex.Z = norm.Z = startZ;
                vertices.Add(vertex);norms.Add(norm);

                // Within this method, this is the only piece that also passes Texture2 as a second
                // texture.
                this.generalGeom.DrawParallelepiped(vertices, norms, this.alpha, this.r, this.g, this.b,
                   true, angle, this.Texture, this.Texture2);             
            }
        }
        /// <summary>
        /// Method that draws the cover plates with the given position if the member is PBmember.
        /// </summary>
        /// <param name="plate">Typeof cover plate -whole or half.</param>
        /// <param name="startX">Start point of x-axis. Middle point of first edge of member.</param>
        /// <param name="startY">Start point of y-axis. Middle point of first edge of member.</param>
        /// <param name="startZ">Start point of z-axis. Middle point of first edge of member.</param>
        /// <param name="memberW">Width of PBmember.</param>
        /// <param name="memberH">Height of PBmember.</param>
        /// <param name="memberD">Distance between PBmember semi-beams.</param>
        /// <param name="angle">Rotation angle around y-axis.</param>
        internal void DrawPBPlates(PlatesType plate, float startX, float startY, float startZ, float memberW,
            float memberH, float memberD, float angle, bool circular)
        {
            // For round members the plates become many concentric cylinders spaced 0.005 apart,
            // which together look like solid rings. Transparency is off while they draw and is
            // turned back on before returning.
            if (circular == true)
            {
                this.generalGeom.DisableTransparency();
                float ci = memberW / 2;
                // The tube's radii run from memberW / 2 to memberW / 2 + plateThickness: with
                // memberW 2 that is 1.0 to 1.15, about 31 cylinders of length height centered at
                // startY + height. Float accumulation can shift the count by one.
                for (; ci <= memberW / 2 + plateThickness; ci += 0.005f)
                {
                    this.generalGeom.DrawCylinder(new Vector3(0, startY + height, 0), ci, height, 50, "y",
                    this.alpha, this.r, this.g, this.b, this.Texture, 0, 0, "+");
                }
                // ci holds the first radius past the tube, so the flange starts where the tube
                // ended and widens by plateDepth / 2, about 1.15 to 1.65, in roughly 100 thin
                // cylinders at startY + plateThickness. Both stacks sit on the Y axis at X = 0, Z
                // = 0, whatever startX and startZ are.
                for (float ce = ci; ce <= ci + plateDepth / 2; ce += 0.005f)
                {
                    this.generalGeom.DrawCylinder(new Vector3(0, startY + plateThickness, 0), ce, plateThickness, 50, "y",
                    this.alpha, this.r, this.g, this.b, this.Texture, 0, 0, "+");
                }
                this.generalGeom.EnableTransparency();
                return;
            }

            // Worked numbers for the box case: startX 0, startY 0, startZ 0, memberW 2, memberD 1,
            // plateThickness 0.15 and plateDepth 1.
            Vector3 vertex = new Vector3();
            Vector3 norm = new Vector3();
            List<Vector3> vertices = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();

            //1- Front part of left long plate            
            
            norm.Y = startY; vertex.Y = startY + plateDepth;
                        
            norms.Clear(); vertices.Clear();
            // Parts 1 to 4 run from startY to startY + plateDepth, 0 to 1. The front plate spans
            // the member width in X, 0 to 2, and lies just past the far side at Z memberD to
            // memberD + plateThickness, 1 to 1.15.
            vertex.X = norm.X = startX;
            vertex.Z = norm.Z = startZ + memberD;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX ;
            vertex.Z = norm.Z = startZ + memberD + plateThickness;
            vertices.Add(vertex);norms.Add(norm);

            vertex.X = norm.X =  startX + memberW;
            vertex.Z = norm.Z = startZ + memberD + plateThickness;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX + memberW;
            vertex.Z = norm.Z =startZ + memberD;
            vertices.Add(vertex);norms.Add(norm);

            this.generalGeom.DrawParallelepiped(vertices, norms,this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);

            //2- rear part of left long plate
            
            norms.Clear(); vertices.Clear();
            // The rear plate mirrors the front one on the near side, at Z -0.15 to 0, leaving a
            // gap of memberD between them.
            vertex.X = norm.X = startX;
            vertex.Z = norm.Z = startZ;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX ;
            vertex.Z = norm.Z = startZ - plateThickness;
            vertices.Add(vertex);norms.Add(norm);

            vertex.X = norm.X =  startX + memberW;
            vertex.Z = norm.Z = startZ - plateThickness ;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX + memberW;
            vertex.Z = norm.Z =startZ;
            vertices.Add(vertex);norms.Add(norm);

            this.generalGeom.DrawParallelepiped(vertices, norms,this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);

            // Only POST_BASE adds the two end plates, which close the front and rear plates into
            // a rectangular ring; other types leave the ends open. Here POST_BASE draws more
            // pieces, while in DrawPlates it draws fewer.
            if (plate == PlatesType.POST_BASE)
            {
                //3- With similar x,z values cover the right part of left long plate
                norms.Clear(); vertices.Clear();
                // The right end plate spans X 2 to 2.15 and Z -0.15 to 1.15, so it covers the ends
                // of both long plates.
                vertex.X = norm.X = startX + memberW;
                vertex.Z = norm.Z = startZ - plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX + memberW ;
                vertex.Z = norm.Z = startZ + memberD + plateThickness;
                vertices.Add(vertex);norms.Add(norm);

                vertex.X = norm.X =  startX + memberW + plateThickness;
                vertex.Z = norm.Z = startZ + memberD + plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX + memberW + plateThickness;
                vertex.Z = norm.Z = startZ - plateThickness;
                vertices.Add(vertex);norms.Add(norm);

                this.generalGeom.DrawParallelepiped(vertices, norms, this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);

                //4- With similar x,z values cover the left part of left long plate
                norms.Clear(); vertices.Clear();
                // The left end plate spans X -0.15 to 0 over the same Z span.
                vertex.X = norm.X = startX-plateThickness;
                vertex.Z = norm.Z = startZ - plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX - plateThickness;
                vertex.Z = norm.Z = startZ + memberD + plateThickness ;
                vertices.Add(vertex);norms.Add(norm);

                vertex.X = norm.X = startX;
                vertex.Z = norm.Z = startZ  + memberD + plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX ;
                vertex.Z = norm.Z = startZ - plateThickness;
                vertices.Add(vertex);norms.Add(norm);

                this.generalGeom.DrawParallelepiped(vertices, norms, this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);
            }

            //5- Front part of right long plate
            norm.Y = startY; vertex.Y = startY + plateThickness/2;
                        
            // Parts 5 to 8 are thinner, from startY to startY + plateThickness / 2, 0 to 0.075,
            // and lie flat outside the ring at its base.
            norms.Clear(); vertices.Clear();
            // The front flange spans Z 1.15 to 1.65, reaching plateDepth / 2 beyond the front
            // plate over the member width.
            vertex.X = norm.X = startX;
            vertex.Z = norm.Z = startZ + memberD + plateThickness;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX ;
            vertex.Z = norm.Z = startZ + memberD + plateThickness + plateDepth/2;
            vertices.Add(vertex);norms.Add(norm);

            vertex.X = norm.X =  startX + memberW;
            vertex.Z = norm.Z = startZ + memberD + plateThickness + plateDepth/2 ;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX + memberW;
            vertex.Z = norm.Z = startZ + memberD + plateThickness;
            vertices.Add(vertex);norms.Add(norm);

            this.generalGeom.DrawParallelepiped(vertices, norms,this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);

            //6- rear part of right long plate
            
            norms.Clear(); vertices.Clear();
            // The rear flange spans Z -0.15 to -0.65, mirroring the front one.
            vertex.X = norm.X = startX;
            vertex.Z = norm.Z = startZ - plateThickness;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX ;
            vertex.Z = norm.Z = startZ - plateThickness - plateDepth/2;
            vertices.Add(vertex);norms.Add(norm);

            vertex.X = norm.X =  startX + memberW;
            vertex.Z = norm.Z = startZ - plateThickness - plateDepth / 2 ;
            vertices.Add(vertex); norms.Add(norm);

            vertex.X = norm.X = startX + memberW;
            vertex.Z = norm.Z =startZ - plateThickness;
            vertices.Add(vertex);norms.Add(norm);

            this.generalGeom.DrawParallelepiped(vertices, norms,this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);

            // The side flanges, like the end plates, appear only for POST_BASE.
            if (plate == PlatesType.POST_BASE)
            {
                //7- With similar x,z values cover the right part of right long plate
                norms.Clear(); vertices.Clear();
                // The right flange spans X 2.15 to 2.65 and Z -0.15 to 1.15, the full length of
                // the right end plate.
                vertex.X = norm.X = startX + memberW + plateThickness;
                vertex.Z = norm.Z = startZ - plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX + memberW + plateThickness ;
                vertex.Z = norm.Z = startZ + memberD + plateThickness;
                vertices.Add(vertex);norms.Add(norm);

                vertex.X = norm.X =  startX + memberW + plateThickness + plateDepth/2;
                vertex.Z = norm.Z = startZ + memberD + plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX + memberW + plateThickness + plateDepth / 2;
                vertex.Z = norm.Z = startZ - plateThickness;
                vertices.Add(vertex);norms.Add(norm);

                this.generalGeom.DrawParallelepiped(vertices, norms, this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);

                //8- With similar x,z values cover the left part of right long plate
                norms.Clear(); vertices.Clear();
                // The left flange spans X -0.65 to -0.15 over the same Z span.
                vertex.X = norm.X = startX-plateThickness - plateDepth/2;
                vertex.Z = norm.Z = startZ - plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX - plateThickness - plateDepth/2;
                vertex.Z = norm.Z = startZ + memberD + plateThickness ;
                vertices.Add(vertex);norms.Add(norm);

                vertex.X = norm.X = startX - plateThickness;
                vertex.Z = norm.Z = startZ  + memberD + plateThickness;
                vertices.Add(vertex); norms.Add(norm);

                vertex.X = norm.X = startX - plateThickness;
                vertex.Z = norm.Z = startZ - plateThickness;
                vertices.Add(vertex);norms.Add(norm);

                this.generalGeom.DrawParallelepiped(vertices, norms, this.alpha, this.r, this.g, this.b, true, angle, this.Texture, 0);
            }

        }


    }
}
