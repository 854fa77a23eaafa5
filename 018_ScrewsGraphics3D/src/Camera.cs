/*
 * Keeps an orbiting viewpoint as spherical coordinates around the origin and turns it into a
 * LookAt matrix with Y up. Move events change the angles or the distance within limits. CalcPov
 * converts them to a Cartesian position, and MoveCamera rebuilds cameraMatrix from that position.
 * The setters only store values; the position and matrix change only when event 1 to 6,
 * ResetCamera or ZoomTofitCamera runs CalcPov.
 */
using System;
using OpenTK;

namespace Screws.Graphics3D
{
    public class Camera
    {
        public Matrix4 cameraMatrix;

        /// <summary>
        /// Angle around the vertical Y axis, in radians.
        /// </summary>
        double m_theta;
        
        /// <summary>
        /// Elevation above the X-Z plane in radians, held between minus and plus 90 degrees by the
        /// up and down events.
        /// </summary>
        double m_phi;

        /// <summary>
        /// Distance from the target at the origin, held between 1.5 and 500 by the zoom events.
        /// </summary>
        double m_radius;

        Vector3 m_pov;
        Vector3 m_target = Vector3.Zero;
        Vector3 m_up = Vector3.UnitY;

        public Camera()
        {
            ResetCamera(-1.5f, 0.1f, 17);
        }

        public void SetTheta(double t)
        {
            m_theta = t;
        }

        public void SetPhi(double p)
        {
            m_phi = p;
        }

        public void SetRadius(double r)
        {
            m_radius = r;
        }

        public double GetTheta()
        {
            return m_theta;
        }

        public double GetPhi()
        {
            return m_phi;
        }

        public double GetRadius()
        {
            return m_radius;
        }

        private double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }
        private double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        //---------------------------------------------------------------------
        // Execute camera movement
        //---------------------------------------------------------------------
        public Matrix4 MoveCamera(int evento, int scaleFactor=1)
        {

            // Up and down change phi by 0.1 divided by scaleFactor, and left and right change
            // theta by 0.02 times scaleFactor. Zoom scales the radius by 19/20 or 21/20, so 17
            // becomes 16.15 or 17.85. Any other value, such as 0, only rebuilds the matrix from
            // the current position.
            switch (evento)
            {
                case 1:  // Arriba
                    m_phi += 0.1 / scaleFactor;
                    if (m_phi > DegreeToRadian(90))
                    {
                        m_phi = DegreeToRadian(90);
                    }
                    CalcPov();
                    break;
                case 2:  // Abajo
                    m_phi -= 0.1 / scaleFactor;
                    if (m_phi < DegreeToRadian(-90))
                    {
                        m_phi = DegreeToRadian(-90);
                    }
                    CalcPov();
                    break;
                case 3:  // Derecha
                    m_theta -= 0.02 * scaleFactor;
                    CalcPov();
                    break;
                case 4: // Izquierda
                    m_theta += 0.02 * scaleFactor;
                    CalcPov();
                    break;
                case 5:
                    m_radius -= m_radius / 20;
                    if (m_radius < 1.5)
                    {
                        m_radius = 1.5;
                    }
                    CalcPov();
                    break;
                case 6:
                    m_radius += m_radius / 20;
                    if (m_radius > 500)
                    {
                        m_radius = 500;
                    }
                    CalcPov();
                    break;
                case 7:
                    ResetCamera(-1.5f, 0.1f, 17);
                    break;
            }

            cameraMatrix = Matrix4.LookAt(m_pov, m_target, m_up);
            return cameraMatrix;
        }

        /// <summary>
        /// Only the upper radius limit applies here; theta and phi are used as given.
        /// </summary>
        public void ResetCamera(double t = -1.5f, double p = 0.1f, double rad = 17f)
        {
            m_theta = t;
            m_phi = p;
            m_radius = rad;
            if (m_radius > 500)
            {
                m_radius = 500;
            }
            CalcPov();
            // Event 0 matches no case, so this call only rebuilds cameraMatrix from the new
            // position.
            MoveCamera(0);

        }

        public void ZoomTofitCamera()
        {
            m_radius = 8;
            if (m_radius > 500)
            {
                m_radius = 500;
            }
            CalcPov();
            MoveCamera(0);
        }

        //---------------------------------------------------------------------
        // Maps spherical coordinates into cartesian ones
        //---------------------------------------------------------------------
        void CalcPov()
        {
            // With the default theta of −1.5, phi of 0.1 and radius of 17, this gives about
            // (−16.9, 1.7, 1.2): nearly along the negative X axis and slightly above the X-Z
            // plane.
            m_pov.X = (float)(m_radius * Math.Sin(m_theta) * Math.Cos(m_phi));
            m_pov.Y = (float)(m_radius * Math.Sin(m_phi));
            m_pov.Z = (float)(m_radius * Math.Cos(m_theta) * Math.Cos(m_phi));
        }

      
    }
}
