/*
 * Computes the lateral capacity of screw i by choosing one of four sets of failure-mode formulas,
 * based on the two members' material groups and the connection type. Each set writes its
 * candidates into the shared scalar fields. It returns an array stored in LATLCC whose last
 * element is the governing value, either the minimum or an interpolation. Some modes add a quarter
 * of the axial capacity Fax_rk. All fields keep the values from the most recent call.
 */
using System;
using System.Linq;
using DORVADEX.Project;

namespace MRC.Calculate
{
    public class LateralLoadCarryingCapacity
    {
        public double a;
        public double b;
        public double c;
        public double d;
        public double e;
        public double f;
        public double g;
        public double h;
        public double j;
        public double k;
        public double l;
        public double m;
        public double beta;
        public double faxrkDIV4;
        public double d_eff;
        /// <summary>
        /// The length of this array depends on the branch taken (7, 5, 3 or 4 elements), so readers
        /// should take the last element as the result.
        /// </summary>
        public double[] LATLCC;
        

        public LateralLoadCarryingCapacity()
        {

        }

        public void StartLateralLoadCarryingCapacityCalc(int n_tot, ProjectAreaMRC area, ThicknessPenetrationLength th, 
                            DORVADEX.CalcClasses.ProductDORVADEX product, Strengths str, AxialLoadCarryingCapacity axialLoadCarryingCapacity, int i)
        {
            var member1 = (MemberMRC)area.member1;
            var member2 = (MemberMRC)area.member2;

            // Set on every call before branching. The double-shear variant for mixed groups
            // overwrites it with 0.
            faxrkDIV4 = axialLoadCarryingCapacity.axialCharacteristicCapacity.Fax_rk / 4;
            
            d_eff = (double) product.screw_diam.d_eff;
            // When both members are in group 931, the formulas use two embedment strengths. Any
            // other pairing uses the formulas that switch on member1's thickness.
            if (member1.material.group.Equals(Helper.Helper.getWords("931")) && member2.material.group.Equals(Helper.Helper.getWords("931")))
                 {
                if (area.connectionType == ConnectionType.SINGLE)
                {
                    LATLCC = CalculateWWSingleShearCarryingCapacity(str.embedmentStrength, th, d_eff, str, i, n_tot);
                }
                else
                {
                    LATLCC = CalculateWWDoubleShearCarryingCapacity(str.embedmentStrength, th, d_eff, str, i, n_tot);
                }
            }
            else
            {
                if (area.connectionType == ConnectionType.SINGLE)
                {
                    LATLCC = CalculateSWSingleShearCarryingCapacity(str.embedmentStrength, th, product, d_eff, str, member1.thickness, i, n_tot);
                }
                else
                {
                    LATLCC = CalculateSWDoubleShearCarryingCapacity(str.embedmentStrength, th, product, d_eff, str, member1, member2,
                                                                    i, n_tot);
                }
            }
        }

