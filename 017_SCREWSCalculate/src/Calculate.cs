/*
 * Checks a timber screw connection: it takes member geometry and screw properties, computes
 * capacities and returns a pass or fail verdict. Calculate.StartCalc drives the work. It creates a
 * new ResultData, fills penetration depths and effective threaded lengths through CalcPenetration,
 * then computes the strengths of each member, then the capacities, then a utilization factor, and
 * returns 1 when utilization is below 1, else 0. The Calc* classes hold the inputs and some
 * intermediate values. Many of their methods store each result in a field as well as returning it,
 * and later steps read those fields, so the call order matters.
 */
using Newtonsoft.Json;
using SCREWS.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using Helper;

namespace SCREWS.Calculate
{
    /// <summary>
    /// Inputs for one connection: the two members, the penetration results, three point lists and
    /// the design load.
    /// </summary>
    public class CalcGeometryData
    {
        public CalcMember member1;
        public CalcMember member2;
        public CalcPenetration penetration;
        public CalcReferenceSystem system1;
        public CalcReferenceSystem system2;
        public CalcReferenceSystem system0;
        public Point centroid;
        /// <summary>
        /// npar times nper gives the screw count ns used in calculateLateralLoadBearingCapacity.
        /// </summary>
        public int npar;
        public int nper;
        public double spar;
        public double sper;
        /// <summary>
        /// Multiplied by 1000 before it is compared with capacities in
        /// calculateLateralLoadBearingCapacity and UtilizationFactor.
        /// </summary>
        public double designLoad;

        /// <summary>
        /// Creates every nested object up front, so callers can set values such as member1.height
        /// directly.
        /// </summary>
        public CalcGeometryData()
        {
            member1 = new CalcMember();
            member2 = new CalcMember();
            penetration = new CalcPenetration();
            system1 = new CalcReferenceSystem();
            system2 = new CalcReferenceSystem();
            system0 = new CalcReferenceSystem();
            centroid = new Point(0, 0);
        }
    }

    public class CalcMember
    {
        public double width;
        public double height;
        /// <summary>
        /// Grain angle in degrees; EmbedmentStrengthOther and calculateLateralLoadBearingCapacity
        /// convert it with DegreeToRadian.
        /// </summary>
        public double alpha;
        public double density;
        /// <summary>
        /// Passed as the first argument of Fvrk90c in calculateConnectionSplittingCapacity.
        /// </summary>
        public double he;

        public CalcTransformationMatrix[] transformationMatrix;
        public CalcEffectiveNumberOfFastener numberOfFastener;
        public CalcEdge edge;
        /// <summary>
        /// The constructor does not create this, so it stays null until assigned.
        /// </summary>
        public IEdgeVerificable edgeVerification;

        /// <summary>
        /// EmbedmentStrength branches on PLYWOOD, and CalculateK90 branches on GLULAM and LVL.
        /// </summary>
        public MaterialCategory material;

        public CalcMember()
        {
            edge = new CalcEdge();

            // Always two entries, and each one is created here.
            transformationMatrix = new CalcTransformationMatrix[2];
            transformationMatrix[0] = new CalcTransformationMatrix();
            transformationMatrix[1] = new CalcTransformationMatrix();

            numberOfFastener = new CalcEffectiveNumberOfFastener();
        }
    }

    /// <summary>
    /// Two spacings and four edge distances; the parameterless constructor leaves all of them at
    /// zero.
    /// </summary>
    public class CalcEdge
    {
        public double s1;
        public double s2;
        public double edge3t;
        public double edge3c;
        public double edge4t;
        public double edge4c;

        public CalcEdge(double s1, double s2, double e3t, double e3c, double e4t, double e4c)
        {
            this.s1 = s1;
            this.s2 = s2;
            edge3t = e3t;
            edge3c = e3c;
            edge4t = e4t;
            edge4c = e4c;
        }

        public CalcEdge() { }
    }

    public class CalcTransformationMatrix
    {
        public double t1;
        public double t2;
    }

    public class CalcEffectiveNumberOfFastener
    {
        public CalcNumberOfFastenersLaterallyLoaded laterallyLoadedFasteners;
        public CalcNumberOfFastenersAxiallyLoaded axiallyLoadedFasteners;

        public CalcEffectiveNumberOfFastener()
        {
            laterallyLoadedFasteners = new CalcNumberOfFastenersLaterallyLoaded();
            axiallyLoadedFasteners = new CalcNumberOfFastenersAxiallyLoaded();
        }
    }

    public class CalcNumberOfFastenersAxiallyLoaded
    {
        /// <summary>
        /// calculateCharacteristicAxialCapacity reads this value from member1 only and applies it
        /// to both members.
        /// </summary>
        public double psiefa;
    }

