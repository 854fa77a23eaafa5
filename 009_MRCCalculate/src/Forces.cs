/*
 * Computes the share of a torsional moment and two shear forces carried by one fastener at a given
 * coordinate. InitializePolarMoment must run first over the whole coordinate set, because it fills
 * the static polarMoment that every instance shares and that EvaluateForces divides by. The moment
 * force grows with the fastener's distance r from the origin and is split into components using
 * the position angle. Those components are then added to the shear share per fastener, and ftot
 * and alpha give the size and angle of the resultant.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using DORVADEX.Project;

namespace MRC.Calculate
{
    public class Forces
    {
        /// <summary>
        /// Static, so a single value is shared by every Forces instance and is replaced each time
        /// InitializePolarMoment runs.
        /// </summary>
        [JsonProperty]
        static double polarMoment;
        public double x;
        public double y;
        public int alignX;
        public int alignY;
        public double r;
        public double alpha;
        public double fm;
        public double fm_90;
        public double fm_0;
        public double fv;
        public double fh;
        public double ftot;

        internal void EvaluateForces(Coordinate coordinate, double[] inputForces, int nsp, int ntot)
        {
            // The array is read as [0] moment, [1] horizontal shear, [2] vertical shear, so the
            // index order differs from the order of these locals.
            double mt = inputForces[0];
            double fz = inputForces[2];
            double fy = inputForces[1];

            x = coordinate.X;
            y = coordinate.Y;
            alignX = coordinate.align_x;
            alignY = coordinate.align_y;

            // r is the distance from the origin, so the moment force is zero for a fastener
            // sitting at the origin.
            r = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
            // A zero r would make sin and cos 0/0, so the origin case takes the else branch, which
            // has no moment term.
            if (r != 0)
            { 
                double sin = y / r;
                double cos = x / r;

                // Example: mt = 1000, r = 50, polarMoment = 10000, nsp = 2 gives fm = 2.5.
                fm = mt * r / polarMoment / nsp;
                // The moment force acts at right angles to the radius, so its vertical part uses
                // cos and its horizontal part uses sin.
                fm_90 = fm * cos;
                fm_0 = fm * sin;
                // Shear forces are shared evenly over nsp * ntot fasteners.
                fv = fz / (nsp * ntot);
                fh = fy / (nsp * ntot);

                ftot = Math.Sqrt(Math.Pow(fv + fm_90, 2) + Math.Pow(fh + fm_0, 2));
                // Acos returns an angle between 0 and 180 degrees, measured from the horizontal
                // resultant component.
                alpha = Math.Acos((fh + fm_0) / ftot) * 180 / Math.PI;
            }
            else
            {
                fm = 0;
                fm_90 = 0;
                fm_0 = 0;
                fv = fz / (nsp * ntot);
                fh = fy / (nsp * ntot);
                ftot = Math.Sqrt(Math.Pow(fv, 2) + Math.Pow(fh, 2));
                // When both shears are zero, ftot is 0 and fh/ftot would be NaN, so alpha is set
                // to 0.
                alpha = ftot != 0 ? Math.Acos(fh / ftot) * 180 / Math.PI : 0;
            }
        }

        internal static void InitializePolarMoment(Coordinate[] coord)
        {
            // Sum of x² + y² over all coordinates, the polar moment of the fastener positions
            // about the origin.
            polarMoment = coord.Sum(c => Math.Pow(c.X, 2) + Math.Pow(c.Y, 2));
        }
    }
}