        /// <summary>
        /// fhk holds one value per screw and member: index i pairs with t1, and index i + n_tot
        /// pairs with t2. Here d is the d_eff parameter and hides the field d, which is written as
        /// this.d.
        /// </summary>
        private double[] CalculateWWSingleShearCarryingCapacity(EmbedmentStrength embedmentStrength, ThicknessPenetrationLength th, double d, Strengths str, int i, int n_tot)
        {
            // beta is the second member's embedment strength divided by the first's, so fhk[i] = 0
            // makes it infinite or NaN.
            beta = embedmentStrength.fhk[i+n_tot]/embedmentStrength.fhk[i];
            a = embedmentStrength.fhk[i] * th.t1 * d;
            b = embedmentStrength.fhk[i + n_tot] * th.t2 * d;
            var temp = Math.Sqrt(beta + 2 * (beta * beta) * (1 + th.t2/th.t1 + Math.Pow(th.t2/th.t1, 2)) +
                                  (Math.Pow(beta, 3))*(Math.Pow(th.t2/th.t1, 2))) - beta*(1 + th.t2/th.t1);
            // Modes a and b have no axial term; modes c to f add faxrkDIV4.
            c = a/(1 + beta)*temp + faxrkDIV4;
            this.d = 1.05*(a/(2 + beta))*(Math.Sqrt(2*beta*(1 + beta) + 4*beta*(2 + beta)*str.yieldStrength.Myk/
                                               (embedmentStrength.fhk[i]*d*th.t1*th.t1)) - beta) + faxrkDIV4;
            e = 1.05*(embedmentStrength.fhk[i]*th.t2*d/(1 + 2*beta))*(Math.Sqrt(2*(beta*beta)*(1 + beta) +
                                                                                4*beta*(1 + 2*beta)*str.yieldStrength.
                                                                                                        Myk/
                                                                                (embedmentStrength.fhk[i]*d*(th.t2*th.t2)))
                                                                      - beta) + faxrkDIV4;
            f = 1.15*Math.Sqrt((2*beta)/(1 + beta))*Math.Sqrt(2*str.yieldStrength.Myk*embedmentStrength.fhk[i]*d) +
                faxrkDIV4;
            var list = new double[6] {a, b, c, this.d, e, f};
            // Returns the six modes followed by their minimum.
            return new double[7] {a, b, c, this.d, e, f, list.Min()};
        }

        private double[] CalculateWWDoubleShearCarryingCapacity(EmbedmentStrength embedmentStrength, ThicknessPenetrationLength th, double d, Strengths str, int i, int n_tot)
        {
            beta = embedmentStrength.fhk[i + n_tot] / embedmentStrength.fhk[i];
            g = embedmentStrength.fhk[i] * th.t1 * d;
            // In double shear, the second member's embedment term is halved.
            h = 0.5 * embedmentStrength.fhk[i + n_tot] * th.t2 * d;
            j = 1.05 * (g / (2 + beta)) * (Math.Sqrt(2 * beta * (1 + beta) + 4 * beta * (2 + beta) * str.yieldStrength.Myk /
                                               (embedmentStrength.fhk[i] * d * (Math.Pow(th.t1, 2)))) - beta) + faxrkDIV4;
            k = 1.15 * Math.Sqrt(2 * beta / (1 + beta)) * Math.Sqrt(2 * str.yieldStrength.Myk * embedmentStrength.fhk[i] * d) +
                faxrkDIV4;
           
            var list = new double[4] { g, h, j, k };
            // Returns the four modes followed by their minimum. Only j and k carry faxrkDIV4.
            return new double[5] { g, h, j, k, list.Min() };
        }

        private double[] CalculateSWSingleShearCarryingCapacity(EmbedmentStrength embedmentStrength, ThicknessPenetrationLength th,
                                                      DORVADEX.CalcClasses.ProductDORVADEX product, double d_eff, Strengths str, double b2,
                                                      int i, int n_tot)
        {
            a = 0.4 * embedmentStrength.fhk[i + n_tot] * th.t2 * d_eff;
            b = 1.15 * Math.Sqrt(2 * str.yieldStrength.Myk * embedmentStrength.fhk[i + n_tot] * d_eff) +
                faxrkDIV4;
            c = embedmentStrength.fhk[i + n_tot] * th.t2 * d_eff;
            d = c * (Math.Sqrt(2 + (4 * str.yieldStrength.Myk) / (embedmentStrength.fhk[i + n_tot] * d_eff * Math.Pow(th.t2, 2))) - 1) + faxrkDIV4;
            e = 2.3 * Math.Sqrt(str.yieldStrength.Myk * embedmentStrength.fhk[i + n_tot] * d_eff) + faxrkDIV4;
            var ck = Math.Min(a, b);
            var temp = new double[] { c, d, e };
            var sk = temp.Min();
            // b2 is member1's thickness. At or below 0.5 d the result is min(a, b) and above d it
            // is min(c, d, e); in between, the result is blended linearly from ck toward sk.
            if (b2 <= 0.5 * (double) product.screw_diam.d)
            {
                return new double[] { a, b, Math.Min(a, b) };
            }
            else if (b2 > (double)product.screw_diam.d)
            {
                return new double[] { c, d, e, temp.Min() };
            }
            else if (b2 > 0.5 * (double) product.screw_diam.d && b2 <= (double) product.screw_diam.d)
            {
                // As a worked case, d = 8, b2 = 6, ck = 2000 and sk = 3000 give 3000 - (1000 / 4)
                // * 2 = 2500. At b2 = d the result is sk, and at b2 = 0.5 d it is ck when sk ≥ ck.
                return new double[] { Math.Min(a, b), temp.Min(), sk - Math.Abs((sk - ck) / (0.5 * (double)product.screw_diam.d)) * ((double)product.screw_diam.d - b2) };
            }
            else
            {
                // Reached only when b2 is NaN, because every comparison above is then false; the
                // array returned is empty.
                return new double[0];
            }
        }