    /// <summary>
    /// Holds a list of points; X and Y return new lists of the coordinates in list order, and are
    /// empty when the list is empty.
    /// </summary>
    public class CalcReferenceSystem
    {
        public List<Point> coordinates;

        public CalcReferenceSystem()
        {
            coordinates = new List<Point>();
        }

        public List<double> X()
        {
            return coordinates.Select(p => p.X).ToList();
        }

        public List<double> Y()
        {
            return coordinates.Select(p => p.Y).ToList();
        }
    }

    public class Point
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Intermediate values for laterally loaded screw groups; the private fields carry JsonProperty
    /// so that Newtonsoft.Json serializes them along with the public results.
    /// </summary>
    public class CalcNumberOfFastenersLaterallyLoaded
    {
        [JsonProperty]
        private double alphaf;
        [JsonProperty]
        private double kefl;
        [JsonProperty]
        private double nefl;
        [JsonProperty]
        private int npar2;
        [JsonProperty]
        private double a1star;

        public double psiefla { get; set; }
        public double psiefl { get; set; }

        public CalcNumberOfFastenersLaterallyLoaded()
        {
        }

        public double Alphaf(double angle)
        {
            alphaf = (90 - angle) / 90 + angle / 90;
            return alphaf;
        }

        /// <summary>
        /// Adjusts a1 for the angle between alpha1 and alpha2, in degrees: a difference of exactly
        /// 90 takes a2, otherwise a1 is divided by the cosine of the difference, e.g. a1 = 50,
        /// alpha1 = 60, alpha2 = 0 gives 50 / 0.5 = 100.
        /// </summary>
        public double A1star(double alpha1, double alpha2, double a1, double a2)
        {
            // The comparison is exact, so only a difference of exactly 90, in either order, takes
            // the a2 branch.
            if (Math.Abs(alpha1 - alpha2) == 90)
            {
                a1star = a2;
            }
            else
            {
                a1star = a1 / Math.Cos(Helper.Helper.DegreeToRadian((Math.Abs(alpha1 - alpha2))));
            }
            return a1star;
        }

        /// <summary>
        /// Sets kefl in linear steps from the ratio of a1 to d: 1 at 14d or more, 0.85 to 1 between
        /// 10d and 14d, 0.7 to 0.85 between 7d and 10d, 0.5 to 0.7 between 4d and 7d (only when
        /// predrill is true), else 0. For example, d = 5 and a1 = 60 fall between 50 and 70, so
        /// kefl = 0.0075 × (60 − 70) + 1 = 0.925.
        /// </summary>
        public double Kefl(double d, double a1, bool predrill)
        {
            if (a1 >= 14 * d)
            {
                kefl = 1;
            }
            else if (a1 >= 10 * d)
            {
                // LinearInterpolation writes kefl itself; the return at the end picks that value
                // up.
                LinearInterpolation(a1, 10 * d, 0.85, 14 * d, 1);
            }
            else if (a1 >= 7 * d)
            {
                LinearInterpolation(a1, 7 * d, 0.7, 10 * d, 0.85);
            }
            else if ((a1 >= 4 * d) && (predrill))
            {
                LinearInterpolation(a1, 4 * d, 0.5, 7 * d, 0.7);
            }
            else
            {
                kefl = 0;
            }

            return kefl;
        }

        /// <summary>
        /// Evaluates the line through (xa, ya) and (xb, yb) at x and writes the result into kefl
        /// instead of returning it.
        /// </summary>
        private void LinearInterpolation(double x, double xa, double ya, double xb, double yb)
        {
            kefl = (((ya - yb) / (xa - xb)) * (x - xb)) + yb;
        }

        /// <summary>
        /// For d up to 6, npar is raised to the stored kefl, so Kefl must run first; if it has not,
        /// the stored 0 gives nefl = 1. Larger d uses min(npar, npar^0.9 × (a1/13d)^0.25) and
        /// ignores kefl.
        /// </summary>
        public double Nefl(double d, double npar, double a1)
        {
            if (d <= 6)
            {
                nefl = Math.Pow(npar, kefl);
            }
            else
            {
                nefl = Math.Min(npar, (Math.Pow(npar, 0.9)) * Math.Pow((a1 / (13 * d)), 0.25));
            }
            return nefl;
        }

