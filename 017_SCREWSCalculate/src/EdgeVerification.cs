using System;
using System.Collections.Generic;
using System.Linq;

namespace SCREWS.Calculate
{
    //Spacing and edge distances of the screws in one member against the minimum values of member.edge
    public interface IEdgeVerificable
    {
        SpacingVerification spacing { get; }
        EdgeVerification edge3 { get; }
        EdgeVerification edge4 { get; }

        bool SpacingVerification(CalcGeometryData calcGeometryData);
        bool Edge3Verification(CalcGeometryData calcGeometryData);
        bool Edge4Verification(CalcGeometryData calcGeometryData);
    }

    public class SpacingVerification
    {
        public bool spacingParallel_a1Verified;
        public bool spacingPerpendicular_a2Verified;
        /// <summary>
        /// Distances across (x) and along (y) the grain between each two screws (member 2)
        /// </summary>
        public double[][] diff_x;
        public double[][] diff_y;
    }

    public class EdgeVerification
    {
        public double loaded_val;
        public double unloaded_val;
        public bool loadedEdgeVerified;
        public bool unloadedEdgeVerified;
    }

    public abstract class MemberEdgeVerification : IEdgeVerificable
    {
        public SpacingVerification spacing { get; protected set; }
        public EdgeVerification edge3 { get; protected set; }
        public EdgeVerification edge4 { get; protected set; }

        protected MemberEdgeVerification()
        {
            spacing = new SpacingVerification();
            edge3 = new EdgeVerification();
            edge4 = new EdgeVerification();
        }

        public abstract bool SpacingVerification(CalcGeometryData calcGeometryData);

        // The members run through the connection (the project gives them no length): there is no end, so no end distance (a3) to check.
        public bool Edge3Verification(CalcGeometryData calcGeometryData)
        {
            edge3.loadedEdgeVerified = edge3.unloadedEdgeVerified = true;
            return true;
        }

        public abstract bool Edge4Verification(CalcGeometryData calcGeometryData);

        protected bool Edge4(CalcEdge edge, double loaded, double unloaded)
        {
            edge4.loaded_val = loaded;
            edge4.unloaded_val = unloaded;
            edge4.loadedEdgeVerified = Math.Round(loaded, 6) >= Math.Round(edge.edge4t, 6);
            edge4.unloadedEdgeVerified = Math.Round(unloaded, 6) >= Math.Round(edge.edge4c, 6);
            return edge4.loadedEdgeVerified && edge4.unloadedEdgeVerified;
        }
    }

    //Member 1: the grid of system 1, spar along the grain, sper across, centred on the member width
    public class Member1EdgeVerification : MemberEdgeVerification
    {
        public override bool SpacingVerification(CalcGeometryData calcGeometryData)
        {
            CalcEdge edge = calcGeometryData.member1.edge;
            spacing.spacingParallel_a1Verified = calcGeometryData.npar < 2 || Math.Round(calcGeometryData.spar, 6) >= Math.Round(edge.s1, 6);
            spacing.spacingPerpendicular_a2Verified = calcGeometryData.nper < 2 || Math.Round(calcGeometryData.sper, 6) >= Math.Round(edge.s2, 6);
            return spacing.spacingParallel_a1Verified && spacing.spacingPerpendicular_a2Verified;
        }

        public override bool Edge4Verification(CalcGeometryData calcGeometryData)
        {
            double distance = calcGeometryData.member1.width / 2.0 - calcGeometryData.centroid.X;
            return Edge4(calcGeometryData.member1.edge, distance, distance);
        }
    }

    //Member 2: the screws in system 2 (x across the grain, y along it, origin at the centroid)
    public class Member2EdgeVerification : MemberEdgeVerification
    {
        public override bool SpacingVerification(CalcGeometryData calcGeometryData)
        {
            CalcEdge edge = calcGeometryData.member2.edge;
            List<Point> points = calcGeometryData.system2.coordinates;
            int n = points.Count;
            double s1 = Math.Round(edge.s1, 6);
            double s2 = Math.Round(edge.s2, 6);

            spacing.diff_x = new double[n][];
            spacing.diff_y = new double[n][];
            spacing.spacingParallel_a1Verified = true;
            spacing.spacingPerpendicular_a2Verified = true;

            for (int i = 0; i < n; i++)
            {
                spacing.diff_x[i] = new double[n];
                spacing.diff_y[i] = new double[n];
                for (int j = 0; j < n; j++)
                {
                    spacing.diff_x[i][j] = Math.Round(Math.Abs(points[i].X - points[j].X), 6);
                    spacing.diff_y[i][j] = Math.Round(Math.Abs(points[i].Y - points[j].Y), 6);
                    if (i == j)
                    {
                        continue;
                    }
                    // Two screws closer than a1 along and a2 across the grain: the spacing of the direction they line up in is short
                    if (spacing.diff_y[i][j] < s1 && spacing.diff_x[i][j] < s2)
                    {
                        if (spacing.diff_x[i][j] / s2 <= spacing.diff_y[i][j] / s1)
                        {
                            spacing.spacingParallel_a1Verified = false;
                        }
                        else
                        {
                            spacing.spacingPerpendicular_a2Verified = false;
                        }
                    }
                }
            }
            return spacing.spacingParallel_a1Verified && spacing.spacingPerpendicular_a2Verified;
        }

        public override bool Edge4Verification(CalcGeometryData calcGeometryData)
        {
            List<double> x = calcGeometryData.system2.X();
            double half = calcGeometryData.member2.width / 2.0;
            return Edge4(calcGeometryData.member2.edge, half - x.Max(), half + x.Min());
        }
    }
}
