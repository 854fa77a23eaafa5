/*
 * Draws a 3D OpenGL scene of a screwed timber connection each time Updatescene is called. Member
 * sizes and the screw pattern are copied from the project data and scaled by 1/100, then the axis
 * geometry is set and the labels are placed using the camera. After that the members, dimension
 * quotes, screws and labels are drawn, and the textures are deleted. The camera angle theta
 * decides the order in which the members are drawn, and labels are drawn from farthest to nearest.
 * The label lists built during a frame stay in place, so clickOnLabel can test a mouse position
 * against the six value labels by projecting their corners to screen coordinates.
 */
using System;
using CommonGraphics;
using SCREWS.Project;
using Helper;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Text;
using System.Collections.Generic;

namespace Screws.Graphics3D
{
    /// <summary>
    /// Keeps per-frame state shared by the Manage and Draw methods. clickOnLabel returns null until
    /// Updatescene has run once, because pickingLabels is only created in ManageLabels.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Origin used to draw the outer members. Updatescene sets it after ManageMembers so that
        /// it uses the current member1.width: X = 0, Y = -width/2, Z = length.
        /// </summary>
        private Vector3 startPoint;
        /// <summary>
        /// Reused for every screw. DrawScrews sets X once per call, then sets Y and Z for each
        /// screw.
        /// </summary>
        private Vector3 screwPoint;

        /// <summary>
        /// Z distance at which member1 and member3 are drawn and the labels and quotes are placed;
        /// member2 sits at length + offset.
        /// </summary>
        private float length=5;
        public float offset = 0.3f;

        /// <summary>
        /// Project sizes are divided by this to give scene units, e.g. a width of 120 becomes 1.2
        /// and a screw diameter of 4 becomes a radius of 0.02.
        /// </summary>
        private const float inputedScaledBy = 100;

        /// <summary>
        /// True only for ConnectionType.DOUBLE, where a third member (member3) is drawn on the other
        /// side of member2.
        /// </summary>
        private bool setDouble;
       
        /// <summary>
        /// In DrawScrews, nper is the number of screw columns along the cross direction and npar
        /// the number of rows; spar and sper are the matching spacings in scene units.
        /// </summary>
        public int npar, nper;
        public double spar, sper;
        
        /// <summary>
        /// Camera theta in degrees, kept within ±360 by Updatescene; DrawMembers uses it to choose
        /// the drawing order.
        /// </summary>
        public double theta;

        private TypeHead type;

        bool NPOT;
        
        float labelDistance = 0.2f;

        private Wood member1, member2, member3;
        private Axis axis;
        private Quote quote;

        Label lblX, lblY, lblZ, lblWidth1, lblWidth2, lblHeight1, lblHeight2, lblFperm, lblFvar;

        /// <summary>
        /// All nine labels; sorted by distance from the camera before each draw.
        /// </summary>
        private List<Label> orderedLabels;
        /// <summary>
        /// Only the six value labels; the axis letters cannot be picked.
        /// </summary>
        private List<Label> pickingLabels;

        /// <summary>
        /// Labels and the quote are created later, on every frame, so only the axis and the three
        /// members exist here.
        /// </summary>
        public Scene()
        {
            axis = new Axis();
            member1 = new Wood();
            member2 = new Wood();
            member3 = new Wood();
        }
  
        protected internal void loadtexture(bool NPOT)
        {
            this.NPOT = NPOT;
        }
        
        /// <summary>
        /// The order of calls matters: ManageMembers fills the member sizes that ManageAxis,
        /// ManageLabels and the startPoint lines read, and ManageAxis must run before ManageLabels
        /// because the force labels use axis lengths.
        /// </summary>
        public void Updatescene(SCREWS.Project.Base projectData, ref Camera camera)
        {
            // An angle past ±360 is reset to 0, not wrapped, so 370° becomes 0 and not 10.
            if (Helper.Helper.RadianToDegree((float)camera.GetTheta()) > 360
                || Helper.Helper.RadianToDegree((float)camera.GetTheta()) < -360)
            {
                camera.SetTheta(0);
            }
           
            theta = Helper.Helper.RadianToDegree((float)camera.GetTheta());

            ManageMembers(projectData);
            ManageScrews(projectData);
            ManageAxis();
            ManageLabels(ref camera, projectData);
                // Centres member1 on the Y axis, e.g. a width of 1.2 gives Y = -0.6.
                startPoint.X = 0;
                startPoint.Y = -member1.width / 2;
                startPoint.Z = length;

            DrawScene(projectData, ref camera);

            // Runs after drawing, so the member textures are released once the frame is drawn.
            disposeTexture();

        }

