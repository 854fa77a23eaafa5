using System;
using System.Linq;
using CalculatorHelper;
using DORVADEX.Project;
using DORVADEX.CalcClasses;
using Helper;

namespace SLS.Calculate
{
    /// <summary>
    /// Contains all SLS result data.
    /// </summary>
    public class ResultDataSLS : ResultData
    {
        public Strength strength;
        public int nftot;
        public GeometricCalcData geometry;
        public EfficiencyFactors efficiencyFactors;
        public AxialCapacityFastener axialCapacityFastener;
        public LateralLoadBearingCapacityFasteners lateralLoadBearingCapacityFasteners;
        public ConnectionCapacity connectionCapacity;
        public ShearResistance shearResistance;
        public UtilizationFactors utilizationFactors;

        /// <summary>
        /// Constructor, instantiates all objects.
        /// </summary>
        public ResultDataSLS()
        {
            strength = new Strength();
            geometry = new GeometricCalcData();
            efficiencyFactors = new EfficiencyFactors();
            axialCapacityFastener = new AxialCapacityFastener();
            lateralLoadBearingCapacityFasteners = new LateralLoadBearingCapacityFasteners();
            connectionCapacity = new ConnectionCapacity();
            shearResistance = new ShearResistance();
            utilizationFactors = new UtilizationFactors();
        }

        /// <summary>
        /// Calculates the strength of the connection.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productDependantData">Product dependant data.</param>
        public void CalculateStrength(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productDependantData)
        {
            strength.Calculate(projectData, product, productDependantData.penetrationLength);
        }

        /// <summary>
        /// Calculates geometry.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        public void CalculateGeometry(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData)
        {
            geometry.Calculate(projectData, product, productData, nftot);
        }

        /// <summary>
        /// Calculates efficiency factors.
        /// </summary>
        public void CalculateEfficiencyFactors()
        {
            efficiencyFactors.Calculate(nftot);
        }

        /// <summary>
        /// Calculates axial capacity of fastener.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="designFactors">Design factors.</param>
        /// <param name="penetrationLength">Penetration length (Ld).</param>
        public void CalculateAxialCapacityFastener(BaseDORVADEX projectData, ProductDORVADEX product, DesignFactors designFactors, PenetrationLength penetrationLength)
        {
            double rhok = Math.Min(projectData.projectArea.member1.material.rho_k, projectData.projectArea.member2.material.rho_k);
            axialCapacityFastener.Calculate(((ProjectAreaSLS)projectData.projectArea).screwArrangement, product, rhok, designFactors.psidc, strength, efficiencyFactors, penetrationLength);
        }

        /// <summary>
        /// Calculates lateral load bearing capacity of fastener.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="designFactors">Design factors.</param>
        public void CalculateLoadBearingCapacityFastener(BaseDORVADEX projectData, ProductDependantDataSLS productData, ProductDORVADEX product, DesignFactors designFactors)
        {
            int psires = ((ProjectAreaSLS)projectData.projectArea).ropeEffect ? 1 : 0;
            double def = (double)product.screw_diam.d_eff;
            double faxrkef = axialCapacityFastener.faxrkef;
            lateralLoadBearingCapacityFasteners.Calculate(def, productData.penetrationLength, strength, designFactors.psidc, psires, faxrkef);
        }

        /// <summary>
        /// Calculates connection capacity.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        public void CalculateConnectionCapacity(BaseDORVADEX projectData)
        {
            int sp = ((ProjectAreaSLS)projectData.projectArea).screwArrangement.Equals(ScrewArrangement.SINGLE_SLANTED_SCREW) ? 1 : 2;
            double faxrdef = axialCapacityFastener.faxrdef;
            double fvrd = lateralLoadBearingCapacityFasteners.fvrd;
            connectionCapacity.Calculate(sp, faxrdef, fvrd, nftot);
        }

        /// <summary>
        /// Calculates shear resistance.
        /// </summary>
        /// <param name="fvk">Shear load bearing capacity.</param>
        /// <param name="designFactors">Design factors.</param>
        public void CalculateShearResistance(double fvk, DesignFactors designFactors)
        {
            shearResistance.Calculate(fvk, designFactors.psidw2);
        }

        /// <summary>
        /// Calculates utilization factors.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <param name="designLoads">Designloads.</param>
        public void CalculateUtilizationFactors(BaseDORVADEX projectData, ProductDependantDataSLS productData, DesignLoads designLoads)
        {
            utilizationFactors.Calculate((ProjectAreaSLS)projectData.projectArea, productData.penetrationLength, designLoads, connectionCapacity, shearResistance.fvd);
        }

        /// <summary>
        /// Calculates nftot.
        /// </summary>
        /// <param name="fced">Design load.</param>
        public void UpdateNftot(double fced)
        {
            nftot = (int)Math.Ceiling(fced * 1000 * Math.Sqrt(2 / Math.Pow(axialCapacityFastener.faxrdef, 2) + Math.Pow(1 / lateralLoadBearingCapacityFasteners.fvrd, 2)));
        }

        /// <summary>
        /// Gets geometry flag.
        /// </summary>
        /// <returns>Whether geometry flag should be checked or not.</returns>
        public bool GetGeometryFlag()
        {
            return geometry.spchk;
        }
    }
}