        /// <summary>
        /// For each point, counts that point plus every other point whose X lies less than d away,
        /// and returns the largest count, also stored in npar2. For example, X values 0, 3 and 20
        /// with d = 5 give counts 2, 2 and 1, so the result is 2. An empty list yields 0 from
        /// SortedSet.Max.
        /// </summary>
        public int Npar(List<Point> list, double d)
        {
            SortedSet<int> npar = new SortedSet<int>();

            for (int i, j = 0; j < list.Count; j++)
            {
                i = 1;
                var x = list[j].X;
                for (int k = 0; k < list.Count; k++)
                {
                    if (j != k) {
                        var y = list[k].X;

                        if (Math.Abs(x - y) < d)
                        {
                            i++;
                        }
                    }
                }
                npar.Add(i);
            }
            npar2 = npar.Max;
            return npar2;
        }

        /// <summary>
        /// Stores the final factors: calculateLateralLoadBearingCapacity uses psiefla with the
        /// combined capacity and psiefl with the member-only capacities.
        /// </summary>
        public void SetResult(double psiefl, double psiefla)
        {
            this.psiefl = psiefl;
            this.psiefla = psiefla;
        }
    }

    /// <summary>
    /// Holds penetration depths and effective threaded lengths; each method stores its result in
    /// the matching property and also returns it.
    /// </summary>
    public class CalcPenetration
    {
        public double t1 { get; set; }
        public double t2 { get; set; }
        public double lef1 { get; set; }
        public double lef2 { get; set; }

        public CalcPenetration()
        {
        }

        public CalcPenetration(CalcPenetration sourceData)
        {
            t1 = sourceData.t1;
            t2 = sourceData.t2;
            lef1 = sourceData.lef1;
            lef2 = sourceData.lef2;
        }

        /// <summary>
        /// A single connection uses member1's height. A double connection takes the smaller of h1
        /// and the screw length left after h1 and h2, with lhead also removed by the head rule
        /// below. For example, l = 200, h1 = 60, h2 = 80 and lhead = 10 with a non-PAN head give x
        /// = 50, so t1 = 50.
        /// </summary>
        public double T1(double h1, double h2, double l, double lhead, TypeHead headType, bool doubleConnection, bool washer)
        {
            double t_1;
            if (!doubleConnection)
            {
                t_1 = h1;
            }
            else
            {
                double x;
                // The head length is deducted for any non-PAN head and for a PAN head with a
                // washer; only a PAN head without a washer keeps the full length.
                if (!(headType == TypeHead.PAN) || ((headType == TypeHead.PAN) && washer))
                {
                    x = l - h1 - h2 - lhead;
                }
                else
                {
                    x = l - h1 - h2;
                }
                t_1 = Math.Min(h1, x);
            }
            t1 = t_1;
            return t1;
        }

        /// <summary>
        /// A single connection uses the screw length left after member1, minus the head by the same
        /// rule as T1, e.g. l = 100, h1 = 40, lhead = 5 with a non-PAN head gives 55. A double
        /// connection uses member2's height.
        /// </summary>
        public double T2(double h1, double h2, double l, double lhead, TypeHead headType, bool doubleConnection, bool washer)
        {
            double t_2;
            if (!doubleConnection)
            {
                if (!(headType == TypeHead.PAN) || ((headType == TypeHead.PAN) && washer))
                {
                    t_2 = l - lhead - h1;
                }
                else
                {
                    t_2 = l - h1;
                }
            }
            else
            {
                t_2 = h2;
            }
            t2 = t_2;
            return t2;
        }

        /// <summary>
        /// For a single connection, the threaded length lg that extends beyond t2 counts in
        /// member1, with a floor of 0, e.g. lg = 70 and t2 = 55 give 15. For a double connection
        /// the result is min(lg, t1).
        /// </summary>
        public double Lef1(double t1, double t2, double lg, bool doubleConnection)
        {
            double lef_1;
            if (!doubleConnection)
            {
                lef_1 = lg > t2 ? lg - t2 : 0;
            }
            else
            {
                lef_1 = lg > t1 ? t1 : lg;
            }
            lef1 = lef_1;
            return lef_1;
        }

        /// <summary>
        /// For a single connection the result is min(lg, t2), so lg = 70 and t2 = 55 give 55, and
        /// with Lef1 the two lengths add up to lg. For a double connection it is 0 when lg ≤ t1, lg
        /// − t1 while lg &lt; t1 + t2, and h2 otherwise.
        /// </summary>
        public double Lef2(double t1, double t2, double lg, double h2, bool doubleConnection)
        {
            double lef_2;
            if (!doubleConnection)
            {
                lef_2 = lg > t2 ? t2 : lg;
            }
            else
            {
                if (lg > t1)
                {
                    lef_2 = lg < (t1 + t2) ? lg - t1 : h2;
                }
                else
                {
                    lef_2 = 0;
                }
            }
            lef2 = lef_2;
            return lef_2;
        }
    }

