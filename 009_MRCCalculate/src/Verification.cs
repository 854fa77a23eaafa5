/*
 * Runs four design checks on a fastener group, using the per-fastener Forces and the lateral
 * capacities paired with them by index. StartDesignVerification first derives kmodc from service
 * class and load duration, then passes it to every check. Verified is therefore meaningful only
 * after that call. Each check stores utilisation ratios in public fields and fails when a ratio
 * exceeds 1. Fastener rows come from alignX and alignY, which are treated as 1-based row numbers
 * and also size the per-row arrays.
 */
using System;
using System.Linq;
using DORVADEX.Project;

namespace MRC.Calculate
{
    public class DesignVerification
    {
        public double kmodc;

        public SingleFastenerCheck singleFastenerCheck;

        public PerpendicularShearCheck perpendicularShearCheck;

        public ParallelGrainCheck parallelGrainCheck;

        public SplittingCheck splittingCheck;

        public DesignVerification()
        {
            singleFastenerCheck = new SingleFastenerCheck();
            perpendicularShearCheck = new PerpendicularShearCheck();
            parallelGrainCheck = new ParallelGrainCheck();
            splittingCheck = new SplittingCheck();
        }

        public void StartDesignVerification(BaseDORVADEX projectData, MemberMRC member, Forces[] forces, LateralLoadCarryingCapacity[] lat, double d)
        {
            // Computed first because every check below divides or scales by it.
            kmodc = CalculateKmodc(projectData.loads.serviceClass, projectData.loads.loadsDuration);

            singleFastenerCheck.Calculate(forces, lat, kmodc, projectData.safetyFactors.materialPartialSafetyFactors.gammaM3);

            perpendicularShearCheck.Calculate(projectData, member, forces, d, kmodc);

            parallelGrainCheck.Calculate(forces, lat, d, kmodc, projectData.safetyFactors.materialPartialSafetyFactors.gammaM3, projectData.projectArea.predrill);

            splittingCheck.Calculate(projectData, member, forces, d, kmodc);
        }

        /// <summary>
        /// Service class 3 always yields the lower factor, and any other class yields the higher
        /// one. For example, MEDIUM_TERM with class 1 returns 0.8 and with class 3 returns 0.65. A
        /// duration outside the five cases throws.
        /// </summary>
        private double CalculateKmodc(int sc, LoadsDuration loadsDuration)
        {
            switch (loadsDuration)
            {
                case LoadsDuration.PERMANENT:
                    if (sc == 3)
                    {
                        return 0.5;
                    }
                    else
                    {
                        return 0.6;
                    }

                case LoadsDuration.LONG_TERM:
                    if (sc == 3)
                    {
                        return 0.55;
                    }
                    else
                    {
                        return 0.7;
                    }

                case LoadsDuration.MEDIUM_TERM:
                    if (sc == 3)
                    {
                        return 0.65;
                    }
                    else
                    {
                        return 0.8;
                    }

                case LoadsDuration.SHORT_TERM:
                    if (sc == 3)
                    {
                        return 0.7;
                    }
                    else
                    {
                        return 0.9;
                    }

                case LoadsDuration.INSTANTANEOUS:
                    if (sc == 3)
                    {
                        return 0.9;
                    }
                    else
                    {
                        return 1.1;
                    }

                default:
                    throw new ArgumentException();
            }   
        }

        internal bool Verified()
        {
            // Passes only if all four checks pass.
            return singleFastenerCheck.Verified() && perpendicularShearCheck.Verified() && parallelGrainCheck.Verified() && splittingCheck.Verified();
        }
    }

    public class SingleFastenerCheck
    {
        public double[] ver_sf;

        /// <summary>
        /// For each fastener, the ratio is ftot divided by the last LATLCC entry scaled by
        /// kmodc/gamma_m3. Example: ftot = 2, capacity 5, kmodc 0.8, gamma 1.25 gives fhef = 3.2
        /// and a ratio of 0.625. The capacity array must be at least as long as forces.
        /// </summary>
        internal void Calculate(Forces[] forces, LateralLoadCarryingCapacity[] lateralLoadCarryingCapacity, double kmodc, double gamma_m3)
        {
            ver_sf = new double[forces.Length];

            //// The sequence of each "ver_sf[i]" answer is not important.
            double ftot;
            double fhef;
            for (int i = 0; i < forces.Length; i++)
            {
                ftot = forces[i].ftot;
                fhef = lateralLoadCarryingCapacity[i].LATLCC[lateralLoadCarryingCapacity[i].LATLCC.Length - 1] * kmodc / gamma_m3;

                ver_sf[i] = ftot / fhef;
            }
        }

