/*
 * Orbits a viewpoint around the world origin on a sphere: theta turns it around the Y axis, phi
 * raises it above or below the XZ plane, and radius sets its distance. MoveCamera changes one of
 * these by a step, CalcPov turns them into a position, and Matrix4.LookAt aims from that position
 * at the origin with Y up to produce cameraMatrix, which BaseGraphics loads as the view. The Set
 * methods change the angles and radius without rebuilding pov or cameraMatrix, so a MoveCamera
 * call is needed before such a change shows.
 */
using System;

namespace GARVEDOR.Graphics3D
{
    using OpenTK;
    
    /// <summary>
    /// Class that implements the camera of OpenGl.
    /// </summary>
    public class Camera
    {

        #region Variables

        /// <summary>
        /// Field that holds the view matrix of the camera.
        /// </summary>
        public Matrix4 cameraMatrix;
        /// <summary>
        /// Field that holds angle of camera position from Z-axis.
        /// </summary>
        private double theta;
        /// <summary>
        /// Field that holds angle of camera position from X-axis.
        /// </summary>
        private double phi;
        /// <summary>
        /// Field that holds camera distance from center of world.
        /// </summary>
        private double radius;
        /// <summary>
        /// Field that holds camera position point in world space.
        /// </summary>
        private Vector3 pov;
        /// <summary>
        /// Field that holds camera target point in world space.
        /// </summary>
        private Vector3 target = Vector3.Zero;
        /// <summary>
        /// Field that holds up vector of camera.
        /// </summary>
        private Vector3 up = Vector3.UnitY;
        #endregion

        /// <summary>
        /// Camera constructor.
        /// </summary>
        public Camera()
        {
            // Starts at (0, 0, 20) looking toward the origin, with cameraMatrix already built.
            ResetCamera(0, 0, 20);
        }

        #region GetSetMethods
        /// <summary>
        /// Sets the theta angle.
        /// </summary>
        /// <param name="t"></param>
        public void SetTheta(double t) { theta = t; }
        /// <summary>
        /// Sets the phi angle.
        /// </summary>
        /// <param name="p"></param>
        public void SetPhi(double p) { phi = p; }
        /// <summary>
        /// Sets the radius.
        /// </summary>
        /// <param name="r"></param>
        public void SetRadius(double r) { radius = r; }

        /// <summary>
        /// Gets the theta angle.
        /// </summary>
        /// <returns>Theta angle.</returns>
        public double GetTheta() { return theta; }
        /// <summary>
        /// Gets the phi angle.
        /// </summary>
        /// <returns>Phi angle.</returns>
        public double GetPhi() { return phi; }
        /// <summary>
        /// Gets the radius.
        /// </summary>
        /// <returns>Radius.</returns>
        public double GetRadius() { return radius; }
        #endregion

        /// <summary>
        /// Converts degrees to radians.
        /// </summary>
        /// <param name="angle">Angle to be converted.</param>
        /// <returns>Radian value of the angle.</returns>
        private double DegreeToRadian(double angle) { return Math.PI * angle / 180.0; }
        /// <summary>
        /// Converts radians to degrees.
        /// </summary>
        /// <param name="angle">Angle to be converted.</param>
        /// <returns>Degree value of the angle.</returns>
        private double RadianToDegree(double angle) { return angle * (180.0 / Math.PI); }

        /// <summary>
        /// Moves camera the corresponding value of event (1-7).
        /// </summary>
        /// <param name="evento">Direction of camera movement.</param>
        /// <param name="scaleFactor">Optional parameter for speed increase.</param>
        public Matrix4 MoveCamera(int evento, int scaleFactor=1)
        {
            // Event 0, or any number outside 1 to 7, matches no case but still rebuilds
            // cameraMatrix below; ResetCamera and ZoomTofitCamera rely on this.
            switch (evento)
            {
                case 1:
                    // Cases 1 and 2 tilt up or down, and a larger scaleFactor makes the step
                    // smaller, for example 0.1 / 2 = 0.05 radians; phi is not bounded.
                    phi += (0.1) / (scaleFactor);
                    CalcPov();
                    break;
                case 2:
                    phi -= (0.1) / (scaleFactor);
                    CalcPov();
                    break;
                case 3:
                    // Cases 3 and 4 orbit sideways, and here scaleFactor multiplies the step, so a
                    // factor of 5 turns the camera 0.1 radians per call.
                    theta -= (0.02) * (scaleFactor);
                    CalcPov();
                    break;
                case 4:
                    theta += (0.02) * (scaleFactor);
                    CalcPov();
                    break;
                case 5:
                    // Each zoom-in removes a twentieth of the radius, so 20 becomes 19, then
                    // 18.05; the floor of 1.5 keeps the camera from reaching the target.
                    radius -= (radius / 20);
                    if (radius < 1.5)
                        radius = 1.5;
                    CalcPov();
                    break;
                case 6:
                    // Each zoom-out adds a twentieth, so 20 becomes 21; the cap of 500 keeps the
                    // origin well inside the 1024 far plane set in BaseGraphics.
                    radius += (radius / 20);
                    if (radius > 500.0)
                        radius = 500.0;
                    CalcPov();
                    break;
                case 7:
                    ResetCamera(0, 0, 20);
                    break;
            }            
            // This runs after every event, so cameraMatrix always matches the current pov.
            this.cameraMatrix = Matrix4.LookAt(pov, target, up);
            return cameraMatrix;
        }
        /// <summary>
        /// Resets the camera to the given position, theta angle, phi angle.
        /// </summary>
        /// <param name="t">New theta angle.</param>
        /// <param name="p">New phi angle.</param>
        /// <param name="rad">New position.</param>
        public void ResetCamera(double t =0, double p=0, double rad=20)
        {
            theta = t;
            phi = p;
            radius = rad;
            // Only the upper bound is applied here, so a radius below 1.5 given to ResetCamera is
            // kept.
            if (radius > 500.0)
                radius = 500.0;
            CalcPov();
            // Event 0 hits no case, so this call only rebuilds cameraMatrix from the new pov.
            MoveCamera(0, 1);
        }


        public void ZoomTofitCamera()
        {
            // Moves to a fixed distance of 8 and keeps the current theta and phi.
            radius = 8;
            if (radius > 500.0)
                radius = 500.0;
            CalcPov();
            MoveCamera(0, 1);
        }
        /// <summary>
        /// Calculates the point of view from given position, theta, phi, radius.
        /// </summary>
        private void CalcPov()
        {
            // Spherical to Cartesian, with the horizontal reach scaled by cos(phi): radius 20,
            // theta 0, phi 0 gives (0, 0, 20), and theta pi/2 with phi 0 gives (20, 0, 0).
            pov.X = (float)(radius * Math.Sin(theta) * Math.Cos(phi));
            pov.Y = (float)(radius * Math.Sin(phi));
            pov.Z = (float)(radius * Math.Cos(theta) * Math.Cos(phi));
        }
    }
}
