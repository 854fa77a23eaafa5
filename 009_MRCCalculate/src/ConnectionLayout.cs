/*
 * Lays out the screw grid and derives each member's fastener coordinates relative to the group
 * centroid. StartConnectionLayoutEvaluation fills coordinates0 and computes the centroid Xg, Yg.
 * It then builds member1's centred coordinates and member2's coordinates from member1's. Members
 * that should take no distributed forces get null coordinates. Coordinates2Evaluation reads
 * member1.coordinates, so it must run after that array is set.
 */
using System;
using Helper;
using DORVADEX.Project;

namespace MRC.Calculate
{
    public class ConnectionLayout
    {
        public EvalMember member1;
        public EvalMember member2;
        /// <summary>
        /// Created only for DOUBLE connections and stays null for SINGLE.
        /// </summary>
        public EvalMember member3;
        public Coordinate[] coordinates0;
        public double Xg;
        public double Yg;

        public ConnectionLayout(ConnectionType type)
        {
            member1 = new EvalMember();
            member2 = new EvalMember();
            if(type==ConnectionType.DOUBLE)
                member3 = new EvalMember();
        }
        
        public void StartConnectionLayoutEvaluation(BaseDORVADEX data)
        {
            var npar = data.projectArea.layout.nPar;
            var nPerp = data.projectArea.layout.nPerp;
            var np = npar * nPerp;
            var sPar = data.projectArea.layout.sPar;
            var sPerp = data.projectArea.layout.sPerp;
            const int x0 = 0;
            const int y0 = 0;
            var index = 0;
            var area = (ProjectAreaMRC)data.projectArea;
            coordinates0 = new Coordinate[np];
            member1.coordinates = new Coordinate[np];
            member2.coordinates = new Coordinate[np];
            // Rows step along j, sPerp apart, and within each row along i, sPar apart, so index =
            // (j-1)*nPar + (i-1). For example, nPar = 2, nPerp = 2, sPar = 60 and sPerp = 40 give
            // (0,0), (60,0), (0,40), (60,40).
            for (var j = 1; j <= nPerp; j++)
            {
                for (var i = 1; i <= npar; i++)
                {
                    var x1 = x0 + (i - 1) * sPar;
                    var y1 = y0 + (j - 1) * sPerp;
                    // align_x receives the row number j, and align_y receives the column number i.
                    coordinates0[index] = new Coordinate(x1, y1, j, i);
                    index++;
                }
            }
            double xcor = 0, ycor = 0;
            foreach (var coordinate in coordinates0)
            {
                xcor += coordinate.X;
                ycor += coordinate.Y;
            }
            // The centroid of the example grid is (30, 20). If nPar * nPerp is 0, both divisions
            // give NaN.
            Xg = xcor / (npar * nPerp);
            Yg = ycor / (npar * nPerp);
            if (area.connectionType == ConnectionType.SINGLE)
            {
                if (area.member1.material.group.Equals(Helper.Helper.getWords("931")) && area.member2.material.group.Equals(Helper.Helper.getWords("931")))
                {
                    member1.coordinates = Coordinates1Evaluation();
                    member2.coordinates = Coordinates2Evaluation(area);
                }
                else
                {
                    // member2 is derived from member1 before member1 is cleared. The null
                    // therefore only removes member1 from force distribution.
                    member1.coordinates = Coordinates1Evaluation();
                    member2.coordinates = Coordinates2Evaluation(area);
                    member1.coordinates = null;
                }
            }
            else
            {
                member1.coordinates = Coordinates1Evaluation();
                member2.coordinates = Coordinates2Evaluation(area);
                // In DOUBLE connections member3 shares member1's array rather than holding a copy.
                // Both are set to null when member1 is in group 932. When member2 is in group 932,
                // only member2's coordinates are cleared.
                if (area.member1.material.group.Equals(Helper.Helper.getWords("932")))
                {
                    member1.coordinates = null; member3.coordinates = null;
                }
                else if(area.member2.material.group.Equals(Helper.Helper.getWords("932")))
                {
                    member2.coordinates = null; member3.coordinates = member1.coordinates;
                }
                else
                {
                    member3.coordinates = member1.coordinates;
                }
                
            }
        }

        /// <summary>
        /// Shifts every grid point by the centroid while keeping the align values, so the example
        /// becomes (-30,-20), (30,-20), (-30,20), (30,20).
        /// </summary>
        public Coordinate[] Coordinates1Evaluation()
        {
            var i = 0;
            var xy2G = new Coordinate[coordinates0.Length];
            foreach (var coordinate in coordinates0)
            {
                xy2G[i] = new Coordinate(coordinate.X - Xg, coordinate.Y - Yg, coordinate.align_x, coordinate.align_y);
                i++;
            }
            return xy2G;
        }

        /// <summary>
        /// At 90 degrees each (X, Y) becomes (-Y, X) and the align values swap, so (-30,-20)
        /// becomes (20,-30). Otherwise X is mirrored and (-30,-20) becomes (30,-20). This method
        /// throws if member1.coordinates is null.
        /// </summary>
        public Coordinate[] Coordinates2Evaluation(ProjectAreaMRC area)
        {
            var i = 0;
            var xy2G = new Coordinate[member1.coordinates.Length];
            foreach (var coordinate in member1.coordinates)
            {
                if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90)
                {
                    xy2G[i] = new Coordinate(-coordinate.Y, coordinate.X, coordinate.align_y, coordinate.align_x);
                }
                else
                {
                    xy2G[i] = new Coordinate(-coordinate.X, coordinate.Y, coordinate.align_x, coordinate.align_y);
                }
                i++;
            }
            return xy2G;
        }
    }

    /// <summary>
    /// Holds one point and two integer alignment indexes.
    /// </summary>
    public class Coordinate
    {
        public double X;
        public double Y;
        public int align_x;
        public int align_y;

        public Coordinate(double x, double y, int al_x, int al_y)
        {
            X = x;
            Y = y;
            align_x = al_x;
            align_y = al_y;
        }
    }
}