        /// <summary>
        /// Rebuilds all nine labels on every frame. Each label gets a position together with the
        /// camera's current radius, theta and phi, so label placement follows the view.
        /// </summary>
        private void ManageLabels(ref Camera camera, SCREWS.Project.Base projectData)
        {
            labelDistance = 0.8f;
            orderedLabels = new List<Label>();
            pickingLabels = new List<Label>();

            lblX = new Label("X", 2);
            lblY = new Label("Z", 2);
            lblZ = new Label("Y", 2);

            double loadA, loadA2;
            
            // Load angles are stored in degrees; sin and cos need radians.
            loadA = Helper.Helper.DegreeToRadian(projectData.projectArea.mainMember.loadAngle);
            loadA2 = Helper.Helper.DegreeToRadian(projectData.projectArea.secondMember.loadAngle); //converting load angle to Rad -> sin & cos

            lblX.SetLabelParameters(0, 0, 0, axis.axisLenghtX + labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            lblY.SetLabelParameters(0, axis.axisLenghtY + labelDistance, 0, 0, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            lblZ.SetLabelParameters(0, 0, axis.axisLenghtZ + labelDistance, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());

            // Label values are the unscaled project numbers, e.g. 120, while their positions use
            // the scaled member fields.
            lblWidth1 = new Label((decimal)projectData.projectArea.mainMember.width, "lblWidth1");
            lblWidth2 = new Label((decimal)projectData.projectArea.secondMember.width, "lblWidth2");
            lblHeight1 = new Label((decimal)projectData.projectArea.mainMember.height, "lblHeight1");
            lblHeight2 = new Label((decimal)projectData.projectArea.secondMember.height, "lblHeight2");
            lblFperm = new Label((decimal)projectData.loads.permanentLoad, "lblFperm");
            lblFvar = new Label((decimal)projectData.loads.variableLoad, "lblFvar");

            // In a Half connection, member1 is drawn shifted by member2.height/2 toward -X, so its
            // labels get the same shift to stay on its outer face.
            float offsetY1 = 0;
            if (projectData.connectionType == ConnectionType.DOUBLE)
            { 
                offsetY1 = member2.height/2; //need to move the text on Y if the second wood is present
            }

            // Placed just beyond member1's outer face, at the point reached by going length along
            // the load angle in Y-Z: angle 0 gives y = 0, z = 5; angle 90 gives y = 5, z ≈ 0.
            lblWidth1.SetLabelParameters(-member1.height - labelDistance-offsetY1, GetRotatedY(length, projectData.projectArea.mainMember.loadAngle), GetRotatedZ( length, projectData.projectArea.mainMember.loadAngle), 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            
            // In a Full connection member2 spans X from 0 to its height; in a Half connection it
            // is centred on X = 0, so its outer face is at height/2.
            if (projectData.connectionType == ConnectionType.SINGLE)
            {
                lblWidth2.SetLabelParameters(member2.height + labelDistance, GetRotatedY(length, projectData.projectArea.secondMember.loadAngle), GetRotatedZ(length,projectData.projectArea.secondMember.loadAngle), 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            else
            {
                lblWidth2.SetLabelParameters(member2.height/2 + labelDistance, GetRotatedY(length, projectData.projectArea.secondMember.loadAngle), GetRotatedZ(length,projectData.projectArea.secondMember.loadAngle), 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }


            // A point length + labelDistance along the member and width/2 + labelDistance to the
            // side, turned by the load angle. With angle 0 and a width of 1.2 this gives y = 0.6 +
            // 0.8 = 1.4 and z = 5; with angle 90 it gives y = 5.8 and z = -0.6.
            lblHeight1.SetLabelParameters(-member1.height/2-offsetY1,
                ((length + labelDistance) * (float)Math.Sin(loadA)) +
                ((member1.width/2 + labelDistance) * (float)Math.Cos(loadA)),
                (length * (float)Math.Cos(loadA)) - (member1.width/2 * (float)Math.Sin(loadA)), 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());

            
            if (projectData.connectionType == ConnectionType.SINGLE)
            {
                // Same construction for member2, using length + offset to match where it is drawn;
                // X is member2's centre, height/2 in Full and 0 in Half.
                lblHeight2.SetLabelParameters(member2.height/2,
                    ((length + offset + labelDistance) * (float)Math.Sin(loadA2)) +
                    ((member2.width/2 + labelDistance + offset) * (float)Math.Cos(loadA2)),
                    ((length + offset) * (float)Math.Cos(loadA2)) - (member2.width/2 * (float)Math.Sin(loadA2)), 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            else
            {
                lblHeight2.SetLabelParameters(0,
                    ((length + offset + labelDistance) * (float)Math.Sin(loadA2)) +
                    ((member2.width/2 + labelDistance + offset) * (float)Math.Cos(loadA2)),
                    ((length + offset) * (float)Math.Cos(loadA2)) - (member2.width/2 * (float)Math.Sin(loadA2)), 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            // Both load labels sit above the Z axis tip, ±forceSpacing/2 apart in X; with the
            // values from ManageAxis, z = 5.5 + 1 + 1.2 = 7.7.
            lblFperm.SetLabelParameters(axis.forceSpacing / 2, 0, axis.axisLenghtZ + axis.forceLenght + labelDistance * 1.5f, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            lblFvar.SetLabelParameters(-axis.forceSpacing / 2, 0, axis.axisLenghtZ + axis.forceLenght + labelDistance * 1.5f, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            lblFvar.type = 1;

            // The order of adding only matters before the sort in DrawScene.
            orderedLabels.Add(lblX);
            orderedLabels.Add(lblY);
            orderedLabels.Add(lblZ);
            orderedLabels.Add(lblWidth1);
            orderedLabels.Add(lblWidth2);
            orderedLabels.Add(lblHeight1);
            orderedLabels.Add(lblHeight2);
            orderedLabels.Add(lblFperm);
            orderedLabels.Add(lblFvar);

            // clickOnLabel returns the first hit in this order when labels overlap on screen.
            pickingLabels.Add(lblWidth1);
            pickingLabels.Add(lblWidth2);
            pickingLabels.Add(lblHeight1);
            pickingLabels.Add(lblHeight2);
            pickingLabels.Add(lblFperm);
            pickingLabels.Add(lblFvar);
        }

        /// <summary>
        /// Y part of a length turned by an angle in degrees: a length of 5 at 30° gives 2.5.
        /// </summary>
        private float GetRotatedY(float dim, double angle)
        {
            double loadA;
            loadA = Helper.Helper.DegreeToRadian(angle);
            return dim * (float)Math.Sin(loadA);
        }

        /// <summary>
        /// Z part of the same turn: a length of 5 at 30° gives about 4.33.
        /// </summary>
        private float GetRotatedZ(float dim, double angle)
        {
            double loadA;
            loadA = Helper.Helper.DegreeToRadian(angle);
            return dim * (float)Math.Cos(loadA);
        }

        /// <summary>
        /// Fixed axis sizes in scene units, except X, which grows with the members: member2.height
        /// 0.6 and member1.height 1.0 give 0.6 + 2.5 = 3.1.
        /// </summary>
        private void ManageAxis()
        {
            axis.axisThick = 0.008f;
            axis.axisLenghtY = 5.5f;
            axis.axisLenghtZ = 5.5f;
            axis.axisLenghtX = member2.height + (2.5f * member1.height);
            // 6 × 0.008 = 0.048.
            axis.arrowThick = axis.axisThick * 6;
            axis.arrowHeight = 0.1f;
            axis.forceX = 1;
            axis.forceY = 1;
            axis.forceZ = 1;
            axis.forceArrowHeight = 0.1f;
            axis.forceThick = 0.01f;
            axis.forceArrowThick = axis.forceThick * 4;
            axis.forceLenght = 1;
            axis.forceDist = 0.04f;
            axis.forceSpacing = 1f;
            axis.offsetZ = 1f;
            axis.offsetX = -1f;

        }

        /// <summary>
        /// Clears the colour and depth buffers, then draws the axis, the members with their quotes,
        /// the screws and the labels, and finally deletes the textures.
        /// </summary>
        private void DrawScene(SCREWS.Project.Base projectData, ref Camera camera)
        {
            GL.Clear(ClearBufferMask.DepthBufferBit | ClearBufferMask.ColorBufferBit);

            axis.DrawElement();
            
            DrawMembers(projectData);
            
            // Screw start X and length depend on the layout. In Half, with main height 1.0 and
            // member2 height 0.6, Length = 1.0 + 0.6 + 0.5 = 2.1 and x = 0.8. In Full, with the
            // same sizes, length = 1.3 and x = 0.3.
            if (setDouble)
            {
                float Length = member1.height + member2.height+ member3.height/2;
                DrawScrews(projectData, "x+", -member1.height-member2.height/2 + Length, Length);

            }else
            {
                float length = member1.height + member2.height / 2;
                DrawScrews(projectData, "x+", -member1.height+length, length); 
            }

            // Negating CompareTo sorts in descending order of distFromCamera, so the farthest
            // label is drawn first and nearer labels are drawn after it.
            orderedLabels.Sort(
            delegate(Label x, Label y)
            {
                return (-1 * (x.distFromCamera.CompareTo(y.distFromCamera)));
            }
                               );

            for (int i = 0; i < orderedLabels.Count; i++)
            {
                orderedLabels[i].DrawLabel(true);
            }
            
            CleanAll();
        }

        private void CleanAll()
        {
           
           GL.DeleteTexture(member1.id);
           GL.DeleteTexture(member2.id);
           GL.DeleteTexture(axis.id);
           GL.DeleteTexture(lblX.id);
           GL.DeleteTexture(lblY.id);
           GL.DeleteTexture(lblZ.id);
           GL.DeleteTexture(lblWidth1.id);
           GL.DeleteTexture(lblWidth2.id);
           GL.DeleteTexture(lblHeight1.id);
           GL.DeleteTexture(lblHeight2.id);
           GL.DeleteTexture(lblFperm.id);
           GL.DeleteTexture(lblFvar.id);
            
           GC.Collect();

        }

        /// <summary>
        /// Draws the members in an order that depends on theta, then the dimension quotes for both
        /// members. For theta 90, the second range applies and member1 is drawn first; for theta
        /// 200, the first range applies and member1 is drawn last.
        /// </summary>
        public void DrawMembers(SCREWS.Project.Base projectData)
        {
                  
 //         ##############   Drawing members   ##############
            if ((theta > 175 && theta < 360) 
                || (theta > -183 && theta < 5.73))
            {

                if (setDouble)
                {
                    
                    // member3 repeats the main member's sizes, angle and material on the +X side
                    // of member2. This gives member1 | member2 | member3 along X, with member2
                    // centred on X = 0.
                    member3.DrawMember(startPoint.X + member2.height / 1.0f / 2, startPoint.Y, startPoint.Z, member1.width, member1.height, member1.loadAngle, member1.material);
                    member2.DrawMember(startPoint.X - member2.height / 1.0f / 2, -member2.width / 1.0f / 2, length + offset, member2.width, member2.height, member2.loadAngle, member2.material);
                    member1.DrawMember(startPoint.X - (member2.height / 1.0f / 2) - member1.height, startPoint.Y, startPoint.Z, member1.width, member1.height, member1.loadAngle, member1.material);

                }
                else
                {
                    // Full layout: member2 spans X from 0 to its height, and member1 is drawn
                    // directly against it on the -X side.
                    member2.DrawMember(startPoint.X, -member2.width / 1.0f / 2, length + offset, member2.width, member2.height, member2.loadAngle, member2.material);
                    member1.DrawMember(startPoint.X - member1.height, startPoint.Y, startPoint.Z, member1.width, member1.height, member1.loadAngle, member1.material);
                }
            }
            else if ((theta >= 5.73) && (theta <= 175)
                || theta > -360 && theta <= -183)
            {
                if (setDouble)
                {
                    member1.DrawMember(startPoint.X - (member2.height / 1.0f / 2) - member1.height, startPoint.Y, startPoint.Z, member1.width, member1.height, member1.loadAngle, member1.material);
                    member2.DrawMember(startPoint.X - member2.height / 1.0f / 2, -member2.width / 1.0f / 2, length + offset, member2.width, member2.height, member2.loadAngle, member2.material);
                    member3.DrawMember(startPoint.X + member2.height / 1.0f / 2, startPoint.Y, startPoint.Z, member1.width, member1.height, member1.loadAngle, member1.material);
                    
                }
                else
                {
                    member1.DrawMember(startPoint.X - member1.height, startPoint.Y, startPoint.Z, member1.width, member1.height, member1.loadAngle, member1.material);
                    member2.DrawMember(startPoint.X, -member2.width / 1.0f / 2, length + offset, member2.width, member2.height, member2.loadAngle, member2.material);
                }
            }

            // A new Quote is made on every frame with 0.4f.
            quote = new Quote(0.4f);

            double loadA, loadA2;
            
            loadA = Helper.Helper.DegreeToRadian(projectData.projectArea.mainMember.loadAngle);
            loadA2 = Helper.Helper.DegreeToRadian(projectData.projectArea.secondMember.loadAngle);
            
            // member2 is drawn at length + offset, so its quotes use the same Z.
            float zPos = length, zPos2 = length+offset;
            
            float offsetY1 = 0.0f;
            if (projectData.connectionType == ConnectionType.DOUBLE)
            {
                offsetY1 = member2.height/2; //need to move the text on Y if the second wood is present
            }

            //First member quotes
            quote.DrawQuote(new Vector3(-member1.height-offsetY1, zPos * (float)Math.Sin(loadA) + member1.width / 2 * (float)Math.Cos(loadA), zPos * (float)Math.Cos(loadA) - member1.width / 2 * (float)Math.Sin(loadA)), new Vector3(-member1.height-offsetY1, zPos * (float)Math.Sin(loadA) - member1.width / 2 * (float)Math.Cos(loadA), zPos * (float)Math.Cos(loadA) + member1.width / 2 * (float)Math.Sin(loadA)), "xz", 270);
            // The line above spans member1's width across its outer face. This one runs along X
            // from the outer face (-height - offsetY1) to -offsetY1, so it spans member1's height.
            quote.DrawQuote(new Vector3(-member1.height-offsetY1, zPos * (float)Math.Sin(loadA) + member1.width / 2 * (float)Math.Cos(loadA), zPos * (float)Math.Cos(loadA) - member1.width / 2 * (float)Math.Sin(loadA)), new Vector3(0.0f-offsetY1, zPos * (float)Math.Sin(loadA) + member1.width / 2 * (float)Math.Cos(loadA), zPos * (float)Math.Cos(loadA) - member1.width / 2 * (float)Math.Sin(loadA)), "y+");

            // Second member quotes
            if (projectData.connectionType == ConnectionType.SINGLE)
            {
                // Full: width quote on member2's outer face at x = height, then a height quote
                // from there back to X = 0.
                quote.DrawQuote(new Vector3(member2.height, zPos2 * (float)Math.Sin(loadA2) + member2.width / 2 * (float)Math.Cos(loadA2), zPos2 * (float)Math.Cos(loadA2) - member2.width / 2 * (float)Math.Sin(loadA2)), new Vector3(member2.height, zPos2 * (float)Math.Sin(loadA2) - member2.width / 2 * (float)Math.Cos(loadA2), zPos2 * (float)Math.Cos(loadA2) + member2.width / 2 * (float)Math.Sin(loadA2)), "xz", 90);
                quote.DrawQuote(new Vector3(member2.height, zPos2 * (float)Math.Sin(loadA2) + member2.width / 2 * (float)Math.Cos(loadA2), zPos2 * (float)Math.Cos(loadA2) - member2.width / 2 * (float)Math.Sin(loadA2)), new Vector3(0.0f, zPos2 * (float)Math.Sin(loadA2) + member2.width / 2 * (float)Math.Cos(loadA2), zPos2 * (float)Math.Cos(loadA2) - member2.width / 2 * (float)Math.Sin(loadA2)), "y+");
            }
            else
            {
                // Half: member2 is centred, so the width quote sits at x = height/2 and the height
                // quote runs from +height/2 to -height/2.
                quote.DrawQuote(new Vector3(offsetY1, zPos2 * (float)Math.Sin(loadA2) + member2.width / 2 * (float)Math.Cos(loadA2), zPos2 * (float)Math.Cos(loadA2) - member2.width / 2 * (float)Math.Sin(loadA2)), new Vector3(offsetY1, zPos2 * (float)Math.Sin(loadA2) - member2.width / 2 * (float)Math.Cos(loadA2), zPos2 * (float)Math.Cos(loadA2) + member2.width / 2 * (float)Math.Sin(loadA2)), "xz", 90);
                quote.DrawQuote(new Vector3(offsetY1, zPos2 * (float)Math.Sin(loadA2) + member2.width / 2 * (float)Math.Cos(loadA2), zPos2 * (float)Math.Cos(loadA2) - member2.width / 2 * (float)Math.Sin(loadA2)), new Vector3(-offsetY1, zPos2 * (float)Math.Sin(loadA2) + member2.width / 2 * (float)Math.Cos(loadA2), zPos2 * (float)Math.Cos(loadA2) - member2.width / 2 * (float)Math.Sin(loadA2)), "y+");
            }
            
        }


        /// <summary>
        /// Lays out an nper × npar grid of screws centred on the origin and turns it by the main
        /// member's load angle in the Y-Z plane. Every screw starts at the given x with the given
        /// length and direction.
        /// </summary>
        private void DrawScrews(SCREWS.Project.Base projectData, string direction, float x, float length)
        {
 //             ##############   Drawing Screws   ##############
   

            float totalHeight = 0;
            float totalWidth = 0;

            float screwDiameter = 4;
            // 4 / 2 / 100 = 0.02 scene units.
            float radius = screwDiameter/2/inputedScaledBy;


            screwPoint.X = x;

            // Span from the first screw to the last; a count of 1 gives 0, leaving a single screw
            // at the centre. E.g. nper = 2 with sper = 0.5 gives y = -0.25 and 0.25; npar = 3 with
            // spar = 0.4 gives z = -0.4, 0 and 0.4.
            totalHeight = (float)spar * (npar - 1);
            totalWidth = (float)sper * (nper - 1);
          
            for (int h = 0; h < nper; h++)
            {

                // Selection of sections
                float y = -totalWidth / 2 + (float)(sper * h);

                for (int v = 0; v < npar; v++)
                {
                    // Console drawing system <-> opengl drawing system conversion
                    screwPoint.Z = -totalHeight / 2 + (float)(spar * v);

                    // Y must be computed before Z is overwritten, because both formulas need the
                    // unturned Z. At 90°, Y = y and Z = z; at 0°, Y = -z and Z = y.
                    screwPoint.Y = (float)(y * Math.Sin(Helper.Helper.DegreeToRadian(projectData.projectArea.mainMember.loadAngle)) -
                                            screwPoint.Z * Math.Cos(Helper.Helper.DegreeToRadian(projectData.projectArea.mainMember.loadAngle)));
                    screwPoint.Z = (float)(y * Math.Cos(Helper.Helper.DegreeToRadian(projectData.projectArea.mainMember.loadAngle)) +
                                            screwPoint.Z * Math.Sin(Helper.Helper.DegreeToRadian(projectData.projectArea.mainMember.loadAngle)));

                    // Nothing keeps the new Screw, so any drawing it does must happen in its
                    // constructor.
                    new Screw(screwPoint, radius, length, type, direction, (float)(member1.loadAngle));
                    
                }
            }
        }

        /// <summary>
        /// Converts project sizes to scene units, e.g. a height of 200 becomes 2.0. member3 copies
        /// the main member so that both outer parts of a Half connection match.
        /// </summary>
        public void ManageMembers(SCREWS.Project.Base projectData)
        {
            // Main member
            member1.width = member3.width = (float)projectData.projectArea.mainMember.width / inputedScaledBy;
            member1.height = member3.height = (float)projectData.projectArea.mainMember.height / inputedScaledBy;
            member1.loadAngle = member3.loadAngle = projectData.projectArea.mainMember.loadAngle;
            member1.material = member3.material = projectData.projectArea.mainMember.material.category;
            
            // Second member
            member2.width = (float)projectData.projectArea.secondMember.width / inputedScaledBy;
            member2.height = (float)projectData.projectArea.secondMember.height / inputedScaledBy;
            member2.loadAngle = projectData.projectArea.secondMember.loadAngle;
            member2.material = projectData.projectArea.secondMember.material.category;
            
            if (projectData.connectionType == ConnectionType.DOUBLE){
                setDouble = true;
            } else{
                setDouble = false;
            }
        }

        /// <summary>
        /// Spacings are divided by 100, like member sizes, to get scene units.
        /// </summary>
        public void ManageScrews(SCREWS.Project.Base projectData)
        {
            // Screw pattern
            npar = projectData.projectArea.nper;
            nper = projectData.projectArea.npar;
            spar = projectData.projectArea.sper / 100;
            sper = projectData.projectArea.spar / 100;

            // Screw type
            type = projectData.fastener.headType;
        }
       
        public void disposeTexture()
        {
            GL.DeleteTexture(member1.id); //free texture
            GL.DeleteTexture(member1.id2); //free texture
            GL.DeleteTexture(member2.id);  //free texture
            GL.DeleteTexture(member2.id2); //free texture
            GL.DeleteTexture(member3.id);  //free texture
            GL.DeleteTexture(member3.id2); //free texture
        }

        /// <summary>
        /// Projects each pickable label's two corners to screen coordinates, widens and shifts the
        /// box, and tests the mouse against it. The mouse coordinates must be in the same system as
        /// Convert's output, where the top corner has the larger Y.
        /// </summary>
        public Label clickOnLabel(int mouseX, int mouseY, Matrix4 viewMatrix, Matrix4 projectionMatrix, int screenWidth, int screenHeight)
        { // returns null if no label was clicked

            if (pickingLabels != null)
            {
                for (int i = 0; i < pickingLabels.Count; i++)
                {
                    Vector2 labelTopLeft = pickingLabels[i].Convert(pickingLabels[i].topLeftPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
                    Vector2 labelBtmRight = pickingLabels[i].Convert(pickingLabels[i].btmRightPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);


                    // Horizontal shift grows with the distance from the right edge: for a screen
                    // 800 wide and a corner at X = 160, the offset is 640 / 64 = 10.
                    float offset = (float)Math.Abs((labelTopLeft.X - screenWidth) / 64);
                    // A quarter of the box height, added to both corners, moves the box up by that
                    // amount.
                    float extraY = (float) (labelTopLeft.Y - labelBtmRight.Y) / 4;
                   
                    labelTopLeft.Y += extraY;
                    labelBtmRight.Y += extraY;
                    // Boxes wholly in the left half are moved right; all others are moved left.
                    if (labelTopLeft.X < screenWidth / 2f && labelBtmRight.X < screenWidth / 2f)
                    {
                        labelTopLeft.X += offset;
                        labelBtmRight.X += offset;
                    }
                    else
                    {
                        labelTopLeft.X -= offset;
                        labelBtmRight.X -= offset;
                    }
                    // The comparisons are strict, so a click exactly on a box edge misses.
                    if (mouseX < labelBtmRight.X && mouseX > labelTopLeft.X && mouseY < labelTopLeft.Y && mouseY > labelBtmRight.Y)
                    {
                        return pickingLabels[i];
                    }
                }
            }


            return null;
        }
    }


}
