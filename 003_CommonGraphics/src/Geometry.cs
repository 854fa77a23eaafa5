/*
 * Draws simple 3D shapes and dimension marks with OpenTK's immediate-mode OpenGL calls: boxes
 * given by eight corners with matching black outlines, cylinder walls, cones, flat caps, spheres,
 * curved arrows and measurement lines. Most drawing methods push the modelview matrix, turn the
 * shape about the X axis around a pivot by a translate–rotate–translate sandwich, emit vertices
 * between Begin and End, then pop the matrix. Most of them then unbind the 2D texture and reset
 * the color to white, so the next shape starts from a known state. DrawCylinder and DrawPyramid
 * return untransformed rim points that DrawCaps and DrawPyramidBorder take to close or outline the
 * same shape; these line up only when the pivot and angle match. EnableTransparency and
 * DisableTransparency bracket translucent draws.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Helper;
using System.Drawing;

namespace CommonGraphics
{
    /// <summary>
    /// Geometry contains members to draw basic 3D shapes with OpenGL
    /// </summary>
    public class Geometry
    {
        /// <summary>
        /// Scale for the overshoot in DrawQuote: extension lines run 0.013 × Zfit past the
        /// dimension line, so the default 20 gives 0.26 units. Only DrawQuote reads it here.
        /// </summary>
        public float Zfit = 20;

        public Geometry()
        {
        }

        #region Transparency


        /// <summary>
        /// Turns blending on and stops depth writes, so faces drawn afterwards are not rejected by
        /// depth values from these translucent faces. The source factor is one minus destination
        /// color and the destination factor is one minus source alpha. Pair each call with
        /// DisableTransparency, which restores depth writes.
        /// </summary>
        public void EnableTransparency()
        {
            GL.Enable(EnableCap.Blend);
            GL.DepthMask(false);
            GL.BlendFunc(BlendingFactorSrc.OneMinusDstColor, BlendingFactorDest.OneMinusSrcAlpha);
        }

        /// <summary>
        /// Undoes EnableTransparency: depth writes come back on and blending is switched off. The
        /// blend function is left as set, which has no effect while blending is disabled.
        /// </summary>
        public void DisableTransparency()
        {
            GL.DepthMask(true);
            GL.Disable(EnableCap.Blend);
        }
        #endregion

        #region Object Drawing

        /// <summary>
        /// Draws a six-faced solid from two four-point lists. Index k of top_points is joined to
        /// index k of btm_points by the side faces, so both lists need at least four entries in
        /// matching order, and only indices 0 to 3 are read. A nonzero Texture is bound and the
        /// color is left unchanged; otherwise the color comes from alpha, r, g, b. The solid is
        /// turned -angle degrees about the X axis through the world origin, not through the shape
        /// itself.
        /// </summary>
        public void DrawParallelepiped(List<Vector3> top_points, List<Vector3> btm_points, int alpha, int r,
            int g, int b, bool borders, double angle, uint Texture = 0, uint Texture2 = 0)

        {
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                GL.Color3(System.Drawing.Color.FromArgb(alpha, r, g, b));
            }
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            // GL.Rotate normalizes its axis, so (5, 0, 0) is the X axis. No translation surrounds
            // it, so the pivot is the origin, the same as in DrawBorder.
            GL.Rotate(-angle, 5, 0, 0);
            // Six quads of four vertices follow: bottom, top, then four sides. The first two
            // texture coordinate parts run over the unit square's corners, so the bound texture
            // covers every face once.
            GL.Begin(BeginMode.Quads);

            GL.TexCoord3(0, 1, 1);
            GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
            GL.TexCoord3(0, 0, 1);
            GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
            GL.TexCoord3(1, 0, 1);
            GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
            GL.TexCoord3(1, 1, 1);
            GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);

            GL.TexCoord3(0, 0, 1);
            GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
            GL.TexCoord3(0, 1, 1);
            GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
            GL.TexCoord3(1, 1, 1);
            GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
            GL.TexCoord3(1, 0, 1);
            GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);

            // Each side face pairs the bottom and top corners of the same index. This one spans
            // corners 2 and 1, and the next three walk on through 1–0, 3–2 and 0–3.
            GL.TexCoord3(1, 0, 1);
            GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
            GL.TexCoord3(1, 1, 1);
            GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
            GL.TexCoord3(0, 1, 1);
            GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
            GL.TexCoord3(0, 0, 1);
            GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);

            GL.TexCoord3(1, 0, 1);
            GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
            GL.TexCoord3(1, 1, 1);
            GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
            GL.TexCoord3(0, 1, 1);
            GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
            GL.TexCoord3(0, 0, 1);
            GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);

            GL.TexCoord3(0, 0, 1);
            GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
            GL.TexCoord3(0, 1, 1);
            GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
            GL.TexCoord3(1, 1, 1);
            GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
            GL.TexCoord3(1, 0, 1);
            GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);

            GL.TexCoord3(0, 0, 1);
            GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
            GL.TexCoord3(0, 1, 1);
            GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
            GL.TexCoord3(1, 1, 1);
            GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
            GL.TexCoord3(1, 0, 1);
            GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
            GL.End();
            GL.PopMatrix();
            // Unbinding the texture and resetting the color to white keeps this shape's texture or
            // tint off whatever is drawn next.
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(System.Drawing.Color.White);
        }

        /// <summary>
        /// Draws only the curved wall of a cylinder as numSample quads around the axis named by
        /// direction ("x", "y" or "z"). The wall has radius rad and runs from h below center up to
        /// center along that axis. segmentAngle = 2π / numSample, so numSample 4 gives a square
        /// tube and larger values approach a round one. An unknown direction string emits no
        /// vertices.
        /// </summary>
        public List<Vector3> DrawCylinder(Vector3 center, float rad, float h,
              int numSample, string direction,
              int alpha, int r, int g, int b, UInt32 Texture = 0, uint Texture2 = 0, int angle = 0, string orientation = "+")
        {
            Vector3 temp_points;
            List<Vector3> all_points = new List<Vector3>();
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                GL.Color3(Color.FromArgb(alpha, r, g, b));
            }
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            // Translate, rotate, translate back makes the rotation pivot on a chosen point. With
            // orientation "+" the pivot is center moved by -h along Z; any other string pivots on
            // center itself. The turn is -angle degrees about X.
            if (orientation.Equals("+"))
            {
                GL.Translate(center.X, center.Y, center.Z - h);
                GL.Rotate(-angle, 5f, 0f, 0f);
                GL.Translate(-center.X, -center.Y, -center.Z + h);
            }
            else
            {
                GL.Translate(center.X, center.Y, center.Z);
                GL.Rotate(-angle, 5f, 0f, 0f);
                GL.Translate(-center.X, -center.Y, -center.Z);
            }

            float angleDelta = 0;
            float q, z, x, nextX, nextY, nextZ, y;
            nextX = nextY = nextZ = 0;
            // With numSample 0 this becomes infinity in float arithmetic rather than throwing, and
            // every loop below then runs zero times.
            float segmentAngle = (float)(2 * Math.PI / numSample);

            GL.Begin(BeginMode.Quads);

            if (direction == "y")
            {
                // Each quad goes far end at the current angle, near end at the current angle, then
                // near and far ends at the next angle. Texture s therefore runs 0 to 1 across
                // every segment, and t runs from 0 at the far end to 1 at center.
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    z = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, center.Y - h, z);
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, center.Y, z);

                    // Advancing here makes this quad's second edge the same as the next quad's
                    // first edge, so neighbors share edges with no gap. After numSample steps
                    // angleDelta reaches 2π, closing the ring.
                    angleDelta += segmentAngle;

                    q = center.X + (float)Math.Cos(angleDelta) * rad;
                    z = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(1, 1);
                    GL.Vertex3(q, center.Y, z);
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(q, center.Y - h, z);

                }
            }
            else if (direction == "x")
            {

                for (int i = 0; i < numSample; i++)
                {
                    y = center.Y + (float)Math.Cos(angleDelta) * rad;
                    z = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 0);
                    GL.Vertex3(center.X - h, y, z);
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(center.X, y, z);

                    angleDelta += segmentAngle;
                    // Both far-end rim vertices of the segment are stored. The list therefore
                    // holds 2 × numSample points in angle order, each pair being one segment's
                    // start and end, ready for DrawCaps.
                    temp_points.X = center.X - h;temp_points.Y = y; temp_points.Z = z;
                    all_points.Add(temp_points);

                    nextY = center.Y + (float)Math.Cos(angleDelta) * rad;
                    nextZ = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(1, 1);
                    GL.Vertex3(center.X, nextY, nextZ);
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(center.X - h, nextY, nextZ);
                    temp_points.X = center.X - h; temp_points.Y = nextY; temp_points.Z = nextZ;
                    all_points.Add(temp_points);
                }
            }
            else if (direction == "z")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, y, center.Z - h);
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, y, center.Z);

                    angleDelta += segmentAngle;

                    nextX = center.X + (float)Math.Cos(angleDelta) * rad;
                    nextY = center.Y + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(1, 1);
                    GL.Vertex3(nextX, nextY, center.Z);
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(nextX, nextY, center.Z - h);
                }
            }

            GL.End();
            // Pops the matrix pushed above so the rotation does not carry into later draws.
            GL.PopMatrix();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(System.Drawing.Color.White);
            return all_points;
        }
        
        /// <summary>
        /// Draws a cone as numSample triangles, each joining two neighboring rim points to an apex.
        /// The rim is a circle of radius rad around center, and the apex lies h away along the axis
        /// and sign named by direction ("x+", "x-", "y+", "y-", "z+", "z-"). It returns the rim
        /// points, two per triangle in angle order, 2 × numSample in all. For example, numSample 3
        /// gives a three-sided pyramid with rim points 120° apart.
        /// </summary>
        public List<Vector3> DrawPyramid(Vector3 center, float rad, float h,
                 int numSample, string direction,
                    int alpha, int r, int g, int b, int angle = 0, float screwHeight = 0, string orientation = "+")
        {
            List<Vector3> max_rad_points = new List<Vector3>();
            Vector3 temp_points;
            float angleDelta = 0;
            // 2π / numSample per triangle. As in DrawCylinder, zero yields infinity and no
            // triangles.
            float segmentAngle = (float)(2 * Math.PI / numSample);
            GL.MatrixMode(MatrixMode.Modelview);
            // This is the first of two matrix pushes; both are popped at the end, which keeps the
            // modelview stack balanced. Removing one without the other leaves the stack off by one
            // level.
            GL.PushMatrix();

            GL.Color3(Color.FromArgb(alpha, r, g, b));
            // Starting temp_points at center keeps the axis coordinate of every returned point
            // equal to center's, because each branch overwrites only the other two coordinates.
            temp_points.X = center.X;
            temp_points.Z = center.Z;
            temp_points.Y = center.Y;

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            // The pivot is center moved along Z by screwHeight: down for orientation "+", up for
            // any other string. The cone turns -angle degrees about X around it.
            if (orientation.Equals("+"))
            {
                GL.Translate(center.X, center.Y, center.Z-screwHeight);
                GL.Rotate(-angle, 5f, 0f, 0f);
                GL.Translate(-center.X, -center.Y, -center.Z + screwHeight);
            }
            else
            {
                GL.Translate(center.X, center.Y, center.Z + screwHeight);
                GL.Rotate(-angle, 5f, 0f, 0f);
                GL.Translate(-center.X, -center.Y, -center.Z - screwHeight);
            }

            GL.Begin(BeginMode.Triangles);
            // The six checks are separate ifs, but the strings differ, so at most one branch runs.
            // An unmatched direction draws nothing and returns an empty list.
            if (direction == "y+")
            {
                for (int j = 0; j < numSample; j++)
                {
                    // Each triangle is emitted as rim at the current angle, then apex, then rim at
                    // the next angle.
                    temp_points.X = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Z = center.Z + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(temp_points.X, center.Y, temp_points.Z);
                    GL.Vertex3(center.X, center.Y + h, center.Z);

                    angleDelta += segmentAngle;

                    temp_points.X = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Z = center.Z + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(temp_points.X, center.Y, temp_points.Z);

                }
            }
            if (direction == "y-")
            {
                for (int j = 0; j < numSample; j++)
                {
                    temp_points.X = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Z = center.Z + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(temp_points.X, center.Y, temp_points.Z);
                    GL.Vertex3(center.X, center.Y - h, center.Z);

                    angleDelta += segmentAngle;

                    temp_points.X = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Z = center.Z + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(temp_points.X, center.Y, temp_points.Z);

                }
            }
            if (direction == "x+")
            {
                for (int j = 0; j < numSample; j++)
                {

                    temp_points.Y = center.Y + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Z = center.Z + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(center.X, temp_points.Y, temp_points.Z);
                    GL.Vertex3(center.X + h, center.Y, center.Z);
                    angleDelta += segmentAngle;

                    temp_points.Y = center.Y + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Z = center.Z + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(center.X, temp_points.Y, temp_points.Z);

                }
            }
            if (direction == "x-")
            {
                for (int j = 0; j < numSample; j++)
                {
                    temp_points.Y = center.Y + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Z = center.Z + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(center.X, temp_points.Y, temp_points.Z);
                    GL.Vertex3(center.X - h, center.Y, center.Z);

                    angleDelta += segmentAngle;

                    temp_points.Y = center.Y + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Z = center.Z + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(center.X, temp_points.Y, temp_points.Z);

                }
            }
            if (direction == "z+")
            {
                for (int j = 0; j < numSample; j++)
                {
                    temp_points.X = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(temp_points.X, temp_points.Y, center.Z);
                    GL.Vertex3(center.X, center.Y, center.Z + h);

                    angleDelta += segmentAngle;

                    temp_points.X = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(temp_points.X, temp_points.Y, center.Z);

                }
            }
            if (direction == "z-")
            {
                for (int j = 0; j < numSample; j++)
                {
                    temp_points.X = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(temp_points.X, temp_points.Y, center.Z);

                    GL.Vertex3(center.X, center.Y, center.Z - h);

                    angleDelta += segmentAngle;

                    temp_points.X = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp_points.Y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    max_rad_points.Add(temp_points);
                    GL.Vertex3(temp_points.X, temp_points.Y, center.Z);

                }
            }

            GL.End();
            GL.PopMatrix();
            // Second pop, matching the second push above.
            GL.PopMatrix();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(System.Drawing.Color.White);
            return (max_rad_points);
        }

        /// <summary>
        /// Fills a flat fan with one triangle through points[i], center and points[i + 1] for each
        /// consecutive pair. Five points give four triangles, and fewer than two points draw
        /// nothing. The fan turns -angle degrees about X with center as pivot. With the paired rim
        /// lists from DrawCylinder or DrawPyramid, every second triangle joins a point to an equal
        /// one and covers no area, while the others fill each segment's wedge.
        /// </summary>
        public void DrawCaps(List<Vector3> points, Vector3 center,
            int alpha, int r, int g, int b, int angle = 0)
        {
            GL.Color3(Color.FromArgb(alpha, r, g, b));
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.Translate(center.X, center.Y, center.Z);
            GL.Rotate(-angle, 5, 0, 0);
            GL.Translate(-center.X, -center.Y, -center.Z);
            GL.Begin(BeginMode.Triangles);

            for (int i = 0; i < points.Count; i++)
            {
                // The last index has no successor, so this check keeps points[i + 1] inside the
                // list.
                if (points.Count > i + 1)
                {
                    GL.Vertex3(points[i]);
                    GL.Vertex3(center);
                    GL.Vertex3(points[i + 1]);
                }
            }


            GL.End();
            GL.PopMatrix();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(System.Drawing.Color.White);

        }

        /// <summary>
        /// Outlines the given points in list order as one closed black line loop, after turning
        /// -angle degrees about X around center. Fed DrawPyramid's rim list with the same center
        /// and angle, it traces the cone's base edge.
        /// </summary>
        public void DrawPyramidBorder(List<Vector3> points, double angle, string direction, float height, Vector3 center)
        {
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();

            GL.Color3(System.Drawing.Color.Black);
            GL.Translate(center.X, center.Y, center.Z);
            GL.Rotate(-angle, 5, 0, 0);
            GL.Translate(-center.X, -center.Y, -center.Z);

            // LineLoop joins the last point back to the first, closing the ring.
            GL.Begin(BeginMode.LineLoop);
            foreach (Vector3 v in points)
            {
                switch (direction)
                {
                    case "x+":
                        new Vector3(center.X + height, center.Y, v.Z);
                        break;
                    case "x-":
                        new Vector3(center.X - height, center.Y, v.Z);
                        break;
                    case "z+":
                        new Vector3(center.X, center.Y, v.Z + height);
                        break;
                    case "z-":
                        new Vector3(center.X, center.Y, v.Z - height);
                        break;
                    case "y+":
                        new Vector3(center.X, center.Y + height, v.Z);
                        break;
                    case "y-":
                        new Vector3(center.X, center.Y - height, v.Z);
                        break;

                }
                GL.Vertex3(v.X, v.Y, v.Z);
            }
            GL.End();
            GL.PopMatrix();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(System.Drawing.Color.White);

        }
        /// <summary>
        /// Outlines in black the six faces DrawParallelepiped fills, with the same corner pairing
        /// and the same rotation about X through the origin. Called with equal lists and angle, the
        /// edges lie on the solid. Each face is its own line loop, so every edge is drawn once for
        /// each of the two faces that share it.
        /// </summary>
        public void DrawBorder(List<Vector3> top_points, List<Vector3> btm_points, double angle)
        {
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();

            GL.Color3(System.Drawing.Color.Black);
            GL.Rotate(-angle, 5, 0, 0);

            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
            GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
            GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
            GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
            GL.End();
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
            GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
            GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
            GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
            GL.End();
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
            GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
            GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
            GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
            GL.End();
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
            GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
            GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
            GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
            GL.End();
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
            GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
            GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
            GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
            GL.End();
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
            GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
            GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
            GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
            GL.End();

            GL.PopMatrix();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(System.Drawing.Color.White);
        }


        /// <summary>
        /// Draws a sphere around the given center with given radius, mirrored when the angle is 180,
        /// and with color as needed
        /// </summary>
        /// <param name="R"> radius </param>
        /// <param name="center">Center of sphere</param>
        /// <param name="angle">Angle of rotation (0 or 180)</param>
        /// <param name="alpha">alpha color</param>
        /// <param name="r">red color</param>
        /// <param name="g">green color</param>
        /// <param name="b">blue color</param>
        public void DrawSphere(float R, Vector3 center, float angle, int alpha,
                             int r, int g, int b)
        {
            Color color = Color.FromArgb(alpha, r, g, b);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.Color3(color);
            // Precision sets the longitude steps (50, plus one more to close the seam) and,
            // halved, the latitude bands (25).
            float precision = 50f;

            // A negative radius is treated as its magnitude. Zero throws instead of drawing a
            // point-sized sphere.
            if (R < 0f)
            {
                R = -R;
            }

            if (R == 0f)
            {
                throw new DivideByZeroException("DrawSphere: Radius cannot be 0f.");
            }

            if (precision == 0f)
            {
                throw new DivideByZeroException("DrawSphere: Precision of 8 or greater is required.");
            }

            float one_over_precision = 1f / precision;
            // 2π / 50 ≈ 0.1257 radians per step, used for both latitude and longitude.
            float radian_factor = (float)(2.0 * Math.PI * one_over_precision);
            float latitude_radians, latitude_radians_next, longitude_radians;
            Vector3 vertex = new Vector3(0f, 0f, 0f); //temp storage for computing vertex
            Vector3 tmp_vertex;


            // Only 0 and 180 draw anything. Any other angle pushes and pops the matrix and draws
            // nothing.
            if (angle == 0)
            {
                // j runs from 0 to 24. Latitude starts at -π/2 and the last band's upper edge
                // reaches -π/2 + 25 × 2π/50 = π/2, so the bands cover the sphere from pole to
                // pole.
                for (uint j = 0; ((float)j) < precision / 2; j++)
                {
                    latitude_radians = j * radian_factor - (float)(Math.PI / 2.0f);
                    latitude_radians_next = (j + 1) * radian_factor - (float)(Math.PI / 2.0f);

                    GL.Begin(BeginMode.TriangleStrip);
                    // i runs from 0 to 50 inclusive, so the last column lands at 2π on top of the
                    // first and closes each strip.
                    for (uint i = 0; ((float)i) <= precision; i++)
                    {
                        longitude_radians = i * radian_factor;

                        // This is the unit-sphere point on the band's upper edge. It serves
                        // directly as the normal, and scaled by R and shifted by center it becomes
                        // the vertex.
                        vertex.X = (float)(Math.Cos(latitude_radians_next) * Math.Cos(longitude_radians));
                        vertex.Y = (float)Math.Sin(latitude_radians_next);
                        vertex.Z = (float)(Math.Cos(latitude_radians_next) * Math.Sin(longitude_radians));

                        tmp_vertex.X = center.X + R * vertex.X;
                        tmp_vertex.Y = center.Y + R * vertex.Y;
                        tmp_vertex.Z = center.Z + R * vertex.Z;


                        GL.Normal3(vertex);
                        // s = i / 50 spans 0 to 1 around the sphere, and t = 2j / 50 reaches 1 at
                        // the top band, so one texture wraps the whole sphere.
                        GL.TexCoord2(i * one_over_precision, (j + 1) * 2.0f * one_over_precision);
                        GL.Vertex3(tmp_vertex);

                        vertex.X = (float)(Math.Cos(latitude_radians) * Math.Cos(longitude_radians));
                        vertex.Y = (float)Math.Sin(latitude_radians);
                        vertex.Z = (float)(Math.Cos(latitude_radians) * Math.Sin(longitude_radians));

                        tmp_vertex.X = center.X + R * vertex.X;
                        tmp_vertex.Y = center.Y + R * vertex.Y;
                        tmp_vertex.Z = center.Z + R * vertex.Z;

                        GL.Normal3(vertex);
                        GL.TexCoord2(i * one_over_precision, j * 2.0f * one_over_precision);
                        GL.Vertex3(tmp_vertex);
                    }
                    GL.End();
                }
            }
            else if (angle == 180)
            {
                // Same bands as above, but center's X and Z are negated. This puts the sphere
                // where a 180° turn about the Y axis would carry it, (x, y, z) to (-x, y, -z).
                for (uint j = 0; ((float)j) < precision / 2; j++)
                {
                    latitude_radians = j * radian_factor - (float)(Math.PI / 2.0f);
                    latitude_radians_next = (j + 1) * radian_factor - (float)(Math.PI / 2.0f);

                    GL.Begin(BeginMode.TriangleStrip);
                    for (uint i = 0; ((float)i) <= precision; i++)
                    {
                        longitude_radians = i * radian_factor;

                        vertex.X = (float)(Math.Cos(latitude_radians_next) * Math.Cos(longitude_radians));
                        vertex.Y = (float)Math.Sin(latitude_radians_next);
                        vertex.Z = (float)(Math.Cos(latitude_radians_next) * Math.Sin(longitude_radians));

                        tmp_vertex.X = -center.X + R * vertex.X;
                        tmp_vertex.Y = center.Y + R * vertex.Y;
                        tmp_vertex.Z = -center.Z + R * vertex.Z;


                        GL.Normal3(vertex);
                        GL.TexCoord2(i * one_over_precision, (j + 1) * 2.0f * one_over_precision);
                        GL.Vertex3(tmp_vertex);

                        vertex.X = (float)(Math.Cos(latitude_radians) * Math.Cos(longitude_radians));
                        vertex.Y = (float)Math.Sin(latitude_radians);
                        vertex.Z = (float)(Math.Cos(latitude_radians) * Math.Sin(longitude_radians));

                        tmp_vertex.X = -center.X + R * vertex.X;
                        tmp_vertex.Y = center.Y + R * vertex.Y;
                        tmp_vertex.Z = -center.Z + R * vertex.Z;

                        GL.Normal3(vertex);
                        GL.TexCoord2(i * one_over_precision, j * 2.0f * one_over_precision);
                        GL.Vertex3(tmp_vertex);
                    }
                    GL.End();
                }

            }

            // Pops the matrix pushed above. The color set from alpha, r, g, b stays current after
            // return.
            GL.PopMatrix();
            GL.BindTexture(TextureTarget.Texture2D, 0);
        }
        #endregion

        #region Utility

        float DegreeToRadian(float angle)
        {
            // Degrees to radians: 90 gives π/2 ≈ 1.5708.
            return (float)Math.PI * angle / 180.0f;
        }

        float RadianToDegree(float angle)
        {
            // Radians to degrees: π gives 180.
            return angle * (180.0f / (float)Math.PI);
        }
        #endregion


        /// <summary>
        /// Draws a dimension mark between start_point and end_point: two extension lines leave the
        /// points, black dots mark the dimension line's ends, and a gray line joins the dots. "xz"
        /// offsets by distance along (sin angle, 0, cos angle) with angle in degrees, so 0 pushes
        /// along +Z and 90 along +X. "y+" and "y-" offset by distance × sin 45° straight up or down
        /// and ignore angle. Other strings draw nothing. No matrix is pushed, so the current
        /// transform applies.
        /// </summary>
        public void DrawQuote(Vector3 start_point, Vector3 end_point, float distance,
            string direction, int angle)
        {
            Color outer = Color.FromArgb(255, 120, 120, 120);
            Color inner = Color.FromArgb(255, 80, 100, 160);
            Color black = Color.Black;
            // Extension lines overshoot the dots by off; with Zfit 20 that is 0.26 units.
            float off = 0.013f * Zfit;

            GL.Color3(Color.White);
            GL.LineWidth(1.0f);
            GL.PointSize(3.0f);
            // For "xz" with distance 10 and angle 90, the dots sit at each point + (10, 0, 0), and
            // the extension lines end at + (10.26, 0, 0).
            if (direction == "xz")
            {
                GL.Color3(inner);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
                GL.Vertex3(start_point.X + ((distance+off) * Math.Sin(DegreeToRadian(angle))), start_point.Y, start_point.Z + ((distance + off) * Math.Cos(DegreeToRadian(angle))));
                GL.End();

                GL.Begin(BeginMode.Lines);
                GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
                GL.Vertex3(end_point.X + ((distance + off) * Math.Sin(DegreeToRadian(angle))), end_point.Y, end_point.Z + ((distance + off) * Math.Cos(DegreeToRadian(angle))));
                GL.End();
                GL.Color3(black);
                GL.Begin(BeginMode.Points);
                GL.Vertex3(start_point.X + (distance) * Math.Sin(DegreeToRadian(angle)),
                    start_point.Y, start_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
                GL.Vertex3(end_point.X + distance * Math.Sin(DegreeToRadian(angle)),
                    end_point.Y, end_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
                GL.End();

                GL.Color3(outer);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X + (distance) * Math.Sin(DegreeToRadian(angle)),
                    start_point.Y, start_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
                GL.Vertex3(end_point.X + distance * Math.Sin(DegreeToRadian(angle)),
                    end_point.Y, end_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
                GL.End();
            }
            // In the y branches the extension lines stop at the dots with no overshoot. Distance
            // 10 puts each dot about 7.07 below its point.
            if (direction == "y-")
            {
                GL.Color3(inner);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
                GL.Vertex3(start_point.X, start_point.Y -
                    distance * Math.Sin(DegreeToRadian(45.0f)), start_point.Z);
                GL.End();
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
                GL.Vertex3(end_point.X, end_point.Y -
                    distance * Math.Sin(DegreeToRadian(45.0f)), end_point.Z);
                GL.End();
                GL.Color3(black);
                GL.Begin(BeginMode.Points);
                GL.Vertex3(start_point.X, start_point.Y - distance * Math.Sin(DegreeToRadian(45.0f)),
                    start_point.Z);
                GL.Vertex3(end_point.X, end_point.Y -
                    distance * Math.Sin(DegreeToRadian(45.0f)), end_point.Z);
                GL.End();
                GL.Color3(outer);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y -
                    distance * Math.Sin(DegreeToRadian(45.0f)), start_point.Z);
                GL.Vertex3(end_point.X, end_point.Y -
                    distance * Math.Sin(DegreeToRadian(45.0f)), end_point.Z);
                GL.End();
            }

            if (direction == "y+")
            {

                GL.Color3(inner);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
                GL.Vertex3(start_point.X, start_point.Y +
                    distance * Math.Sin(DegreeToRadian(45.0f)), start_point.Z);
                GL.End();
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
                GL.Vertex3(end_point.X, end_point.Y +
                    distance * Math.Sin(DegreeToRadian(45.0f)), end_point.Z);
                GL.End();
                GL.Color3(black);
                GL.Begin(BeginMode.Points);
                GL.Vertex3(start_point.X, start_point.Y + distance * Math.Sin(DegreeToRadian(45.0f)),
                    start_point.Z);
                GL.Vertex3(end_point.X, end_point.Y +
                    distance * Math.Sin(DegreeToRadian(45.0f)), end_point.Z);
                GL.End();
                GL.Color3(outer);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y +
                    distance * Math.Sin(DegreeToRadian(45.0f)), start_point.Z);
                GL.Vertex3(end_point.X, end_point.Y +
                    distance * Math.Sin(DegreeToRadian(45.0f)), end_point.Z);
                GL.End();
            }

            // Resets the color so this mark's last color does not tint later draws. Line width and
            // point size stay at 1 and 3.
            GL.Color3(Color.White);

        }
        /// <summary>
        /// Draws a curved arrow band around an axis. First comes a half-ring wall of numSample
        /// quads with radius rad, spanning h along the axis and sweeping π in total. Then a
        /// tapering head of numSample / 2 quads (integer division) sweeps a further π/8. direction
        /// picks the plane and sense: "x±" use YZ, "y±" XZ and "z±" XY, and unknown strings draw
        /// nothing. A nonzero Texture is bound, and each quad maps the unit square.
        /// </summary>
        public void DrawMomentum(Vector3 center, float rad, float h,
         int numSample, string direction,
         int alpha, int r, int g, int b, UInt32 Texture = 0)
        {
            float x, z;

            float q, y, temp, angleDelta;
            q = 0; angleDelta = 0;
            // π / numSample per quad, so the wall covers exactly a half turn; numSample 8 gives
            // π/8 per quad.
            float segmentAngle = (float)(Math.PI / numSample);
            // The head splits π/8 over numSample / 2 quads; for numSample 8 that is π/32 per quad.
            // numSample / 2 is an integer, so numSample 1 divides by zero in float, giving
            // infinity, and the head loop then runs zero times.
            float angleBetFaces = (float)(Math.PI / 8) / (numSample / 2);
            
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.Color3(Color.White);
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            GL.Begin(BeginMode.Quads);
            GL.Color3(Color.FromArgb(alpha, r, g, b));

            if (direction == "y+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    z = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, center.Y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, center.Y - h, z);

                    // The y branches sweep with decreasing angle, so from (center.X + rad,
                    // center.Z) the wall moves toward negative Z first.
                    angleDelta -= segmentAngle;

                    q = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp = center.Z + (float)Math.Sin(angleDelta) * rad;


                    GL.TexCoord2(1, 0);
                    GL.Vertex3(q, center.Y - h, temp);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(q, center.Y, temp);
         

                }
                // Doubling h makes the head flare past the wall. Each head edge spans center + h/2
                // to center - h along the axis, so with a wall height h0 the first head edge runs
                // from +h0 to -2h0.
                h *= 2;
                for (int j = 0; j < numSample/2; j++)
                {
                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    z = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, center.Y + h / 2, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, center.Y - h * 1, z);

                    // h loses 1/(numSample / 2) of itself here and again after the quad, so each
                    // edge is shorter than the last. For numSample 8 and h0 = 1, h goes 2, 1.5,
                    // 1.125 and so on, tapering geometrically without reaching zero.
                    h -= (h / (numSample / 2));

                    angleDelta -= angleBetFaces;
                    q = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(q, center.Y - h * 1, temp);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(q, center.Y + h / 2, temp);

                    h -= (h / (numSample / 2));
                }
            }
            else if (direction == "y-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    z = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, center.Y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, center.Y - h, z);

                    angleDelta -= segmentAngle;

                    q = center.X + (float)Math.Cos(angleDelta) * rad;
                    temp = center.Z + (float)Math.Sin(angleDelta) * rad;


                    GL.TexCoord2(1, 0);
                    GL.Vertex3(q, center.Y - h, temp);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(q, center.Y, temp);
                  
                }

                h *= 2;
                for (int j = 0; j < numSample / 2; j++)
                {
                    // Negating the cosine moves the head to the wall's starting end. At angleDelta
                    // -π it gives x = center.X + rad, z ≈ center.Z, which is the wall's first
                    // edge. As the angle keeps falling the head turns toward positive Z, against
                    // the sweep, so the arrow points the other way from "y+".
                    x = center.X - (float)Math.Cos(angleDelta) * rad;
                    z = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, center.Y + h / 2, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, center.Y - h * 1, z);

                    h -= (h / (numSample / 2));

                    angleDelta -= angleBetFaces;
                    q = center.X - (float)Math.Cos(angleDelta) * rad;
                    temp = center.Z + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(q, center.Y - h * 1, temp);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(q, center.Y + h / 2, temp);

                    h -= (h / (numSample / 2));
                }
            }
            else if (direction == "x+")
            {
                // The x branches lay the ring in the YZ plane starting at (center.Y, center.Z -
                // rad) with the angle increasing, so the wall moves toward positive Y first. It
                // spans center.X - h to center.X.
                for (int i = 0; i < numSample; i++)
                {
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    z = center.Z - (float)Math.Cos(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(center.X, y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(center.X - h, y, z);

                    angleDelta += segmentAngle;


                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    z = center.Z - (float)Math.Cos(angleDelta) * rad;
     

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(center.X - h, y, z);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(center.X, y, z);
               

                }
                h *= 2;
                for (int j = 0; j < numSample / 2; j++)
                {
                    // For "x+" the head starts where the wall ended (angle π, z = center.Z + rad)
                    // and keeps turning the same way.
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    z = center.Z - (float)Math.Cos(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(center.X + h / 2, y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(center.X - h * 1, y, z);

                    h -= (h / (numSample / 2));

                    angleDelta += angleBetFaces;

                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    z = center.Z - (float)Math.Cos(angleDelta) * rad;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(center.X - h * 1, y, z);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(center.X + h / 2, y, z);

                    h -= (h / (numSample / 2));
                }
            }
            else if (direction == "x-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    z = center.Z - (float)Math.Cos(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(center.X, y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(center.X - h, y, z);

                    angleDelta += segmentAngle;


                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    z = center.Z - (float)Math.Cos(angleDelta) * rad;


                    GL.TexCoord2(1, 0);
                    GL.Vertex3(center.X - h, y, z);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(center.X, y, z);


                }
                h *= 2;
                for (int j = 0; j < numSample / 2; j++)
                {
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    // Using +cos for Z starts the head at the wall's first edge: at angle π, z =
                    // center.Z - rad and y ≈ center.Y. It then runs toward negative Y, against the
                    // sweep, so the arrow points the other way from "x+".
                    z = center.Z + (float)Math.Cos(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(center.X + h / 2, y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(center.X - h * 1, y, z);

                    h -= (h / (numSample / 2));

                    angleDelta += angleBetFaces;

                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    z = center.Z + (float)Math.Cos(angleDelta) * rad;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(center.X - h * 1, y, z);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(center.X + h / 2, y, z);

                    h -= (h / (numSample / 2));
                }
            }
            else if (direction == "z+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    // The z branches draw the ring in the XY plane from (center.X + rad, center.Y)
                    // with the angle increasing, the wall spanning center.Z - h to center.Z. For
                    // "z+" the head continues past the wall's far end at angle π.
                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, y, center.Z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, y, center.Z - h);

                    angleDelta += segmentAngle;

                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;
                    
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x, y, center.Z - h);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x, y, center.Z);
                }
                h *= 2;
                for (int j = 0; j < numSample / 2; j++)
                {
                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, y, center.Z + h/2);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, y, center.Z - h * 1);

                    h -= (h / (numSample / 2));

                    angleDelta += angleBetFaces;

                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x, y, center.Z - h * 1);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x, y, center.Z + h / 2);

                    h -= (h / (numSample / 2));
                }
            }
            else if (direction == "z-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, y, center.Z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, y, center.Z - h);

                    angleDelta += segmentAngle;

                    x = center.X + (float)Math.Cos(angleDelta) * rad;
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x, y, center.Z - h);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x, y, center.Z);
                }
                h *= 2;
                for (int i = 0; i < numSample / 2; i++)
                {
                    // The negated cosine puts the head at the wall's first edge: x = center.X +
                    // rad and y ≈ center.Y at angle π. It then turns toward negative Y, opposite
                    // the sweep.
                    x = center.X - (float)Math.Cos(angleDelta) * rad;
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, y, center.Z + h/2);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, y, center.Z - h * 1);

                    h -= (h / (numSample / 2));

                    angleDelta += angleBetFaces;

                    x = center.X - (float)Math.Cos(angleDelta) * rad;
                    y = center.Y + (float)Math.Sin(angleDelta) * rad;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x, y, center.Z - h * 1);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x, y, center.Z + h/2);

                    h -= (h / (numSample / 2));
                }
            }
            // This one End closes the single Quads batch that holds both wall and head. The pushed
            // matrix is then popped, the texture unbound and the color reset to white.
            GL.End();
            GL.PopMatrix();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(System.Drawing.Color.White);
        }

    }
}
