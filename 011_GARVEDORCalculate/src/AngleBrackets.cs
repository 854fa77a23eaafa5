/*
 * Computes the angle bracket check for up to five load directions, F1 to F5.
 * LoadBearingCalculation turns the plate's own database loads (DBLoads) into per-direction
 * capacities, scaled by each member's kdens and psid, and keeps the smaller one for each
 * direction. SplittingCalculation fills SplittingCapacity from member geometry using formulas
 * 19.21a/b of CEN/TS 1995-1-1:2010. Verification then divides the loads passed in by those
 * capacities to get juf and suf. Calculate runs these steps in that order, so Verification relies
 * on frdj, and on splittingCapacity when splittingCheck is true, having been set first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class AngleBrackets : CalcPlate {

        #region Methods implementation
        public override PlatesType GetPlateType() {
            return PlatesType.ANGLE_BRACKETS;
        }

        public override void LoadBearingCalculation(LoadBearingCapacity abstractCapacity, DesignFactors member1, DesignFactors member2) {
            // Zero database loads become nullr (0.000001), so capacities stay nonzero when kdens
            // and psid are nonzero, and the divisions in Verification avoid zero; {5, 0, 0, 0, 0}
            // becomes {5, 0.000001, 0.000001, 0.000001, 0.000001}.
            List<double> nullNF = DBLoads.GetLoads().Select(i => (i != 0) ? i : nullr).ToList();
            // Умножение нагрузок на kdens каждого элемента
            List<double> kds1 = nullNF.Select(i => i * member1.kdens).ToList();
            List<double> kds2 = nullNF.Select(i => i * member2.kdens).ToList();
            // массивы Capacity после умножения на возможное сочетание коэф.
            List<double> frkj1 = kds1.Select(i => i * member1.psid).ToList();
            List<double> frkj2 = kds2.Select(i => i * member2.psid).ToList();

            // Получение итоговых массивов значений 
            AB_PB_LoadBearingCapacity capacity = (AB_PB_LoadBearingCapacity) abstractCapacity;
            // By parameter position, the kdens-only lists go to frkj1/frkj2 and the psid-scaled
            // lists go to frdj1/frdj2.
            capacity.SetCalculationData(kds1, kds2, frkj1, frkj2);

            // получить Minf12
            List<double> Minf12 = new List<double>();
            // Element-wise minimum over the two members: frkj1 {4, 2} and frkj2 {3, 5} give {3,
            // 2}, which is stored as frdj and read by Verification.
            for (int i = 0; i < nullNF.Count(); i++) {
                Minf12.Add(Math.Min(frkj1[i], frkj2[i]));
            }
            capacity.SetResult(Minf12);
        }
        public override void SplittingCalculation(CalcLoads GUIloads, CalcConnection connection, SplittingCapacity capacity) {
            CalcMember member1 = connection.member1;
            CalcMember member2 = connection.member2;

            // DBLoads is created as AB_Load in the constructor, so this cast holds while DBLoads
            // is not replaced by another CalcLoads type.
            AB_Load loads = (AB_Load) DBLoads;

            // По ф.19.21b CEN/TS 1995-1-1:2010
            double fvrk2c = 14 * member2.b * Math.Sqrt((member2.a - 20) / (1 - ((member2.a - 20) / member2.a)));

            // 0- fvrk90c
            double fvrk90c;
            // Exactly one nonzero load uses member1.l as the loaded height in 19.21b; otherwise
            // the F4/F5 test comes first, and only after it the 19.21a branch with hchmax.
            if (loads.GetLength() == 1) {
                // представим hc = member1.l || ширина накладки (с несущей)
                // По ф.19.21b CEN/TS 1995-1-1:2010
                fvrk90c = 14 * member1.b * Math.Sqrt((member1.l - 20) / (1 - ((member1.l - 20) / member1.a)));
            } else if (loads.F4 != nullr || loads.F5 != nullr) {
                // umff / nullr = 1000 / 0.000001 = 1e9; traced on, fvrk90c1 becomes 1e6 × psid for
                // wood-to-wood.
                fvrk90c = umff * Math.Pow(nullr, -1);
            } else {
                // По ф.19.21a CEN/TS 1995-1-1:2010
                fvrk90c = 14 * member1.a * Math.Sqrt((((member1.b- member1.l)/2) + hchmax)/(1- ((((member1.b- member1.l)/2) + hchmax)/member1.b)));
            }

            // 1 - fvrk90c1
            double fvrk90c1;
            // Only wood-to-wood connections use member1 for splitting; other connections store -1,
            // which the Max calls in Verification pass over when fvrd90c2 is positive.
            if (connection.GetConnectionType().Equals(ConnectionType.WOOD_TO_WOOD)) {
                fvrk90c1 = (fvrk90c * member1.designFactors.psid)
                                * Math.Pow(umff, -1);
            } else {
                fvrk90c1 = -1;
            }


            // 2 - fvrk90c2
            double fvrk90c2 = (fvrk2c * member2.designFactors.psid)
                * Math.Pow(umff, -1);

            // Stored by position: fvrk90c and fvrk2c go in as the characteristic values, and the
            // psid-scaled, /1000 values go in as fvrd90c1 and fvrd90c2, which Verification reads.
            capacity.SetCalculatedData(fvrk90c, fvrk2c, fvrk90c1, fvrk90c2);
        }
        public override void Verification(CalcLoads loads, ResultData resultdata, bool splittingCheck) {

            List<double> calcLoads = loads.GetLoads();
            double juf = 0;

            // One nonzero load gives a linear sum and several give a sum of squares; GetLength
            // counts nonzero entries by removing them from a fresh list.
            int power = loads.GetLength() == 1 ? 1 : 2;

            List<double> calcCapacity = ((AB_PB_LoadBearingCapacity) resultdata.loadBearingCapacity).frdj;
            for (int i = 0; i < calcCapacity.Count; i++) {
                // calcLoads needs at least as many entries as frdj, five for AB_Load; loads {2, 1}
                // over capacities {4, 2} with power 2 give 0.25 + 0.25 = 0.5.
                juf += Math.Pow((calcLoads[i] / calcCapacity[i]), power);
            }

            // Начало вычисления splitting
            double suf = -1;
            double[] suf_n = null;
            if (splittingCheck) {
                suf_n = new double[calcLoads.Count];

                SplittingCapacity calcSplitting = resultdata.splittingCapacity;

                // F1 is checked only against the larger of the two splitting capacities.
                suf_n[0] = calcLoads[0] / Math.Max(calcSplitting.fvrd90c1, calcSplitting.fvrd90c2);
                for (int i = 1; i < calcLoads.Count; i++) {
                    // F2 and F3 use factor_1, and F4 and F5 use factor_2; with F2 = 3, fvrd90c1 =
                    // -1, fvrd90c2 = 6 and factor_1 = 2, the result is max(-3, 1) = 1.
                    double factor = (i < 3) ? factor_1 : factor_2;
                    //                       F/fvrd90c1        F*factor/fvrd90c2
                    suf_n[i] = Math.Max(calcLoads[i]/calcSplitting.fvrd90c1, 
                                        (calcLoads[i]*factor)/calcSplitting.fvrd90c2);
                }
                // suf is the worst direction; it stays -1 when splittingCheck is false, and
                // Combined reads it only when the check is on.
                suf = suf_n.Max();
            }
            // Конец вычисления splitting

            // Сохранение результатов в resultdata.verification
            resultdata.verification.SetResult(juf, suf, power, suf_n);
        }
        #endregion

        /// <summary>
        /// Ln1
        /// </summary>
        public double hchmax;

        /// <summary>
        /// подгрузки с dataBase
        /// </summary>
        public double H;
        /// <summary>
        /// Множитель для нагрузок F2, F3
        /// </summary>
        public double factor_1;
        /// <summary>
        /// Множитель для нагрузок F4, F5
        /// </summary>
        public double factor_2;

        /// <summary>
        /// Gives DBLoads the AB_Load shape that the cast and the five-entry lists above rely on.
        /// </summary>
        public AngleBrackets() {
            DBLoads = new AB_Load();
        }
    }
}
