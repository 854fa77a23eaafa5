/*
 * Computes, for each force point of a connection, the ratio of each actual spacing, end distance
 * and face distance to a minimum value that depends on d, load angle, density rho_k and
 * predrilling, then checks that every ratio is at least 1. StartSpacingAndEdgesCalculation must
 * run first. It has VariablesDefinition derive n_tot and the spacings a1 and a2 from the forces,
 * sizes edges to n_tot, and fills one Edge per force, recomputing minimumEdges for each force's
 * angle. StartEdgesAndSpacingVerification then reads the stored edges array.
 */
using System;
using CalculatorHelper;
using GALDAVO.Data;
using Helper;

namespace MRC.Calculate
{
    public class SpacingAndEdgesDistances
    {
        #region Global_Variables
        /// <summary>
        /// Number of forces, which sets the length of edges.
        /// </summary>
        public int n_tot;
        /// <summary>
        /// Stays PositiveInfinity when all forces share one alignY, which makes every edge10
        /// infinite so it never fails the check.
        /// </summary>
        public double a1; // distance between two forces with different alignY
        /// <summary>
        /// Likewise stays PositiveInfinity when all forces share one alignX, making edge11
        /// infinite.
        /// </summary>
        public double a2; // distance between two forces with different alignX

        /// <summary>
        /// Largest alignY among the forces, never below 0 because the search starts from 0.
        /// </summary>
        public double n_align_2;
        /// <summary>
        /// Overwritten for each force during evaluation, so after the loop it holds the minima for
        /// the last force only.
        /// </summary>
        public EC5_MinimumSpacingAndEdges minimumEdges;
        #endregion

        public SpacingAndEdgesDistances() { }

        /// <summary>
        /// Precondition: forces must be non-empty, since VariablesDefinition reads forces[0]. l is
        /// added to each x to get the end distance, and h is split in half around y = 0 to get both
        /// face distances.
        /// </summary>
        public void StartSpacingAndEdgesCalculation(DORVADEX.Project.MemberMRC member, Forces[] forces, double d, double l, double h, bool predrill)
        {
            VariablesDefinition(forces);
            // Allocated after VariablesDefinition so its length matches n_tot; the evaluation
            // writes edges[i] in force order.
            edges = new Edge[n_tot];

            SpacingAndEdgesDistancesEvaluation(forces, l, h, d, member.material.rho_k, predrill);
        }

        /// <summary>
        /// Returns false at the first ratio below 1 on any edge. Ratios exactly 1 or infinite pass,
        /// so the endDistance set to 1 for middle angles never fails. Needs edges filled by
        /// StartSpacingAndEdgesCalculation first.
        /// </summary>
        public bool StartEdgesAndSpacingVerification()
        {
            foreach (Edge e in edges)
            {
                if (e.edge10 < 1)
                    return false;
                if (e.edge11 < 1)
                    return false;
                if (e.endDistance < 1)
                    return false;
                if (e.edge_y_bottom < 1)
                    return false;
                if (e.edge_y_top < 1)
                    return false;
            }
            return true;
        }

        private void SpacingAndEdgesDistancesEvaluation(Forces[] forces, double l, double h, double d, double rho_k, bool predrill)
        {
            int i = 0;
            foreach (Forces f in forces)
            {
                Edge newEdge = new Edge();
                newEdge.x = f.x;
                newEdge.y = f.y;

                // Mirrors the force angle: a in 0..180 becomes 180 - a (30 → 150), and a in (180,
                // 360] becomes 540 - a (270 → 270). Angles outside 0..360 leave alpha_EC5 at its
                // default 0.
                double a = f.alpha;
                if (a >= 0 && a <= 180)
                {
                    newEdge.alpha_EC5 = 180 - a;
                }
                else if (a > 180 && a <= 360)
                {
                    newEdge.alpha_EC5 = 180 + (360 - a);
                }

                // edge_x measures from the point to the end at x = -l (x = -40, l = 100 gives 60);
                // the y distances are to the faces at y = -h/2 and y = +h/2.
                newEdge.edge_x = newEdge.x + l;
                newEdge.edge_y_minus = (h / 2) + newEdge.y;
                newEdge.edge_y_plus = (h / 2) - newEdge.y;

                // Must precede the ratios below, which all read the minima just computed for this
                // force's angle.
                MinimumEdgesEvaluation(d, newEdge.alpha_EC5, rho_k, predrill);

                // The same global a1 and a2 are used for every force; only the minimum they are
                // divided by changes with angle.
                newEdge.edge10 = a1 / minimumEdges.a1EC5;
                newEdge.edge11 = a2 / minimumEdges.a2EC5;

                // Angles 0..90 divide by a3tEC5 and 270..360 by a3cEC5; angles in between get 1
                // and so always pass.
                if (newEdge.alpha_EC5 >= 0 && newEdge.alpha_EC5 <= 90)
                {
                    newEdge.endDistance = newEdge.edge_x / minimumEdges.a3tEC5;
                }
                else if (newEdge.alpha_EC5 >= 270 && newEdge.alpha_EC5 <= 360)
                {
                    newEdge.endDistance = newEdge.edge_x / minimumEdges.a3cEC5;
                }
                else
                {
                    newEdge.endDistance = 1;
                }

                // Face ratios use a4tEC5 up to 180 and a4cEC5 above it; an angle outside 0..360
                // yields 0, which fails verification.
                if (newEdge.alpha_EC5 >= 0 && newEdge.alpha_EC5 <= 180)
                {
                    newEdge.edge_y_bottom = newEdge.edge_y_minus / minimumEdges.a4tEC5;
                }
                else if (newEdge.alpha_EC5 > 180 && newEdge.alpha_EC5 <= 360)
                {
                    newEdge.edge_y_bottom = newEdge.edge_y_minus / minimumEdges.a4cEC5;
                }
                else
                {
                    newEdge.edge_y_bottom = 0;
                }

                if (newEdge.alpha_EC5 >= 0 && newEdge.alpha_EC5 <= 180)
                {
                    newEdge.edge_y_top = newEdge.edge_y_plus / minimumEdges.a4tEC5;
                }
                else if (newEdge.alpha_EC5 > 180 && newEdge.alpha_EC5 <= 360)
                {
                    newEdge.edge_y_top = newEdge.edge_y_plus / minimumEdges.a4cEC5;
                }
                else
                {
                    newEdge.edge_y_top = 0;
                }

                edges[i] = newEdge;
                i++;
            }
        }

