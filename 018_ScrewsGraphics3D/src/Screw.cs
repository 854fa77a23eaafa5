/*
 * Draws one screw lying along the X axis: a shank cylinder, a pointed tip and a head whose shape
 * depends on the head type. The constructor stores the shank centre and derives the head centre
 * center2 from the direction and length. It then draws at once, so a Screw is created during
 * drawing. DrawScrew moves center and center2 in place as it steps between parts.
 */
using System;
using OpenTK;
using CommonGraphics;

namespace Screws.Graphics3D
{
    class Screw : Element
    {
        // Variables necesarias para el cálculo de la geometria de la pieza
        internal float length { get; set; }
        internal Vector3 center;
        internal float radius;
        internal Vector3 center2;
        /// <summary>
        /// Length of the collar under a spherical head, as a multiple of the shaft radius.
        /// </summary>
        private const float tip = 1.8f;
        private string direction;
        private float angle;

        private System.Collections.Generic.List<Vector3> points = new System.Collections.Generic.List<Vector3>();

        // Constructor
        public Screw(Vector3 center, float radius, float length, SCREWS.Project.TypeHead type, string direction, float angle)
        {
            this.direction = direction;
            this.angle = angle;

            // Parámetros
            this.center = center;
            this.radius = radius;

            // Calculo de variables derivadas.
            if (direction.Equals("x+"))
            {
                // For "x+" the head sits length units toward negative X from center, and for "x-"
                // at center itself; any other direction leaves center2.X at zero.
                center2.X = this.center.X - length;
            }
            else if(direction.Equals("x-"))
            {
                center2.X = this.center.X;
            }
            center2.Y = this.center.Y;                
            center2.Z = this.center.Z;

            // Dibujar el tornillo en el sistema de ejes.
            DrawScrew(length, type); 

        }

        /// <summary>
        /// Se van generando muestras de cilindros y conos. El tornillo cónico, cilíndrico o tornillo de rosca es un tipo de tornillo que acaba
        /// en forma de cuña o cono
        /// Se va a utilizar el parámetro tipo de tornillo para generar su geometria.
        /// A cono, cilindro, esfera con textura sup, inf y central
        /// se le pasa el centro, radio, altura, el número de muestras, y el eje sobre el que se va a extender el objeto.
        /// </summary>
        /// <param name="length"></param>
        /// <param name="type"></param>
        public void DrawScrew(float length, SCREWS.Project.TypeHead type)
        {
            // All three types draw the same shank and tip first. For "x-" center moves back by
            // length so the tip lands at the far end. Because center changes in place, each
            // further call moves it again.
            if (type == SCREWS.Project.TypeHead.COUNTERSUNK)
            {
                // Dibujar un tubo con tapas con un semicircunferencia al final
                // llamada a la función base.
                alpha = 255; r = 0; g = 0; b = 0;
                generalGeom.DrawCylinder(center, radius, length, nSample, "x", alpha, r, g, b);
                if(direction.Equals("x-"))
                    center.X -= length;
                // The tip is a cone of one radius, 3.6 radii long; the conical head after it is
                // four radii wide, so for radius 0.1 it measures 0.4 at the base and 0.36 long.
                generalGeom.DrawPyramid(center, radius, 3.6f * radius, nSample, direction, alpha, r, g, b);  // textura en el cilindro

                // Cono en el extremo
                generalGeom.DrawPyramid(center2, radius * 4, 3.6f * radius, nSample, direction, alpha, r, g, b);
            }
            else if (type == SCREWS.Project.TypeHead.HEXAGONAL)
            {
                // Dibujar un tubo con tapas con un semicircunferencia al final
                // llamada a la función base.
                alpha = 255; r = 0; g = 0; b = 0;
                generalGeom.DrawCylinder(center, radius, length, nSample, "x", alpha, r, g, b);
                if (direction.Equals("x-"))
                    center.X -= length;
                generalGeom.DrawPyramid(center, radius, 3.6f * radius, nSample, direction, alpha, r, g, b);  // textura en el cilindro
                
                // Cabeza del tornillo
                if (direction.Equals("x-"))
                    center2.X += radius*2;
                // The head is a cylinder of 6 samples, four radii across and two radii long; the
                // points it returns let DrawCaps close its ends.
                points = generalGeom.DrawCylinder(center2, radius * 4, radius * 2, 6, "x", alpha, g, secondG, b, 0, 0);
                generalGeom.DrawCaps(points, center2, alpha, r, g, b, 0);
            }
            else if (type == SCREWS.Project.TypeHead.ROUND)
            {
                // Dibujar un tubo con tapas con un semicircunferencia al final
                // llamada a la función base.
                alpha = 255; r = 0; g = 0; b = 0;
                generalGeom.DrawCylinder(center, radius, length, nSample, "x", alpha, r, g, b);
                if (direction.Equals("x-"))
                    center.X -= length;
                generalGeom.DrawPyramid(center, radius, 3.6f * radius, nSample, direction, alpha, r, g, b);  // textura en el cilindro

                // Cabeza del tornillo. Esfera
                if (direction.Equals("x+"))
                    center2.X-=radius*2;
                else
                    center2.X += radius*2;
                // The sphere of three radii is centred two radii outside the head position; for
                // radius 1 and "x+" its centre is at center2.X − 2.
                generalGeom.DrawSphere(3 * radius, center2, 0, alpha, r, g, b);

                // Parte del tornillo que queda metido dentro del tablero
                if (direction.Equals("x+"))
                    center2.X += radius*2;
                else
                    center2.X -=((radius*2)-(radius *tip));
                // For radius 1 and "x-", center2 moves +2 and then −0.2, ending 1.8 past its
                // start; for "x+" it returns to its start.
                generalGeom.DrawCylinder(center2, 3*radius, radius * tip, nSample, "x", alpha, r, g, b);  // textura en el cilindro
            }

        }           
    }
}