    public class CalcScrewData
    {
        public double d;
        public double d1;
        public double Myk;
        public double rhok1;
        public double rhok2;
        public double faxk;
        public double rhok1a;
        public double rhok2a;
        public double dhead;
        public double def;
        public double fheadk;
        public double ftensk;
        public double lg;
        public TypeHead headType;
        /// <summary>
        /// Used with lhead by T1 and T2; headType decides whether lhead is deducted.
        /// </summary>
        public double length;//screw length
        public double lhead;
        public double gammamc;
        public double fu;

        public CalcScrewData()
        {
        }
    }

    /// <summary>
    /// Set the inputs, then call StartCalc; each call replaces resultData with a fresh object.
    /// </summary>
    public class Calculate
    {
        public CalcGeometryData geometryData;
        public CalcScrewData screwData;
        /// <summary>
        /// Selects the penetration rules, the Single or Double lateral calculator, and nss = 2 in
        /// place of 1.
        /// </summary>
        public bool doubleConnection;
        public bool predrilling;
        public bool washer;
        /// <summary>
        /// Becomes psires 1 or 0, which switches the rope-effect addition on or off in
        /// FvrkCalculation.
        /// </summary>
        public bool ropeEffect;

        public ResultData resultData;
        public LoadDuration loadDuration;
        public int serviceClass;

        public Calculate()
        {
            geometryData = new CalcGeometryData();
            screwData = new CalcScrewData();
        }

        /// <summary>
        /// The order matters: WithdrawalStrength reads the lef values set here, the capacity steps
        /// read the strengths, and UtilizationFactor needs fvrdefc from CapacityCalculation.
        /// </summary>
        public int StartCalc()
        {
            resultData = new ResultData();
            //PENETRATION
            resultData.t1 = geometryData.penetration.T1(geometryData.member1.height, geometryData.member2.height, screwData.length, screwData.lhead, screwData.headType, doubleConnection, washer);
            resultData.t2 = geometryData.penetration.T2(geometryData.member1.height, geometryData.member2.height, screwData.length, screwData.lhead, screwData.headType, doubleConnection, washer);
            resultData.resultMember1.lef = geometryData.penetration.Lef1(resultData.t1, resultData.t2, screwData.lg, doubleConnection);
            resultData.resultMember2.lef = geometryData.penetration.Lef2(resultData.t1, resultData.t2, screwData.lg, geometryData.member2.height, doubleConnection);

            StrengthCalculation();
            CapacityCalculation();
            UtilizationFactor();

            int verdict = Combined();
            resultData.verdict = verdict;
            return verdict;
        }

        /// <summary>
        /// Axial capacity comes first because FvrkCalculation reads faxrkef for remax. The design
        /// factors come before splitting and lateral capacity because both read psid. Splitting
        /// comes before lateral capacity because that step reads fvrd90c.
        /// </summary>
        private void CapacityCalculation() {
            calculateCharacteristicAxialCapacity();
            calculateCharacteristicLateralLoadBearingCapacity();
            calculateLateralLoadBearingDesignFactors();
            calculateConnectionSplittingCapacity();
            calculateLateralLoadBearingCapacity();
        }

        private void calculateCharacteristicAxialCapacity() {
            ResultMember member1 = resultData.resultMember1;
            ResultMember member2 = resultData.resultMember2;

            double psiefa = geometryData.member1.numberOfFastener.axiallyLoadedFasteners.psiefa;
            double d = screwData.d;
            double d1 = screwData.d1;
            double dhead = screwData.dhead;

            CharacteristicAxialCapacity r = resultData.characteristicAxialCapacity;
            double lef1 = geometryData.penetration.lef1;
            double lef2 = geometryData.penetration.lef2;

            // Must run before Faxrkef1 and Faxrkef2, which multiply by the stored kd.
            r.Kd(d);

            double faxrkef1 = r.Faxrkef1(member1.strength.withdrowallStrength.faxk, d, lef1, psiefa, d1);
            double faxrkef2 = r.Faxrkef2(member2.strength.withdrowallStrength.faxk, d, lef2, psiefa, d1);
            double fheadrkef = r.Fheadrkef(member1.strength.headPullThrougthStrength.fheadk, dhead, psiefa);
            double ftrkef = r.Ftrkef(member1.strength.tensileStrength.tensile, psiefa);

            // Takes the larger of withdrawal in member1 and head pull-through, then caps it by
            // withdrawal in member2 and by tensile capacity. For example, 3000, 2500, 4000 and
            // 5000 give min(5000, min(3000, 4000)) = 3000.
            double min2 = Math.Min(Math.Max(faxrkef1, fheadrkef), faxrkef2);
            double finalMinValue = Math.Min(ftrkef, min2);

            r.SetResult(finalMinValue);
        }

