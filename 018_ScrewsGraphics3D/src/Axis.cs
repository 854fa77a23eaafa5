/*
 * Draws the three coordinate axes as cylinders with cone tips. It also draws two parallel load
 * arrows beyond the end of the Z axis, pointing by the sign of forceZ. All sizes come from the
 * properties, which must be set before DrawElement. The axes use the primary colour, and the
 * arrows use the secondary colour, reset for each arrow.
 */
using OpenTK;
using CommonGraphics;

namespace Screws.Graphics3D
{
    /// <summary>
    /// Classe que define los ejes.
    /// </summary>
    class Axis : Element
    {
        // parámetros para generar el select
        internal float axisLenghtX { get; set; }
        internal float axisLenghtY { get; set; }
        internal float axisLenghtZ { get; set; }
        internal float arrowHeight { get; set; }
        internal float arrowThick { get; set; }
        internal float pace { get; set; }
        internal float axisThick { get; set; }

        internal float forceSpacing { get; set; }
        internal float forceDist { get; set; }
        internal float forceThick { get; set; }
        internal float forceArrowHeight { get; set; }
        internal float forceArrowThick { get; set; }

        internal float offsetX { get; set; }
        internal float offsetZ { get; set; }

        /// <summary>
        /// Each origin is the far end of its axis, where its cone tip is drawn; the X and Z axes
        /// are raised by axisThick in Y.
        /// </summary>
        private Vector3 axisOriginX;
        private Vector3 axisOriginY;
        private Vector3 axisOriginZ;

        
        private Vector3 forceOriginX;
        private Vector3 forceOriginY;
        private Vector3 forceOriginZ;

        internal decimal forceZ,forceX,forceY;
        internal float forceLenght;

        internal Axis()
        {
            // Colores de los ejes y de las flechas
            alpha = 255; r = 0; g = 50; b = 0;
            secondAlpha = 255; secondR = 25; secondG = 25; secondB = 255;
        }

        internal virtual void DrawElement()
        {
            // Define el punto de origen de los ejes
            axisOriginX = new Vector3(axisLenghtX, axisThick, 0.0f);
            axisOriginY = new Vector3(0.0f, axisLenghtY, 0.0f);
            axisOriginZ = new Vector3(0.0f, axisThick, axisLenghtZ);
            
            // Recomputed on every call, so shifts made in the loop never carry into the next draw;
            // the arrows start forceLenght + 0.5 past the Z axis tip.
            Vector3 parcial = new Vector3(0.0f, axisOriginX.Y, axisLenghtZ+forceLenght+0.5f);
            forceOriginZ = parcial;

            // Dibuja los tres ejes
            generalGeom.DrawCylinder(axisOriginX, axisThick, axisLenghtX, 50, "x", alpha, r, g, b);
            generalGeom.DrawCylinder(axisOriginY, axisThick, axisLenghtY, 50, "y", alpha, r, g, b);
            generalGeom.DrawCylinder(axisOriginZ, axisThick, axisLenghtZ, 50, "z", alpha, r, g, b);

            // Define la punta de flecha con la que finalizan los ejes.  ( X )  Y ( Z )
            generalGeom.DrawPyramid(axisOriginX, arrowThick, arrowHeight, 50, "x+", alpha, r, g, b);
            generalGeom.DrawPyramid(axisOriginY, arrowThick, arrowHeight, 50, "y+", alpha, r, g, b);
            generalGeom.DrawPyramid(axisOriginZ, arrowThick, arrowHeight, 50, "z+", alpha, r, g, b);

            // Asiento de las flechas
            forceOriginZ.X += (forceSpacing / 2);
                        
                        
            // X drops by forceSpacing after each arrow, so the first sits at forceSpacing/2 and
            // the second at −forceSpacing/2; with a spacing of 2 they are at 1 and −1.
            for (int i = 0; i < 2; i++)
            {
                // The first arrow gets all channels at zero and the second the constructor's
                // second colour, so the fields end each call as they began.
                if (i == 0)
                {
                    secondB = 0; secondG = 0; secondR = 0;
                }
                else
                {
                    secondB = 255; secondG = 25; secondR = 25;
                }

            

                // Si es negativa dibuja la flecha hacia abajo
                if (forceZ < 0)
                {
                    // A negative force moves the start forward by the arrowhead height, then back
                    // by forceLenght, so the cone pointing to negative Z sits forceLenght from the
                    // shaft start.
                    forceOriginZ.Z += forceArrowHeight;
                    generalGeom.DrawCylinder(forceOriginZ, forceThick, forceLenght, 50, "z", secondAlpha, secondR, secondG, secondB);
                    forceOriginZ.Z -= forceLenght;
                    generalGeom.DrawPyramid(forceOriginZ, forceArrowThick, forceArrowHeight, 50, "z-", secondAlpha, secondR, secondG, secondB);
                    forceOriginZ.Z = parcial.Z;
                }
                else
                {
                    generalGeom.DrawCylinder(forceOriginZ, forceThick, forceLenght, 50, "z", secondAlpha, secondR, secondG, secondB);
                    generalGeom.DrawPyramid(forceOriginZ, forceArrowThick, forceArrowHeight, 50, "z+", secondAlpha, secondR, secondG, secondB);
                }

                

                // Termina el proceso con la primera flecha, posiciona la segunda flecha
                forceOriginZ.X -= forceSpacing;
            }
        }
    }
}