        internal bool Verified()
        {
            // An empty ver_sf passes.
            return !Array.Exists(ver_sf, x => x > 1.0);
        }
    }

    public class PerpendicularShearCheck
    {
        public double[] f90;
        public double av;
        public double fd;
        public double tau_d;
        public double fvrd;
        public double uf;
        public double ver_90v;

        private int ntot;
        private int nalign90;
        private int n90;

        internal void Calculate(BaseDORVADEX projectData, MemberMRC member, Forces[] forces, double d, double kmodc)
        {
            // Each fastener's perpendicular load fm_90 + fv is summed into the row given by its
            // alignY. A fastener whose alignY is outside 1..nalign90 is skipped.
            ntot = forces.Length;
            nalign90 = forces.Max(x => x.alignY);
            // n90 must be set here because ShearArea reads it to subtract n90 holes of width d + 1
            // from the section depth.
            n90 = forces.Max(x => x.alignX);

            f90 = new double[nalign90];
            for (int j = 1; j <= nalign90; j++)
            {
                for (int i = 1; i <= ntot; i++)
                {
                    double fm90 = forces[i - 1].fm_90;
                    double f90temp = forces[i - 1].fv;

                    if (forces[i - 1].alignY == j)
                    {
                        f90[j - 1] += fm90 + f90temp;
                    }
                }
            }

            //// pag. 403
            av = ShearArea(member.width, member.thickness, d);
            fd = 0.0;
            // Only the first (n + 1) / 2 rows are summed by absolute value: 5 rows sum rows 1-3,
            // and 4 rows sum rows 1-2.
            for (int j = 0; j < (f90.Length + 1) / 2; j++)
            {
                fd += Math.Abs(f90[j]);
            }

            //// pag. 404
            tau_d = 1.5 * fd / av;
            // Design shear strength is kmodc times the characteristic fvk divided by the timber
            // partial factor.
            fvrd = kmodc * member.material.fvk / ((MaterialPartialSafetyFactorsMRC)projectData.safetyFactors.materialPartialSafetyFactors).gammaM2timber;

            // uf and ver_90v hold the same ratio.
            uf = ver_90v = tau_d / fvrd;
        }

        //// pag. 403 
        private double ShearArea(double h, double b, double d)
        {
            // strannmente, la sezione resistente sembra solo quella degli elementi centrali.
            return (h - n90 * (d + 1)) * b;
        }

        internal bool Verified()
        {
            return ver_90v <= 1.0;
        }
    }

    public class ParallelGrainCheck
    {
        public double[] f0;
        public double[] r0;
        public double[] ver_pg;
        public double a1 = 0.0;
        public double neff = 0.0;
        public double redFact = 0.0;

        private int ntot;
        private int nalign;
        public int npar;
        public double kefl = 0;

        internal void Calculate(Forces[] forces, LateralLoadCarryingCapacity[] lateralLoadCarryingCapacity, double d, double kmodc, double gamma_m3, bool predrill)
        {
            ntot = forces.Length;

            // nalign counts alignX rows, which size the per-row results, and npar counts alignY
            // rows, which drive the effective number.
            nalign = forces.Max(x => x.alignX);
            npar = forces.Max(x => x.alignY);

            //// i-esimo force joint group alignX
            double alignXi = forces[0].alignY;

            //// Distance of parallel rows
            //// pag 403
            for (int i = 1; i < forces.Length; i++)
            {
                // a1 is the x distance from the first fastener to the first one in a different
                // alignY row. It stays 0 when every fastener shares that row.
                if (forces[i].alignY != alignXi)
                {
                    a1 = Math.Abs(forces[0].x - forces[i].x);
                    break;
                }
            }

            //// n effective for lateral load transfer
            //// pag 409
            neff = EffectiveNumberLateral(d, predrill);
            // Both calls read a1, so the spacing loop above must run first.
            kefl = Kefl(d, predrill);

            ////distance to n equivalent rows.
            //// pag 409
            redFact = neff / npar;

            f0 = new double[nalign];
            r0 = new double[nalign];
            ver_pg = new double[nalign];
            for (int j = 1; j <= nalign; j++)
            {
                for (int i = 0; i < ntot; i++)
                {
                    double fm0 = forces[i].fm_0;
                    double fh = forces[i].fh;
                    double alpha = forces[i].alpha;
                    // The fastener's capacity is projected onto its force direction alpha,
                    // converted from degrees to radians.
                    double r0_temp = lateralLoadCarryingCapacity[i].LATLCC[lateralLoadCarryingCapacity[i].LATLCC.Length-1] * Math.Cos(alpha * Math.PI / 180.0);

                    //// each force's parallel forces
                    if (forces[i].alignX == j)
                    {
                        // Only fasteners in row j add to that row's demand and reduced resistance.
                        f0[j - 1] += Math.Abs(fm0) + Math.Abs(fh);
                        // redFact = neff / npar spreads the group reduction over each fastener's
                        // capacity. Example: npar = 4 and kefl = 0.925 give neff ≈ 3.60 and
                        // redFact ≈ 0.90.
                        r0[j - 1] += redFact * Math.Abs(r0_temp);
                    }
                }

                //// line row combined check
                //// Pg 409
                double f0_ = Math.Abs(f0[j - 1]);
                double r0_ = r0[j - 1] * kmodc / gamma_m3;
                // The row's absolute demand is divided by its design resistance.
                ver_pg[j - 1] = f0_ / r0_;
            }
        }