        private void calculateCharacteristicLateralLoadBearingCapacity()
        {
            double myk = resultData.resultMember1.strength.yieldStrength.myk;
            double t1 = geometryData.penetration.t1;
            double t2 = geometryData.penetration.t2;

            // An int, so that Re can multiply by it.
            int psires = ropeEffect ? 1 : 0;

            CharacteristicLateralLoadBearingCapacity clc;
            if (!doubleConnection)
            {
                clc = new CharacteristicLateralLoadBearingCapacitySingle();
            }
            else
            {
                clc = new CharacteristicLateralLoadBearingCapacityDouble();
            }

            calculateCharacteristicLateralLoadBearingCapacity(clc, t1, t2, myk, psires);
        }

        /// <summary>
        /// Runs FvrkCalculation three times, each with a fresh calculator. The combined pair
        /// (member1 fha1k, member2 fha2k) goes to resultData. The pairs that use one member's fh0k
        /// give the per-member capacities stored in resultMember1 and resultMember2.
        /// </summary>
        private void calculateCharacteristicLateralLoadBearingCapacity(CharacteristicLateralLoadBearingCapacity calculator, double t1, double t2, double myk, int psires)
        {
            //First time
            if (!doubleConnection)
            {
                calculator = new CharacteristicLateralLoadBearingCapacitySingle();
            }
            else
            {
                calculator = new CharacteristicLateralLoadBearingCapacityDouble();
            }

            double fhk1 = resultData.resultMember1.strength.embedmentStrength.fha1k;
            double fhk2 = resultData.resultMember2.strength.embedmentStrength.fha2k;

            double fvrk = FvrkCalculation(calculator, fhk1, fhk2, t1, t2, myk, psires);

            calculator.SetResult(fvrk);
            resultData.characteristicLateralLoadBearingCapacity = calculator;

            //Second time member = 1
            resultData.betaRatio = calculator.Beta(fhk1, fhk2);

            if (!doubleConnection)
            {
                calculator = new CharacteristicLateralLoadBearingCapacitySingle();
            }
            else
            {
                calculator = new CharacteristicLateralLoadBearingCapacityDouble();
            }

            fhk1 = resultData.resultMember1.strength.embedmentStrength.fh0k;
            fhk2 = resultData.resultMember2.strength.embedmentStrength.fha1k;

            fvrk = FvrkCalculation(calculator, fhk1, fhk2, t1, t2, myk, psires);

            calculator.SetResult(fvrk);
            resultData.resultMember1.characteristicLateralLoadBearingCapacity = calculator;
            // The second embedment strength divided by the first, as in Beta.
            resultData.resultMember1.strength.embedmentStrength.betaRatio = fhk2 / fhk1;


            //Second time member = 2
            if (!doubleConnection)
            {
                calculator = new CharacteristicLateralLoadBearingCapacitySingle();
            }
            else
            {
                calculator = new CharacteristicLateralLoadBearingCapacityDouble();
            }

            fhk1 = resultData.resultMember1.strength.embedmentStrength.fha2k;
            fhk2 = resultData.resultMember2.strength.embedmentStrength.fh0k;

            fvrk = FvrkCalculation(calculator, fhk1, fhk2, t1, t2, myk, psires);

            calculator.SetResult(fvrk);
            resultData.resultMember2.characteristicLateralLoadBearingCapacity = calculator;
            resultData.resultMember2.strength.embedmentStrength.betaRatio = fhk2 / fhk1;
        }

        /// <summary>
        /// Computes the candidate failure-mode values, adds re to every entry from index 2 on
        /// (leaving the first two untouched), and returns the smallest. re is min(psires × smallest
        /// raw value, faxrkef/4). For example, values {5000, 6000, 3000, 3500} with faxrkef 4000
        /// and psires 1 give re = 1000, values {5000, 6000, 4000, 4500} and a result of 4000.
        /// </summary>
        private double FvrkCalculation(CharacteristicLateralLoadBearingCapacity calculator, double fhk1, double fhk2, double t1, double t2, double myk, int psires)
        {
            double remax = calculator.Remax(resultData.characteristicAxialCapacity.faxrkef);
            double beta = calculator.Beta(fhk1, fhk2);

            double[] vs = calculator.calculateCharacteristicLateralLoadBearingCapacityInternalValue(fhk1, fhk2, t1, t2, screwData.def, beta, myk);

            double re = calculator.Re(vs, psires, remax);

            for (int i = 2; i < vs.Length; i++)
            {
                vs[i] = vs[i] + re;
            }

            return vs.Min();
        }

