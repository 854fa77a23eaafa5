/*
 * Gathers characteristic fastener strengths for a connection: yield moment, per-force embedment
 * strengths, withdrawal capacity in two members, tensile capacity and head pull-through. Strengths
 * creates one holder for each, and StartStrengthsCalculation fills them in fixed order from the
 * product's screw diameter data, the project members and the penetration lengths. Each holder
 * keeps its result in public fields.
 */
using System;
using CalculatorHelper;
using DORVADEX.CalcClasses;
using DORVADEX.Project;


namespace MRC.Calculate
{
    public class Strengths
    {
        /// <summary>
        /// Holders are created empty, and their fields keep defaults (fhk stays null) until
        /// StartStrengthsCalculation runs.
        /// </summary>
        public YieldStrength yieldStrength;
        public EmbedmentStrength embedmentStrength;
        public WithdrawalStrength withdrawalStrength;
        public TensileStrength tensileStrength;
        public HeadPullThroughStrength headPullThroughStrength;

        public Strengths()
        {
            yieldStrength = new YieldStrength();
            embedmentStrength = new EmbedmentStrength();
            withdrawalStrength = new WithdrawalStrength();
            tensileStrength = new TensileStrength();
            headPullThroughStrength = new HeadPullThroughStrength();
        }

        /// <summary>
        /// n_tot must equal the forces per member, because member k's embedment values start at
        /// index k·n_tot. data.projectArea must be a ProjectAreaMRC with MemberMRC members, or the
        /// casts throw.
        /// </summary>
        public void StartStrengthsCalculation(ProductDORVADEX product, DORVADEX.Project.BaseDORVADEX data, ThicknessPenetrationLength th, ConnectionLayout layout, int n_tot)
        {
            yieldStrength.CalculateYieldStrength(product);
            embedmentStrength.CalculateEmbedmentStrength(layout, (double)product.screw_diam.d_eff, data, n_tot);
            withdrawalStrength.CalculateWithdrawalStrength(product, (MemberMRC)data.projectArea.member1, (MemberMRC)data.projectArea.member2, th);
            tensileStrength.CalculateTensileStrength(product);
            headPullThroughStrength.CalculateHeadPullThroughStrength(product);
        }
    }

    #region SPECIFIC_STRENGTH_CLASSES
    public class YieldStrength
    {
        public double Myk;

        public YieldStrength() { }

        /// <summary>
        /// Below an fu of 200, my_k scaled by 1000 is used directly. Otherwise Myk is the smaller
        /// of that and c·fu·d^2.6, with c = 0.3 for d above 6 and 0.45 otherwise; fu = 600 and d =
        /// 5 give 270·65.7 ≈ 17,700.
        /// </summary>
        public void CalculateYieldStrength(ProductDORVADEX product)
        {
            double fu = product.fu;

            if (fu < 200)
            {
                Myk = 1000 * (double)product.screw_diam.my_k;
            }
            else
            {
                double temp = (product.screw_diam.d_eff > (decimal)6 ? 0.3 : 0.45) * fu * Math.Pow((double)product.screw_diam.d_eff, 2.6);
                Myk = Math.Min(1000 * (double)product.screw_diam.my_k, temp);
            }
        }
    }

    public class EmbedmentStrength
    {
        public double fhZerokj;
        public double k90;
        public double[] fhk;

        public EmbedmentStrength() { }

        /// <summary>
        /// Sizes fhk to 2·n_tot, or 3·n_tot for DOUBLE, one block per member. For d ≤ 6 each slot
        /// uses the density of its block's member, i / n_tot = 0, 1 or 2 (n_tot = 4 puts index 5 in
        /// member2). Larger d fills each block with angle-adjusted values.
        /// </summary>
        public void CalculateEmbedmentStrength(ConnectionLayout layout, double d, DORVADEX.Project.BaseDORVADEX data, int n_tot)
        {
            ProjectAreaMRC projectArea = (ProjectAreaMRC)data.projectArea;

            if (d <= 6) //Nail
            {
                if (projectArea.connectionType == ConnectionType.DOUBLE) //quantity fhk parameter filling
                {
                    fhk = new double[n_tot * 3];
                }
                else
                {
                    fhk = new double[n_tot * 2];
                }

                double myRhoK;
                for (int i = 0; i < fhk.Length; i++)
                {

                    if (i / n_tot == 0)
                    {
                        myRhoK = projectArea.member1.material.rho_k;
                    }
                    else if (i / n_tot == 1)
                    {
                        myRhoK = projectArea.member2.material.rho_k;
                    }
                    else
                    {
                        myRhoK = projectArea.member3.material.rho_k;
                    }

                    NailsCalculation(projectArea.predrill, myRhoK, d, i);
                }
            }
            else //Bolt
            {
                if (projectArea.connectionType == ConnectionType.DOUBLE) //quantity fhk parameter filling
                {
                    fhk = new double[n_tot * 3];
                }
                else
                {
                    fhk = new double[n_tot * 2];
                }

                // Block offsets: member1 at 0, member2 at n_tot, and member3 at 2·n_tot only for
                // DOUBLE.
                int count = 0;
                BoltsCalculation(layout.member1.forces, ((ProjectAreaMRC)data.projectArea).member1.material.rho_k, d, count);
                count = n_tot;
                BoltsCalculation(layout.member2.forces, ((ProjectAreaMRC)data.projectArea).member2.material.rho_k, d, count);
                if (projectArea.connectionType == ConnectionType.DOUBLE)
                {
                    count += n_tot;
                    BoltsCalculation(layout.member3.forces, ((ProjectAreaMRC)data.projectArea).member3.material.rho_k, d, count);
                }
            }
        }

