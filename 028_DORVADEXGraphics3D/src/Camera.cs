/*
 * Keeps an orbit around the origin in spherical coordinates: theta turns around the vertical Y
 * axis, phi tilts up or down and radius is the distance. CalcPov turns these three values into the
 * eye position. MoveCamera then rebuilds cameraMatrix as a look-at from that position to the
 * origin with Y up. A change therefore reaches the matrix only after CalcPov and MoveCamera have
 * both run, which the moving cases of MoveCamera, ResetCamera and ZoomTofitCamera do.
 */
using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace DORVADEX.Graphics3D
{

    /// <summary>A camera that orbit around an object</summary>
    public class Camera
    {
        Vector3 target = Vector3.Zero;
        Vector3 up = Vector3.UnitY;

        /// <summary>
        /// Public so callers can pass it by ref to GL.LoadMatrix; only MoveCamera assigns it.
        /// </summary>
        public Matrix4 cameraMatrix;
        /// <summary>
        /// Theta and phi are in radians; radius is in scene units.
        /// </summary>
        double theta, phi, radius;

        Vector3 pov;

        /// <summary>Create a camera with default position</summary>
        public Camera()
        {
            ResetCamera(0.75, 0.45, 18);
        }

        /// <summary>
        /// The setters store the value only; pov and cameraMatrix stay unchanged until CalcPov
        /// runs.
        /// </summary>
        public void SetTheta(double t)
        {
            theta = t;
        }
        public void SetPhi(double p)
        {
            phi = p;
        }
        public void SetRadius(double r)
        {
            radius = r;
        }
        public double GetTheta()
        {
            return theta;
        }
        public double GetPhi()
        {
            return phi;
        }
        public double GetRadius()
        {
            return radius;
        }

        private double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        private double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        /// <summary>Move the camera</summary>
        public Matrix4 MoveCamera(int evento, int scaleFactor = 1)
        {
            switch (evento)
            {
                case 1:
                    phi += 0.1 / scaleFactor;
                    if (phi > DegreeToRadian(90))
                        phi = DegreeToRadian(90);
                    CalcPov();
                    break;

                case 2:
                    phi -= 0.1 / scaleFactor;
                    if (phi < DegreeToRadian(-90))
                        phi = DegreeToRadian(-90);
                    CalcPov();
                    break;

                case 3:
                    theta -= 0.02 * scaleFactor;
                    CalcPov();
                    break;

                case 4:
                    theta += 0.02 * scaleFactor;
                    CalcPov();
                    break;

                case 5:
                    radius -= radius / 20;
                    if (radius < 1.5)
                        radius = 1.5;
                    CalcPov();
                    break;

                case 6:
                    radius += radius / 20;
                    if (radius > 500)
                        radius = 500;
                    CalcPov();
                    break;

                case 7:
                    ResetCamera(0.75, 0.45, 18);
                    break;
            }

            // This runs for every code, so any code outside 1 to 7, such as 0, only rebuilds the
            // matrix from the current pov without calling CalcPov.
            cameraMatrix = Matrix4.LookAt(pov, target, up);
            return cameraMatrix;
        }

        /// <summary>Reset the camera at default position</summary>
        public void ResetCamera(double t = 0.75, double p = 0.45, double rad = 18)
        {
            theta = t;
            phi = p;
            radius = rad;
            if (radius > 500)
                radius = 500;
            CalcPov();

            // Code 0 matches no case, so this only builds cameraMatrix from the pov just computed.
            MoveCamera(0);
        }

        /// <summary>
        /// Sets a fixed radius of 8 and keeps the current theta and phi.
        /// </summary>
        public void ZoomTofitCamera()
        {
            radius = 8;
            if (radius > 500)
                radius = 500;
            CalcPov();

            MoveCamera(0);
        }

        /// <summary>
        /// Standard spherical to Cartesian conversion: with theta 0 and phi 0 the eye is on +Z,
        /// growing theta swings it toward +X, and growing phi lifts it toward +Y.
        /// </summary>
        private void CalcPov()
        {
            pov.X = (float)(radius * Math.Sin(theta) * Math.Cos(phi));

            pov.Y = (float)(radius * Math.Sin(phi));
            
            pov.Z = (float)(radius * Math.Cos(theta) * Math.Cos(phi));
        }
    }
}