        private void calculateLateralLoadBearingDesignFactors()
        {
            LateralLoadBearingDesignFactors m1 = resultData.resultMember1.lateralLoadBearingDesignFactors;
            LateralLoadBearingDesignFactors m2 = resultData.resultMember2.lateralLoadBearingDesignFactors;
            double gammamc = screwData.gammamc;

            double kmodc1 = m1.Kmodc(loadDuration, serviceClass);
            double kmodc2 = m2.Kmodc(loadDuration, serviceClass);

            // For example, kmodc 0.8 and gammamc 1.3 give psid of about 0.615.
            double psid1 = kmodc1 / gammamc;
            double psid2 = kmodc2 / gammamc;

            m1.SetResult(psid1);
            m2.SetResult(psid2);
        }

        private void calculateConnectionSplittingCapacity()
        {
            ConnectionSplittingCapacity m1 = resultData.resultMember1.splittingCapacity;
            ConnectionSplittingCapacity m2 = resultData.resultMember2.splittingCapacity;

            // The member's height goes into Fvrk90c as b and its width as h.
            double b1 = geometryData.member1.height;
            double h1 = geometryData.member1.width;
            double psid1 = resultData.resultMember1.lateralLoadBearingDesignFactors.psid;
            double b2 = geometryData.member2.height;
            double h2 = geometryData.member2.width;
            double psid2 = resultData.resultMember2.lateralLoadBearingDesignFactors.psid;
            double he1 = geometryData.member1.he;
            double he2 = geometryData.member2.he;

            double fvrk90c1 = m1.Fvrk90c(he1, b1, h1);
            double fvrk90c2 = m2.Fvrk90c(he2, b2, h2);

            double fvrd90c1 = m1.Fvrd90c(fvrk90c1, psid1);
            double fvrd90c2 = m2.Fvrd90c(fvrk90c2, psid2);

            // The member with the lower value sets the combined splitting capacity.
            resultData.fvrd90c = Math.Min(fvrd90c1, fvrd90c2);
        }

        private void calculateLateralLoadBearingCapacity()
        {
            LateralLoadBearingCapacity m1 = resultData.resultMember1.lateralLoadBearingCapacity;
            LateralLoadBearingCapacity m2 = resultData.resultMember2.lateralLoadBearingCapacity;

            // ns is the total screw count; nss is 2 for a double connection and 1 otherwise.
            int ns = geometryData.npar * geometryData.nper;
            int nss = doubleConnection ? 2 : 1;

            double fvrk = resultData.characteristicLateralLoadBearingCapacity.fvrk;
            double m1fvrk = resultData.resultMember1.characteristicLateralLoadBearingCapacity.fvrk;
            double m2fvrk = resultData.resultMember2.characteristicLateralLoadBearingCapacity.fvrk;

            double psiefla1 = geometryData.member1.numberOfFastener.laterallyLoadedFasteners.psiefla;
            double psiefla2 = geometryData.member2.numberOfFastener.laterallyLoadedFasteners.psiefla;

            double psiefl1 = geometryData.member1.numberOfFastener.laterallyLoadedFasteners.psiefl;
            double psiefl2 = geometryData.member2.numberOfFastener.laterallyLoadedFasteners.psiefl;

            double psid1 = resultData.resultMember1.lateralLoadBearingDesignFactors.psid;
            double psid2 = resultData.resultMember2.lateralLoadBearingDesignFactors.psid;

            double fvrd90c = resultData.fvrd90c;

            double m1fvrd90c = resultData.resultMember1.splittingCapacity.fvrd90c;
            double m2fvrd90c = resultData.resultMember2.splittingCapacity.fvrd90c;


            double Fd = geometryData.designLoad;

            double alpha1 = geometryData.member1.alpha;
            double alpha2 = geometryData.member2.alpha;

            // The combined-pair fvrk goes with psiefla, and the per-member fvrk values go with
            // psiefl.
            double fvrdefc1 = m1.Fvrdefac(fvrk, nss, ns, psiefla1, psid1);
            double fvrdefc2 = m2.Fvrdefac(fvrk, nss, ns, psiefla2, psid2);
            double fvrdef0c1 = m1.Fvrdef0c(m1fvrk, nss, ns, psiefl1, psid1);
            double fvrdef0c2 = m2.Fvrdef0c(m2fvrk, nss, ns, psiefl2, psid2);

            double fvrdef90c;
            // If either member's splitting capacity is no greater than designLoad × 1000 × sin of
            // that member's angle, the combined splitting capacity fvrd90c is used as it is.
            if(m1fvrd90c <= Fd * 1000 * Math.Sin(Helper.Helper.DegreeToRadian(alpha1)) || m2fvrd90c <= Fd * 1000 * Math.Sin(Helper.Helper.DegreeToRadian(alpha2)))
            {
                fvrdef90c = fvrd90c;
            }
            else
            {
                // Otherwise the smallest of the listed capacities is taken. A member-only capacity
                // is divided by |cos α| and included only when the angles fall in that branch,
                // e.g. alpha1 = 60 doubles fvrdef0c1.
                if ((alpha1 > 0 && alpha1 < 180) && (alpha2 > 0 && alpha2 < 90))
                {
                    fvrdef90c = new double[] { fvrdefc1, fvrdefc2, fvrdef0c1 / Math.Abs(Math.Cos(Helper.Helper.DegreeToRadian(alpha1))),
                                            fvrdef0c2 / Math.Abs(Math.Cos(Helper.Helper.DegreeToRadian(alpha2))) }.Min();
                }
                else if (alpha1 < 180 && alpha2 == 90)
                {
                    fvrdef90c = new double[] { fvrdefc1, fvrdefc2, fvrdef0c1 / Math.Abs(Math.Cos(Helper.Helper.DegreeToRadian(alpha1))) }.Min();
                }
                else if (alpha1 == 180 && alpha2 < 90)
                {
                    fvrdef90c = new double[] { fvrdefc1, fvrdefc2, fvrdef0c2 / Math.Abs(Math.Cos(Helper.Helper.DegreeToRadian(alpha2))) }.Min();
                }
                else
                {
                    // Any other angle combination uses only the two combined-pair capacities.
                    fvrdef90c = Math.Min(fvrdefc1, fvrdefc2);
                }
            }

            // UtilizationFactor divides the scaled design load by this value.
            resultData.fvrdefc = fvrdef90c;
        }

