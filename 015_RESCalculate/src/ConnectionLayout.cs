/*
 * Places the reinforcement screws on a grid centred on the origin. Spacings and edge distances
 * come from the diameter, the usable area l1 by l2 comes from the member and the support, and the
 * coordinates come last. StartCalcConnectionLayout keeps this order because the area calculation
 * uses the edge distances.
 */
using RES.Calculate;
using System.Collections.Generic;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace RES.Calculate
{
    public class ConnectionLayout
    {
        public double a1;
        public double a2;
        public double a1CG;
        public double a2CG;
        public double l1;
        public double l2;
        public List<Point> screwsCoordinates;


        public ConnectionLayout()
        {
            screwsCoordinates = new List<Point>();
        }

        public void StartCalcConnectionLayout(MemberRES member, ProductDORVADEX product, Support support, int n0, int n90)
        {
            EdgesCalculation((double)product.screw_diam.d);
            ReinforcementAreaCalculation(member, support);
            CoordinatesEvaluation(n0, n90);
        }

        public void EdgesCalculation(double d)
        {
            a1 = 7 * d;
            a2 = 5 * d;

            a1CG = 10 * d;
            a2CG = 4 * d;
        }

        /// <summary>
        /// Offsets start at minus half the grid span so the grid is symmetric about the origin. For
        /// example, n0 3, n90 2 and d 8 give X −56, 0, 56 and Y −20, 20.
        /// </summary>
        private void CoordinatesEvaluation(int n0, int n90)
        {
            double a1CGResult = -(a1 * (n0 - 1)) / 2;
            double a2CGResult = -(a2 * (n90 - 1)) / 2;

            for (int i = 1; i < n0 + 1; i++)
            {
                for (int j = 1; j < n90 + 1; j++)
                {
                    double x = a1CGResult + (i - 1) * a1;
                    double y = a2CGResult + (j - 1) * a2;
                    screwsCoordinates.Add(new Point(x, y));
                }
            }
        }

        /// <summary>
        /// At an end support a1CG is taken off the support length, and l2 loses a2CG on both sides.
        /// </summary>
        private void ReinforcementAreaCalculation(MemberRES member, Support support)
        {
            if(support.type == SupportType.END_SUPPORT)
            {
                l1 = support.length - a1CG;
            }
            else
            {
                l1 = support.length;
            }
            l2 = member._base - 2 * a2CG;
        }

    }
}
