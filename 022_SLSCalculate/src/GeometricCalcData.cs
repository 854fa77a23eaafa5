using System;
using System.Linq;
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Geometric calculation data.
    /// </summary>
    public class GeometricCalcData
    {
        #region Members
        public double mhcgx;
        public double mhcgy;
        public double mpcgx;
        public double mpcgy;
        public double a2cg;
        public double iz;

        public bool spchk1;
        public bool spchk2;
        public bool spchk3;
        public bool spchk4;
        public bool spchk5;
        public bool spchk6;
        public bool spchk;
        #endregion Members

        /// <summary>
        /// Main calculate method, calculates geometry and geometry flag.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <param name="nftot">Number of fasteners in row 2.</param>
        public void Calculate(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData, int nftot)
        {
            CalculateGeometryData(((MemberSLS)projectData.projectArea.member2)._base, (double)product.screw_diam.d, productData.penetrationLength, nftot);
            CalculateGeometryFlag((ProjectAreaSLS)projectData.projectArea, (double)product.screw_diam.d);
        }

        /// <summary>
        /// Calculates geometry data.
        /// </summary>
        private void CalculateGeometryData(double b2, double d, PenetrationLength penetrationLength, double nftot)
        {
            mhcgx = mhcgy = penetrationLength.id - penetrationLength.lgh / 2 * (1 / Math.Sqrt(2));
            mpcgx = penetrationLength.lgp / 2 * (1 / Math.Sqrt(2));
            mpcgy = penetrationLength.id + mpcgx;
            a2cg = 4.5 * d;
            iz = (b2 - 2 * a2cg) / (nftot - 1);
        }

        /// <summary>
        /// Calculates geometry flag.
        /// </summary>
        /// <remarks>
        /// Values hard-coded since they resemble constraints from Eurocode 5. 
        /// </remarks>
        private void CalculateGeometryFlag(ProjectAreaSLS projectArea, double d)
        {
            double m1Height = ((MemberSLS)projectArea.member1).height;
            double m2Height = ((MemberSLS)projectArea.member2).height;

            spchk1 = (iz >= 5 * d);
            spchk2 = ((mhcgx >= 10 * d) && (mpcgx >= 10 * d));
            spchk3 = ((mhcgy >= 4 * d) && (m1Height - mhcgy >= 4 * d));
            spchk4 = ((mpcgy >= 4 * d) && (m1Height - mpcgy >= 4 * d));
            spchk5 = ((mhcgy >= 4 * d) && (m2Height - mhcgy >= 4 * d));
            spchk6 = ((mpcgy >= 4 * d) && (m2Height - mpcgy >= 4 * d));
            spchk = spchk1 && spchk3 && spchk4 && spchk5 && spchk6;
        }
    }
}
