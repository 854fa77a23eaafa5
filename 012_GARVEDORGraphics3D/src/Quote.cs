/*
 * Wraps generalGeom.DrawQuote, passing the offset distance set in the constructor along with the
 * caller's points, direction and angle.
 */
using OpenTK;



namespace GARVEDOR.Graphics3D {
    class Quote : Element {
        internal float distance { get; set; }

        public Quote(float d) {
            distance = d;
        }

        internal void DrawQuote(Vector3 startPoint, Vector3 endPoint, string direction, int angle) {
            generalGeom.DrawQuote(startPoint, endPoint, distance, direction, angle);
        }
    }
}
