/*
 * Draws a dimension mark between two points by passing the stored offset distance, direction and
 * angle to the Geometry helper.
 */
using OpenTK;
using CommonGraphics;

namespace Screws.Graphics3D
{
    class Quote : Element
    {
        internal float distance { get; set; }

        public Quote(float d)
        {
            distance = d;
        }

        internal void DrawQuote(Vector3 startPoint, Vector3 endPoint, string direction, int angle = 0)
        {
            generalGeom.DrawQuote(startPoint, endPoint, distance, direction, angle);
        }
    }
}