        private double EffectiveNumberLateral(double d, bool predrill)
        {
            // For d ≤ 6 the result is npar raised to Kefl. Otherwise it is npar^0.9 * (a1 /
            // 13d)^0.25, capped at npar.
            if (d <= 6.0)
            {
                //// pag. 409
                return Math.Pow(npar, Kefl(d, predrill));
            }
            else
            {
                //// pag. 409
                return Math.Min(npar, Math.Pow(npar, 0.9) * Math.Pow(a1 / (13 * d), 0.25));
            }
        }

        /// <summary>
        /// Kefl is piecewise linear in a1/d: 1.0 at 14d or more, 0.85 at 10d and 0.7 at 7d. Between
        /// 4d and 7d it falls to 0.5, but only with predrill, and it is 0 otherwise. Example: d = 5
        /// and a1 = 60 give 0.925.
        /// </summary>
        private double Kefl(double d, bool predrill)
        {
            //// pag. 410
            double result = 0.0;
            if (a1 >= 14.0 * d)
            {
                result = 1.0;
            }
            else if (a1 >= 10.0 * d)
            {
                result = LinearInterpolation(a1, 10.0 * d, 0.85, 14.0 * d, 1.0);
            }
            else if (a1 >= 7.0 * d)
            {
                result = LinearInterpolation(a1, 7.0 * d, 0.7, 10.0 * d, 0.85);
            }
            else if (a1 >= 4.0 * d && predrill)
            {
                result = LinearInterpolation(a1, 4.0 * d, 0.5, 7.0 * d, 0.7);
            }

            return result;
        }

        /// <summary>
        /// Evaluates the straight line through (xa, ya) and (xb, yb) at x.
        /// </summary>
        private double LinearInterpolation(double x, double xa, double ya, double xb, double yb)
        {
            return (ya - yb) / (xa - xb) * (x - xb) + yb;
        }

        internal bool Verified()
        {
            return !Array.Exists(ver_pg, x => x > 1.0);
        }
    }

    public class SplittingCheck
    {
        public double f90rd;
        public double f90sdTot;
        public double uf;
        public int ntot;
        public double maxY;
        public double he;
        public double f90rk;
        public double f90sdM;
        public double f90sdV;

        //// Splitting Check----------------------------------------------------------------
        internal void Calculate(BaseDORVADEX projectData, MemberMRC member, Forces[] forces, double d, double kmodc)
        {
            // The member's width serves as b and its thickness as h in the splitting formula.
            double b = member.width;
            double h = member.thickness;

            ntot = forces.Length;

            //// These values are used for the obtaining the load arm of the tension force of the fastener group.
            //// pag. 410
            maxY = forces.Max(x => x.y);

            // he is half of b minus the largest fastener y. Example: b = 200 and maxY = 40 give he
            // = 60. With h = 50, f90rk = 14 * 50 * sqrt(60 / 0.7) ≈ 6481.
            he = b / 2 - maxY;
            f90rk = 14.0 * h * Math.Sqrt(he / (1.0 - he / b));
            f90rd = f90rk * kmodc / ((MaterialPartialSafetyFactorsMRC)projectData.safetyFactors.materialPartialSafetyFactors).gammaM2timber;

            f90sdM = 0.0;
            f90sdV = 0.0;
            for (int m = 0; m < ntot; m++)
            {
                double f90sdMtemp = forces[m].fm_90;
                double f90sdVtemp = forces[m].fv;

                // Only positive fm_90 values add to the moment part, while every fv adds by
                // absolute value.
                if (f90sdMtemp > 0)
                {
                    f90sdM += f90sdMtemp;
                }

                f90sdV += Math.Abs(f90sdVtemp);
            }

            f90sdTot = f90sdV + f90sdM;

            // The combined perpendicular demand is divided by the design splitting resistance.
            uf = f90sdTot / f90rd;
        }

        internal bool Verified()
        {
            return uf <= 1.0;
        }
    }
}