        private double[] CalculateSWDoubleShearCarryingCapacity(EmbedmentStrength embedmentStrength, ThicknessPenetrationLength th,
                                                      DORVADEX.CalcClasses.ProductDORVADEX product, double d_eff, Strengths str, MemberMRC member1, MemberMRC member2,
                                                      int i, int n_tot)
        {
            // No axial share is added to any mode here. The field stays 0 until the next call
            // resets it.
            faxrkDIV4 = 0;
            // With member2 in group 932, only the first member's embedment strength and t1 are
            // used, and the minimum of f, g and h is returned.
            if (member2.material.group.Equals(Helper.Helper.getWords("932")))
            {
                f = embedmentStrength.fhk[i] * th.t1 * d_eff;
                g = f * (Math.Sqrt(2 + (4 * str.yieldStrength.Myk) / (embedmentStrength.fhk[i] * d_eff * Math.Pow(th.t1, 2))) - 1) + faxrkDIV4;
                h = 2.3 * Math.Sqrt(str.yieldStrength.Myk * embedmentStrength.fhk[i] * d_eff) + faxrkDIV4;
                return new double[] { f, g, h, Math.Min(f, Math.Min(g, h)) };
            }
            else
            {
                j = 0.5 * embedmentStrength.fhk[i + n_tot] * th.t2 * d_eff;
                k = 1.15 * Math.Sqrt(2 * str.yieldStrength.Myk * embedmentStrength.fhk[i + n_tot] * d_eff) + faxrkDIV4;
                // l equals j, so the two ends of the interpolation share the same embedment term
                // and differ only in k versus m.
                l = j;
                m = 2.3 * Math.Sqrt(str.yieldStrength.Myk * embedmentStrength.fhk[i + n_tot] * d_eff) + faxrkDIV4;
                var min1 = Math.Min(j, k);
                var min2 = Math.Min(l, m);
                // member1's thickness against the screw diameter picks the result: min(j, k) at or
                // below 0.5 d, min(l, m) above d, and a linear blend in between. For example, d =
                // 8 and thickness 6 give min2 - |min2 - min1| / 4 * 2.
                if (member1.thickness <= 0.5 * (double)product.screw_diam.d)
                {
                    return new double[] { j, k, Math.Min(j, k) };
                }
                else if (member1.thickness > (double)product.screw_diam.d)
                {
                    return new double[] { l, m, Math.Min(l, m) };
                }
                else if (member1.thickness > 0.5 * (double)product.screw_diam.d && member1.thickness <= (double)product.screw_diam.d)
                {
                    return new double[] { Math.Min(j, k), Math.Min(l, m), min2 - Math.Abs((min2 - min1) / (0.5 * (double)product.screw_diam.d)) * ((double)product.screw_diam.d - member1.thickness) };
                }
                else
                {
                    return new double[0];
                }
            }
        }
    }
}
