/*
 * Produces the failure-mode values whose minimum, after the rope effect, gives the characteristic
 * lateral capacity fvrk. The abstract base holds beta, remax and re; the Single variant returns
 * six candidate values and the Double variant four. Calculate.FvrkCalculation calls Remax, Beta,
 * the internal-value method and Re in that order, then stores the result with SetResult. Each
 * helper stores its value in a public field as well as returning it.
 */
using Helper;
using SCREWS.Project;
using System;
using System.Linq;

namespace SCREWS.Calculate
{
    //FvRk
    public abstract class CharacteristicLateralLoadBearingCapacity
    {
        /// <summary>
        /// Yield paramter
        /// </summary>
        public double jh;
        /// <summary>
        /// The ratio between the withrawal capacity and the total lateral load-carrying capacity of the fastener
        /// </summary>
        public double re;
        /// <summary>
        /// A quarter of the axial capacity faxrkef; it caps re.
        /// </summary>
        public double remax;
        public double beta;

        public double fvrk { get; set; }

        public CharacteristicLateralLoadBearingCapacity()
        {
        }

        internal abstract double[] calculateCharacteristicLateralLoadBearingCapacityInternalValue(double fhk1, double fhk2, double t1, double t2, double def, double beta, double myk);

        internal double Remax(double faxrkef)
        {
            remax = faxrkef / 4;
            return remax;
        }

        internal double Beta(double fhk1, double fhk2)
        {
            beta = fhk2 / fhk1;
            return beta;
        }

        /// <summary>
        /// jh is the smallest candidate before any rope effect. re is jh × psires (0 or 1), capped
        /// at remax, so psires 0 always gives re = 0.
        /// </summary>
        internal double Re(double[] values, int psires, double remax)
        {
            jh = values.Min();
            re = Math.Min(psires * jh, remax);
            return re;
        }

        internal void SetResult(double fvrk)
        {
            this.fvrk = fvrk;
        }
    }

    //Single
    public class CharacteristicLateralLoadBearingCapacitySingle : CharacteristicLateralLoadBearingCapacity
    {
        /// <summary>
        /// Filled by the private helpers; the locals in the override hold the same values.
        /// </summary>
        public double a1, b1, jhc1, jhd1, jhe1, jhf1;

        public CharacteristicLateralLoadBearingCapacitySingle()
        {
        }

        /// <summary>
        /// The array order matters: FvrkCalculation leaves the first two entries, a1 and b1, out of
        /// the rope-effect addition.
        /// </summary>
        internal override double[] calculateCharacteristicLateralLoadBearingCapacityInternalValue(double fhk1, double fhk2, double t1, double t2, double def, double beta, double myk)
        {
            double a1 = A1(fhk1, t1, def);
            double b1 = B1(fhk2, t2, def);
            double jhc1 = Jhc1(fhk1, t1, t2, beta, def);
            double jhd1 = Jhd1(fhk1, t1, beta, def, myk);
            double jhe1 = Jhe1(fhk1, t2, beta, def, myk);
            double jhf1 = Jhf1(fhk1, beta, def, myk);

            return new double[] { a1, b1, jhc1, jhd1, jhe1, jhf1 };
        }

        private double A1(double fha1k, double t, double def)
        {
            a1 = (fha1k * t * def);
            return a1;
        }

        private double B1(double fha2k, double t, double def)
        {
            b1 = (fha2k * t * def);
            return b1;
        }

        private double Jhc1(double fha1k, double t1, double t2, double beta, double def)
        {
            double jhc_1_1 = (fha1k * t1 * def) / (1 + beta);
            double jhc_1_2 = (Math.Sqrt(beta + (2 * Math.Pow(beta, 2)) * (1 + (t2 / t1) + (Math.Pow(t2 / t1, 2.0))) + (Math.Pow(beta, 3.0)) * (Math.Pow(t2 / t1, 2)))) - (beta * (1 + (t2 / t1)));
            jhc1 = jhc_1_1 * jhc_1_2;
            return jhc1;
        }

        private double Jhd1(double fha1k, double t1, double beta, double def, double myk)
        {
            double jhd_1_1 = (1.05 * fha1k * t1 * def) / (2 + beta);
            // myk enters only through the term divided by fha1k × def × t1², so a thinner t1
            // increases its weight.
            double jhd_1_2 = (Math.Sqrt(2 * beta * (1 + beta) + ((4 * beta * (2 + beta) * myk) / (fha1k * def * Math.Pow(t1, 2))))) - beta;
            jhd1 = jhd_1_1 * jhd_1_2;
            return jhd1;
        }

        private double Jhe1(double fha1k, double t2, double beta12, double def, double myk)
        {
            double jhe_1_1 = (1.05 * fha1k * t2 * def) / ((2 * beta12) + 1);
            double jhe_1_2 = (Math.Sqrt(2 * Math.Pow(beta12, 2) * (1 + beta12) + ((4 * beta12 * (1 + 2 * beta12) * myk) / (fha1k * def * Math.Pow(t2, 2))))) - beta12;
            jhe1 = jhe_1_1 * jhe_1_2;
            return jhe1;
        }

        private double Jhf1(double fha1k, double beta12, double def, double myk)
        {
            jhf1 = ((1.15 * Math.Sqrt((2 * beta12) / (1 + beta12))) * (Math.Sqrt(2 * myk * fha1k * def)));
            return jhf1;
        }
    }

    //Double
    public class CharacteristicLateralLoadBearingCapacityDouble : CharacteristicLateralLoadBearingCapacity
    {
        /// <summary>
        /// g2 is the full embedment of member1 over t1, and h2 is half of member2's embedment over
        /// t2.
        /// </summary>
        public double g2, h2, jhj2, jhk2;

        public CharacteristicLateralLoadBearingCapacityDouble()
        {
        }

        internal override double[] calculateCharacteristicLateralLoadBearingCapacityInternalValue(double fhk1, double fhk2, double t1, double t2, double def, double beta, double myk)
        {
            double g2 = G2(fhk1, t1, def);
            double h2 = H2(fhk2, t2, def);
            double jhj2 = Jhj2(fhk1, t1, beta, def, myk);
            double jhk2 = Jhk2(fhk1, beta, def, myk);

            return new double[] { g2, h2, jhj2, jhk2 };
        }

        private double G2(double fhk1, double t1, double def)
        {
            g2 = (fhk1 * t1 * def);
            return g2;
        }

        private double H2(double fhk2, double t2, double def)
        {
            h2 = 0.5 * (fhk2 * t2 * def);
            return h2;
        }

        private double Jhj2(double fhk1, double t1, double beta, double def, double myk)
        {
            double jhj_2_1 = (1.05 * fhk1 * t1 * def) / (2 + beta);
            double jhj_2_2 = (Math.Sqrt(2 * beta * (1 + beta) + ((4 * beta * (2 + beta) * myk) / (fhk1 * def * Math.Pow(t1, 2))))) - beta;
            jhj2 = (jhj_2_1 * jhj_2_2);
            return jhj2;
        }

        private double Jhk2(double fhk1, double beta, double def, double myk)
        {
            // The same form as Jhf1 in the Single variant.
            jhk2 = ((1.15 * Math.Sqrt((2 * beta) / (1 + beta))) * (Math.Sqrt(2 * myk * fhk1 * def)));
            return jhk2;
        }
    }
}