        /// <summary>
        /// Writes one slot: 0.082·rho·(1 - 0.01·d) with predrill, else 0.082·rho·d^-0.3. For rho =
        /// 350, d = 4 with predrill this is 28.7·0.96 ≈ 27.6.
        /// </summary>
        public void NailsCalculation(bool predrill, double rho_kj, double d, int i)
        {
            if (predrill)
            {
                fhk[i] = 0.082 * rho_kj * (1 - 0.01 * d);
            }
            else
            {
                fhk[i] = 0.082 * rho_kj * Math.Pow(d, -0.3);
            }
        }

        /// <summary>
        /// A null forces array writes nothing and leaves that block at 0. Otherwise fills
        /// forces.Length slots from cont, indexing fhk by i and forces by count. fhZerokj and k90
        /// keep the last member's values.
        /// </summary>
        public void BoltsCalculation(Forces[] forces, double rho_kj, double d, int cont)
        {
            if (forces == null)
            {
                return;
            }

            fhZerokj = 0.082 * rho_kj * (1 - 0.01 * d);
            if (rho_kj <= 500)
            {
                k90 = 1.35 + 0.015 * d;
            }
            else
            {
                k90 = 0.9 + 0.015 * d;
            }

            double angolo2;
            int count = 0;
            for (int i = cont; i < forces.Length + cont; i++)
            {
                angolo2 = Helper.Helper.DegreeToRadian(forces[count].alpha);

                // At 0° the result is fhZerokj and at 90° it is fhZerokj / k90. With rho = 350 and
                // d = 10, fhZerokj = 25.83 and k90 = 1.5, giving 17.22 at 90°.
                fhk[i] = fhZerokj / (k90 * Math.Pow(Math.Sin(angolo2), 2) + Math.Pow(Math.Cos(angolo2), 2));
                count += 1;
            }
        }
    }

    public class WithdrawalStrength
    {
        public double lp1, lp2, Fax1_k_rk, Fax2_k_rk, kd;

        public WithdrawalStrength() { }

        /// <summary>
        /// For each member, 0.52·d^-0.5·lp^-0.1·rho^0.8 is capped by fax_k, multiplied by d, lp and
        /// kd, and scaled by (rho / rho_a1)^0.8. The angle is fixed at π/2, so the 1.2·cos² + sin²
        /// divisor is about 1.
        /// </summary>
        public void CalculateWithdrawalStrength(ProductDORVADEX product, MemberMRC member1, MemberMRC member2, ThicknessPenetrationLength th)
        {
            double diam = (double)product.screw_diam.d_eff;

            // Must run first, because the formulas below read lp1 and lp2.
            SetLP(th);

            double partialResultMember1 = 0.52 * Math.Pow(diam, -0.5) * (Math.Pow(lp1, -0.1)) * Math.Pow(member1.material.rho_k, 0.8);
            double fax1_k = Math.Min(partialResultMember1, (double)product.screw_diam.fax_k);

            double partialResultMember2 = 0.52 * Math.Pow(diam, -0.5) * (Math.Pow(lp2, -0.1)) * Math.Pow(member2.material.rho_k, 0.8);
            double fax2_k = Math.Min(partialResultMember2, (double)product.screw_diam.fax_k);

            // Reaches its cap of 1 at d = 8; d = 6 gives 0.75.
            kd = Math.Min(1, diam / 8);

            Fax1_k_rk = fax1_k * diam * lp1 * kd / (1.2 * Math.Pow(Math.Cos(Math.PI / 2), 2) + Math.Pow(Math.Sin(Math.PI / 2), 2)) * Math.Pow((member1.material.rho_k / (double)product.screw_diam.rho_a1), 0.8);
            Fax2_k_rk = fax2_k * diam * lp2 * kd / (1.2 * Math.Pow(Math.Cos(Math.PI / 2), 2) + Math.Pow(Math.Sin(Math.PI / 2), 2)) * Math.Pow((member2.material.rho_k / (double)product.screw_diam.rho_a1), 0.8);
        }

        private void SetLP(ThicknessPenetrationLength th)
        {
            lp1 = th.lef1;
            lp2 = th.lef2;
        }
    }

    public class TensileStrength
    {
        public double ftens_k;

        public void CalculateTensileStrength(ProductDORVADEX product)
        {
            // Scaled by 1000 like my_k in the yield step, whereas fhead_k below is copied
            // unscaled.
            ftens_k = (double)product.screw_diam.ftens_k * 1000;
        }
    }

    public class HeadPullThroughStrength
    {
        public double fhead_k;

        public void CalculateHeadPullThroughStrength(ProductDORVADEX product)
        {
            fhead_k = (double)product.screw_diam.fhead_k;
        }
    }
    #endregion
}
