/*
 * Collects the values of one screw check: ResultData holds a ResultMember for each of the two
 * members beside connection-wide capacities, and each smaller class stores numbers that the
 * calculation fills in. Kmodc and the splitting and lateral capacity methods compute from their
 * arguments alone, keep the result in their field and return it. The constructors create most
 * nested objects so callers can write into them at once, but
 * characteristicLateralLoadBearingCapacity stays null in both ResultData and ResultMember until
 * assigned.
 */
using SCREWS.Project;
using System;

namespace SCREWS.Calculate
{
    //Result of one screw (diameter and length) for the project
    public class ResultData
    {
        /// <summary>
        /// Penetration depths in member 1 and member 2
        /// </summary>
        public double t1;
        public double t2;

        public ResultMember resultMember1;
        public ResultMember resultMember2;

        public CharacteristicAxialCapacity characteristicAxialCapacity;
        public CharacteristicLateralLoadBearingCapacity characteristicLateralLoadBearingCapacity;

        public double betaRatio;
        public double fvrd90c;
        public double fvrdefc;
        public double uf;
        public int verdict;

        public ResultData()
        {
            resultMember1 = new ResultMember();
            resultMember2 = new ResultMember();
            characteristicAxialCapacity = new CharacteristicAxialCapacity();
        }
    }

    public class ResultMember
    {
        /// <summary>
        /// Effective thread length in the member
        /// </summary>
        public double lef;

        public Strength strength;
        public CharacteristicLateralLoadBearingCapacity characteristicLateralLoadBearingCapacity;
        public LateralLoadBearingDesignFactors lateralLoadBearingDesignFactors;
        public ConnectionSplittingCapacity splittingCapacity;
        public LateralLoadBearingCapacity lateralLoadBearingCapacity;

        public ResultMember()
        {
            strength = new Strength();
            lateralLoadBearingDesignFactors = new LateralLoadBearingDesignFactors();
            splittingCapacity = new ConnectionSplittingCapacity();
            lateralLoadBearingCapacity = new LateralLoadBearingCapacity();
        }
    }

    public class Strength
    {
        public YieldStrength yieldStrength = new YieldStrength();
        public EmbedmentStrength embedmentStrength = new EmbedmentStrength();
        public WithdrawalStrength withdrowallStrength = new WithdrawalStrength();
        public HeadPullThroughStrength headPullThrougthStrength = new HeadPullThroughStrength();
        public TensileStrength tensileStrength = new TensileStrength();
    }

    public class YieldStrength
    {
        public double myk;
    }

    public class EmbedmentStrength
    {
        public double fh0k;
        public double fha1k;
        public double fha2k;
        public double k90;
        public double betaRatio;
    }

    public class WithdrawalStrength
    {
        public double faxk;
    }

    public class HeadPullThroughStrength
    {
        public double fheadk;
    }

    public class TensileStrength
    {
        public double tensile;
    }

    //kmod (EN 1995-1-1 Table 3.1) and psid = kmod / gammaM
    public class LateralLoadBearingDesignFactors
    {
        public double kmodc;
        public double psid;

        /// <summary>
        /// Picks a kmod pair by load duration, checked from PERMANENT to SHORT_TERM; any other
        /// duration falls to 1.10 and 0.90. The value is stored in kmodc as well as returned, e.g.
        /// MEDIUM_TERM gives 0.80 in service class 2 and 0.65 in class 3.
        /// </summary>
        public double Kmodc(LoadDuration loadDuration, int serviceClass)
        {
            double[] kmod;
            if (loadDuration.Equals(LoadDuration.PERMANENT))
            {
                kmod = new double[] { 0.60, 0.50 };
            }
            else if (loadDuration.Equals(LoadDuration.LONG_TERM))
            {
                kmod = new double[] { 0.70, 0.55 };
            }
            else if (loadDuration.Equals(LoadDuration.MEDIUM_TERM))
            {
                kmod = new double[] { 0.80, 0.65 };
            }
            else if (loadDuration.Equals(LoadDuration.SHORT_TERM))
            {
                kmod = new double[] { 0.90, 0.70 };
            }
            else
            {
                kmod = new double[] { 1.10, 0.90 };
            }
            // Service classes below 3, including 0 or negative numbers, take the first value; 3
            // and above take the second.
            kmodc = serviceClass < 3 ? kmod[0] : kmod[1];
            return kmodc;
        }

        /// <summary>
        /// Only stores the given psid; nothing here computes it from kmodc.
        /// </summary>
        public void SetResult(double psid)
        {
            this.psid = psid;
        }
    }

    //Splitting capacity of the member (EN 1995-1-1 8.1.4): he = loaded edge distance to the farthest fastener, b = thickness, h = depth
    public class ConnectionSplittingCapacity
    {
        public double fvrk90c;
        public double fvrd90c;

        public double Fvrk90c(double he, double b, double h)
        {
            // Example: b = 100, he = 100, h = 200 gives he/h = 0.5, 100 / 0.5 = 200, root 14.14,
            // so 14 × 100 × 14.14 ≈ 19799. he equal to h divides by zero and gives infinity; he
            // above h puts a negative under the root and gives NaN.
            fvrk90c = 14 * b * Math.Sqrt(he / (1 - (he / h)));
            return fvrk90c;
        }

        public double Fvrd90c(double fvrk90c, double psid)
        {
            // The characteristic value scaled by psid, also kept in fvrd90c.
            fvrd90c = fvrk90c * psid;
            return fvrd90c;
        }
    }

    //Design lateral capacity of the connection: per fastener capacity x shear planes x fasteners x effective number factor x psid
    public class LateralLoadBearingCapacity
    {
        public double fvrdefac;
        public double fvrdef0c;

        /// <summary>
        /// Both methods form the same product and differ only in the field that keeps it; e.g. fvrk
        /// 2.0, nss 2, ns 4, factor 0.9, psid 0.6 gives 2.0 × 2 × 4 × 0.9 × 0.6 = 8.64.
        /// </summary>
        public double Fvrdefac(double fvrk, int nss, int ns, double psiefla, double psid)
        {
            fvrdefac = fvrk * nss * ns * psiefla * psid;
            return fvrdefac;
        }

        public double Fvrdef0c(double fvrk, int nss, int ns, double psiefl, double psid)
        {
            fvrdef0c = fvrk * nss * ns * psiefl * psid;
            return fvrdef0c;
        }
    }
}