        /// <summary>
        /// Replaces minimumEdges with values from d, the angle in degrees (converted to radians for
        /// the trig terms), rho_k and predrill. For d ≤ 6 the formula set is chosen by predrill and
        /// then rho_k. For larger d it is chosen by angle ranges, and the unused member of each t/c
        /// pair is 0.
        /// </summary>
        private void MinimumEdgesEvaluation(double d, double alpha, double rho_k, bool predrill)
        {
            double newAlpha = Helper.Helper.DegreeToRadian(alpha);

            minimumEdges = new EC5_MinimumSpacingAndEdges();
            if (d <= 6)
            {
                if (predrill)
                {
                    minimumEdges.a1EC5 = (4 + Math.Abs(Math.Cos(newAlpha))) * d;
                    minimumEdges.a2EC5 = (3 + Math.Abs(Math.Sin(newAlpha))) * d;
                    minimumEdges.a3tEC5 = (7 + 5 * Math.Cos(newAlpha)) * d;
                    minimumEdges.a3cEC5 = 7 * d;
                    // Below 5 a smaller sine factor is used for a4tEC5 than for 5 ≤ d ≤ 6.
                    if (d < 5)
                    {
                        minimumEdges.a4tEC5 = (3 + 2 * Math.Sin(newAlpha)) * d;
                    }
                    else
                    {
                        minimumEdges.a4tEC5 = (3 + 4 * Math.Sin(newAlpha)) * d;
                    }
                    minimumEdges.a4cEC5 = 3 * d;
                }
                else
                {
                    // Example with d = 4, rho_k = 350, alpha = 0: a1 = (5+5)·4 = 40, a2 = 20, a3t
                    // = 15·4 = 60, a3c = 40, a4t = 20, a4c = 20.
                    if (rho_k <= 420)
                    {
                        if (d < 5)
                        {
                            minimumEdges.a1EC5 = (5 + 5 * Math.Abs(Math.Cos(newAlpha))) * d;
                        }
                        else
                        {
                            minimumEdges.a1EC5 = (5 + 7 * Math.Abs(Math.Cos(newAlpha))) * d;
                        }
                        minimumEdges.a2EC5 = 5 * d;
                        minimumEdges.a3tEC5 = (10 + 5 * Math.Cos(newAlpha)) * d;
                        minimumEdges.a3cEC5 = 10 * d;
                        if (d < 5)
                        {
                            minimumEdges.a4tEC5 = (5 + 2 * Math.Sin(newAlpha)) * d;
                        }
                        else
                        {
                            minimumEdges.a4tEC5 = (5 + 5 * Math.Sin(newAlpha)) * d;
                        }
                        minimumEdges.a4cEC5 = 5 * d;
                    }
                    else if (rho_k >= 420)
                    {
                        minimumEdges.a1EC5 = (7 + 8 * Math.Abs(Math.Cos(newAlpha))) * d;
                        minimumEdges.a2EC5 = 7 * d;
                        minimumEdges.a3tEC5 = (15 + 5 * Math.Cos(newAlpha)) * d;
                        minimumEdges.a3cEC5 = 15 * d;
                        if (d < 5)
                        {
                            minimumEdges.a4tEC5 = (7 + 2 * Math.Sin(newAlpha)) * d;
                        }
                        else
                        {
                            minimumEdges.a4tEC5 = (7 + 5 * Math.Sin(newAlpha)) * d;
                        }
                        minimumEdges.a4cEC5 = 7 * d;
                    }
                    else
                    {
                        minimumEdges.a1EC5 = 0;
                        minimumEdges.a2EC5 = 0;
                        minimumEdges.a3tEC5 = 0;
                        minimumEdges.a3cEC5 = 0;
                        minimumEdges.a4tEC5 = 0;
                        minimumEdges.a4cEC5 = 0;
                    }
                }
            }
            else
            {
                // For larger d, a1 and a2 are set only when alpha lies within 0..360.
                if (alpha >= 0 && alpha <= 360)
                {
                    minimumEdges.a1EC5 = (4 + Math.Abs(Math.Cos(newAlpha))) * d;
                    minimumEdges.a2EC5 = 4 * d;
                }
                else
                {
                    minimumEdges.a1EC5 = 0;
                    minimumEdges.a2EC5 = 0;
                }

                // Ranges are tested in order, so boundary angles such as 90 take the earlier
                // branch. With d = 10 and alpha = 0, a3tEC5 = max(70, 80) = 80.
                if (alpha >= -90 && alpha <= 90)
                {
                    minimumEdges.a3tEC5 = Math.Max(7 * d, 80);
                    minimumEdges.a3cEC5 = 0;
                }
                else if (alpha >= 90 && alpha < 150)
                {
                    minimumEdges.a3tEC5 = 0;
                    minimumEdges.a3cEC5 = (1 + 6 * Math.Sin(newAlpha)) * d;
                }
                else if (alpha >= 150 && alpha < 210)
                {
                    minimumEdges.a3tEC5 = 0;
                    minimumEdges.a3cEC5 = 4 * d;
                }
                else if (alpha >= 210 && alpha < 270)
                {
                    minimumEdges.a3tEC5 = 0;
                    minimumEdges.a3cEC5 = (1 + 6 * Math.Abs(Math.Sin(newAlpha))) * d;
                }
                else
                {
                    minimumEdges.a3tEC5 = 0;
                    minimumEdges.a3cEC5 = Math.Max(7 * d, 80);
                }

                if (alpha >= 0 && alpha <= 180)
                {
                    // With d = 10: at alpha = 90 this gives max(40, 30) = 40; at alpha = 0 the 3·d
                    // floor of 30 applies.
                    minimumEdges.a4tEC5 = Math.Max((2 + 2 * Math.Sin(newAlpha)) * d, 3 * d);
                    minimumEdges.a4cEC5 = 0;
                }
                else if (alpha >= 180 && alpha <= 360)
                {
                    minimumEdges.a4tEC5 = 0;
                    minimumEdges.a4cEC5 = 3 * d;
                }
                else
                {
                    minimumEdges.a4tEC5 = 0;
                    minimumEdges.a4cEC5 = 0;
                }

            }
        }