        private void StrengthCalculation()
        {
            YieldStrength();
            EmbedmentStrength();
            WithdrawalStrength();
            HeadPullThrougthStrength();
            TensileStrength();
        }

        private void YieldStrength()
        {
            double fu = screwData.fu;
            double myR2 = 0.3 * fu * Math.Pow(screwData.def, 2.6);
            // Both members share one myk, min(1000 × Myk, 0.3 × fu × def^2.6).
            resultData.resultMember1.strength.yieldStrength.myk = resultData.resultMember2.strength.yieldStrength.myk = Math.Min((1000 * screwData.Myk), myR2);
        }

        private void EmbedmentStrength()
        {
            EmbedmentStrength member1Calc = resultData.resultMember1.strength.embedmentStrength;
            EmbedmentStrength member2Calc = resultData.resultMember2.strength.embedmentStrength;

            // Plywood gets one density-based value for all three strengths. Other materials go
            // through EmbedmentStrengthOther, with firstTime true for member1 and false for
            // member2.
            if (geometryData.member1.material.Equals(MaterialCategory.PLYWOOD))
            {
                EmbedmentStrengthPly(member1Calc, screwData.rhok1);
            }
            else {
                EmbedmentStrengthOther(member1Calc, screwData.rhok1, geometryData.member1, geometryData.member2, true);
            }

            if (geometryData.member2.material.Equals(MaterialCategory.PLYWOOD))
            {
                EmbedmentStrengthPly(member2Calc, screwData.rhok2);
            }
            else
            {
                EmbedmentStrengthOther(member2Calc, screwData.rhok2, geometryData.member2, geometryData.member1, false);
            }
        }

        /// <summary>
        /// Uses the same value for fh0k, fha1k and fha2k: def up to 6 uses def^-0.3, larger def
        /// uses (1 − 0.01 × def).
        /// </summary>
        private void EmbedmentStrengthPly(EmbedmentStrength emb, double rhok)
        {
            if (screwData.def <= 6)
            {
                emb.fh0k = emb.fha1k = emb.fha2k = 0.11 * rhok * Math.Pow(screwData.def, -0.3);
            }
            else
            {
                emb.fh0k = emb.fha1k = emb.fha2k = 0.11 * rhok * (1 - 0.01 * screwData.def);
            }
        }

