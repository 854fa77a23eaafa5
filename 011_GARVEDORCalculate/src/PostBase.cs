/*
 * Computes the post base check for four loads, F1, F2, H1 and H2, with the same per-direction
 * capacity method as the angle bracket but without splitting. Verification sums the
 * load-to-capacity ratios, and Combined judges the result on juf alone.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class PostBase : CalcPlate {
        #region Methods implementation
        public override PlatesType GetPlateType() {
            return PlatesType.POST_BASE;
        }

        public override void LoadBearingCalculation(LoadBearingCapacity abstractCapacity, DesignFactors member1, DesignFactors member2) {
            // As for the bracket, zeros become nullr so capacities stay nonzero when kdens and
            // psid are nonzero; the list here has four entries.
            List<double> nullNF = DBLoads.GetLoads().Select(i => (i != 0) ? i : nullr).ToList();
            // Умножение нагрузок на kdens каждого элемента
            List<double> kds1 = nullNF.Select(i => i * member1.kdens).ToList();
            List<double> kds2 = nullNF.Select(i => i * member2.kdens).ToList();
            // массивы Capacity после умножения на возможное сочетание коэф.
            List<double> frkj1 = kds1.Select(i => i * member1.psid).ToList();
            List<double> frkj2 = kds2.Select(i => i * member2.psid).ToList();

            // Получение итоговых массивов значений
            AB_PB_LoadBearingCapacity capacity = (AB_PB_LoadBearingCapacity) abstractCapacity;
            capacity.SetCalculationData(kds1, kds2, frkj1, frkj2);

            // получить Minf12
            List<double> Minf12 = new List<double>();
            // Per-direction minimum of the two members, stored as frdj for Verification.
            for (int i = 0; i < nullNF.Count(); i++) {
                Minf12.Add(Math.Min(frkj1[i], frkj2[i]));
            }
            capacity.SetResult(Minf12);
        }
        public override void SplittingCalculation(CalcLoads loads, CalcConnection connection, SplittingCapacity capacity) {
            // Only the local parameter is reassigned; the caller's SplittingCapacity object is
            // unchanged and stays unfilled.
            capacity = null;
        }
        public override void Verification(CalcLoads loads, ResultData resultdata, bool splittingCheck) {

            List<double> calcLoads = loads.GetLoads();
            double juf = 0;

            // power is 1 when exactly one of F1, F2, H1 and H2 is nonzero, otherwise 2; loads {3,
            // 0, 0, 0} over a first capacity of 6 give juf = 0.5.
            int power = loads.GetLength() == 1 ? 1 : 2;

            List<double> calcCapacity = ((AB_PB_LoadBearingCapacity) resultdata.loadBearingCapacity).frdj;
            for (int i = 0; i < calcCapacity.Count; i++) {
                juf += Math.Pow((calcLoads[i] / calcCapacity[i]), power);
            }

            // Splitting is not processed
            double suf = -1;


            // Save all results to result data
            resultdata.verification.SetResult(juf, suf, power, null);
        }

        /// <summary>
        /// Prepare result data for main Calculate.Calculate class
        /// </summary>
        /// <param name="resultData"></param>
        /// <param name="splittingCheck"></param>
        public override void Combined(ResultData resultData, bool splittingCheck) {
            // Passing false makes the verdict 1 only when juf < 1, whatever splittingCheck holds,
            // since suf is always -1 here.
            base.Combined(resultData, false);
        }
        #endregion
        
        /// <summary>
        /// DBLoads becomes PB_Load, which gives the four-entry list used above.
        /// </summary>
        public PostBase() {
            DBLoads = new PB_Load();
        }
    }
}