        /// <summary>
        /// Sets a1 to the x gap between forces[0] and the first later force with a different
        /// alignY, and a2 to the y gap to the first with a different alignX. Example: forces at
        /// (0,0,alignY 1), (0,40,alignY 1), (60,0,alignY 2) give a1 = 60.
        /// </summary>
        private void VariablesDefinition(Forces[] forces)
        {
            n_tot = forces.Length;
            a1 = double.PositiveInfinity;
            a2 = double.PositiveInfinity;

            double oldAlign = forces[0].alignY;
            for (int count = 1; count < forces.Length; count++)
            {
                if (forces[count].alignY != oldAlign)
                {
                    a1 = Math.Abs(forces[0].x - forces[count].x);
                    break;
                }
            }


            double valueMax = 0;
            for (int i = 0; i < forces.Length; i++)
            {
                if (valueMax < forces[i].alignY)
                {
                    valueMax = forces[i].alignY;
                }
            }

            n_align_2 = valueMax;


            double oldAlign_X = forces[0].alignX;
            for (int count = 1; count < forces.Length; count++)
            {
                if (forces[count].alignX != oldAlign_X)
                {
                    a2 = Math.Abs(forces[0].y - forces[count].y);
                    break;
                }
            }
        }

        #region EC5_UE
        /// <summary>
        /// Per-force results: position, converted angle, raw distances to the end and both faces,
        /// and the ratio fields read by verification, where 1 or more passes.
        /// </summary>
        public class Edge
        {
            public double x;
            public double y;
            public double alpha_EC5;
            public double edge_x;
            public double edge_y_plus;
            public double edge_y_minus;
            public double endDistance;
            public double edge_y_bottom;
            public double edge_y_top;
            //object added for MRC verification
            public double edge10;
            public double edge11;
        }

        /// <summary>
        /// Minimum spacings (a1, a2), end distances (a3t, a3c) and face distances (a4t, a4c) for
        /// one angle; the evaluation picks t or c by angle range.
        /// </summary>
        public class EC5_MinimumSpacingAndEdges
        {
            public double a1EC5;
            public double a2EC5;
            public double a3tEC5;
            public double a3cEC5;
            public double a4tEC5;
            public double a4cEC5;
        }
        #endregion

        /// <summary>
        /// Null until StartSpacingAndEdgesCalculation runs, so verification before that throws.
        /// </summary>
        public Edge[] edges;
    }
}
