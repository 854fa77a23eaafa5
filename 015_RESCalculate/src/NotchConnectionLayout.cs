/*
 * Lays out the screws at a notch as n1 rows of n2 screws, starting a1CG from the edge and centred
 * across the width. StartCalcConnectionLayout must keep its order: spacings first, then the usable
 * area, which sets the width limit for n2, then the count, then the coordinates.
 */
using RES.Calculate;
using System;
using System.Collections.Generic;
using System.Linq;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace RES.Calculate
{
    public class NotchConnectionLayout : ConnectionLayout
    {

        public double lagrange_n2;
        public double max_n2;
        public int n1;
        public int n2;
        public int _n;

        private double weight1 = 0.3;
        private double weight2 = 0.3;

        public NotchConnectionLayout()
        {
            screwsCoordinates = new List<Point>();
        }

        public void StartCalcConnectionLayout(MemberRES member, ProductDORVADEX product, int nScrew)
        {
            EdgesCalculation((double)product.screw_diam.d);
            ReinforcementAreaCalculation(member);
            NumberReinforcementScrewsCalculation(nScrew);
            CoordinatesEvaluation();
        }

        /// <summary>
        /// n2 blends the square root of n with the most screws that fit across l2, and is capped by
        /// that maximum. For example, n 10, l2 100 and a2 40 give n2 3, n1 4 and _n 12.
        /// </summary>
        private void NumberReinforcementScrewsCalculation(int n)
        {
            lagrange_n2 = Math.Ceiling(weight1 * Math.Ceiling(Math.Sqrt(n)) + (weight2 * Math.Ceiling(1 + l2/a2)));
            max_n2 = Math.Ceiling(1 + l2 / a2);
            n2 = (int)Math.Min(lagrange_n2, max_n2);
            n1 = (int)Math.Ceiling(n / (double)n2);
            _n = n1 * n2;
        }

        private void CoordinatesEvaluation()
        {
            double x0 = a1CG;
            double y0 = -(a2 * (n2 - 1)) / 2;

            for (int i = 0; i < n1; i++)
            {
                for (int j = 0; j < n2; j++)
                {
                    double x = x0 + i * a1;
                    double y = y0 + j * a2;
                    screwsCoordinates.Add(new Point(x, y));
                }
            }
        }

        private void ReinforcementAreaCalculation(MemberRES member)
        {
            l1 = member.height - a1CG;
            l2 = member._base - 2 * a2CG;
        }
    }
}