        /// <summary>
        /// For def up to 6 there is no angle effect: all three values are equal, and predrilling
        /// picks the formula. Above 6, fh0k is reduced per angle as fh0k / (k90 sin²α + cos²α). For
        /// example, α = 90 with k90 = 1.4 gives fh0k / 1.4, while α = 0 gives fh0k.
        /// </summary>
        private void EmbedmentStrengthOther(EmbedmentStrength result, double rhok, CalcMember mainMember, CalcMember otherMember, bool firstTime)
        {
            if (screwData.def <= 6)
            {
                if (predrilling)
                {
                    result.fha1k = result.fha2k = result.fh0k = 0.082 * (1 - 0.01 * screwData.def) * rhok;
                }
                else
                {
                    result.fha1k = result.fha2k = result.fh0k = 0.082 * rhok * Math.Pow(screwData.def, -0.3);
                }
            }
            else
            {
                result.fh0k = 0.082 * (1 - 0.01 * screwData.def) * rhok;
                result.k90 = CalculateK90(mainMember.material, rhok);

                // The firstTime flag swaps main and other so that, for both members, fha1k always
                // uses member1's angle and fha2k always uses member2's angle.
                if (firstTime)
                {
                    result.fha1k = result.fh0k / (result.k90 * Math.Pow(Math.Sin(Helper.Helper.DegreeToRadian(mainMember.alpha)), 2) + Math.Pow(Math.Cos(Helper.Helper.DegreeToRadian(mainMember.alpha)), 2));
                    result.fha2k = result.fh0k / (result.k90 * Math.Pow(Math.Sin(Helper.Helper.DegreeToRadian(otherMember.alpha)), 2) + Math.Pow(Math.Cos(Helper.Helper.DegreeToRadian(otherMember.alpha)), 2));
                }
                else
                {
                    result.fha1k = result.fh0k / (result.k90 * Math.Pow(Math.Sin(Helper.Helper.DegreeToRadian(otherMember.alpha)), 2) + Math.Pow(Math.Cos(Helper.Helper.DegreeToRadian(otherMember.alpha)), 2));
                    result.fha2k = result.fh0k / (result.k90 * Math.Pow(Math.Sin(Helper.Helper.DegreeToRadian(mainMember.alpha)), 2) + Math.Pow(Math.Cos(Helper.Helper.DegreeToRadian(mainMember.alpha)), 2));
                }
            }

        }

        /// <summary>
        /// k90 rises by 0.015 per unit of def. GLULAM and LVL start from 1.35 when rhok is up to
        /// 465 and from 0.90 above it; other materials start from 1.30.
        /// </summary>
        private double CalculateK90(MaterialCategory material, double rhok)
        {
            double k90;
            if (material == MaterialCategory.GLULAM || material == MaterialCategory.LVL)
            {
                if (rhok <= 465)
                {
                    k90 = 1.35 + 0.015 * screwData.def;
                }
                else
                {
                    k90 = 0.90 + 0.015 * screwData.def;
                }
            }
            else
            {
                k90 = 1.30 + 0.015 * screwData.def;
            }
            return k90;
        }

        /// <summary>
        /// Each member's faxk is the smaller of a formula based on density and effective length and
        /// the screw's faxk scaled by (rhok/rhok1a)^0.8. A lef of 0 makes lef^-0.1 infinite, so the
        /// scaled value is chosen.
        /// </summary>
        private void WithdrawalStrength()
        {
            double lef1 = resultData.resultMember1.lef;
            double lef2 = resultData.resultMember2.lef;

            double f1_1 = 0.52 * Math.Pow(screwData.d, -0.5) * Math.Pow(lef1, -0.1) * Math.Pow(geometryData.member1.density, 0.8);
            double f1_2 = screwData.faxk * Math.Pow(screwData.rhok1 / screwData.rhok1a, 0.8);

            double f2_1 = 0.52 * Math.Pow(screwData.d, -0.5) * Math.Pow(lef2, -0.1) * Math.Pow(geometryData.member2.density, 0.8);
            double f2_2 = screwData.faxk * Math.Pow((screwData.rhok2 / screwData.rhok1a), 0.8);

            resultData.resultMember1.strength.withdrowallStrength.faxk = Math.Min(f1_1, f1_2);
            resultData.resultMember2.strength.withdrowallStrength.faxk = Math.Min(f2_1, f2_2);
        }

        private void HeadPullThrougthStrength()
        {
            // The screw's fheadk scaled by (member density ratio to rhok2a)^0.8.
            resultData.resultMember1.strength.headPullThrougthStrength.fheadk = screwData.fheadk * Math.Pow(screwData.rhok1 / screwData.rhok2a, 0.8);
            resultData.resultMember2.strength.headPullThrougthStrength.fheadk = screwData.fheadk * Math.Pow(screwData.rhok2 / screwData.rhok2a, 0.8);
        }

        private void TensileStrength()
        {
            // Both members get ftensk × 1000.
            resultData.resultMember1.strength.tensileStrength.tensile = resultData.resultMember2.strength.tensileStrength.tensile = screwData.ftensk * 1000;
        }

        private void UtilizationFactor()
        {
            // For example, designLoad 5 becomes 5000; with fvrdefc 6250, uf = 0.8 and Combined
            // returns 1.
            resultData.uf = (geometryData.designLoad * 1000) / resultData.fvrdefc;
        }

        private int Combined()
        {
            // A uf of exactly 1, or NaN, falls through to 0.
            if (resultData.uf < 1)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
