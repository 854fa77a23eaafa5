/*
 * Computes the joist hanger check from two loads, a header-side load and a joist-side load.
 * LoadBearingCalculation scales the plate's database loads by each member's kdens and psid and
 * keeps the smaller as fvrdj. SplittingCalculation picks a geometry branch from the applied Vup
 * and fills SplittingCapacity. Verification divides the larger of Vup and Vdown by those
 * capacities.
 */
using System;
using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class JoistHanger : CalcPlate {

        #region Methods implementation
        public override PlatesType GetPlateType() {
            return PlatesType.JOIST_HANGER;
        }

        /// <summary>
        /// The header side pairs with member1 and the joist side with member2; here zero loads are
        /// not replaced by nullr.
        /// </summary>
        public override void LoadBearingCalculation(LoadBearingCapacity abstractCapacity, DesignFactors member1, DesignFactors member2) {
            //                    header side || joist side 
            double headerSide = DBLoads.GetLoads()[0], joistSide = DBLoads.GetLoads()[1];

            // Умножение нагрузок на kdens каждого элемента
            double kds1 = headerSide   * member1.kdens;
            double kds2 = joistSide * member2.kdens;
            // массивы Capacity
            double fvrkj1 = kds1 * member1.psid;
            double fvrkj2 = kds2 * member2.psid;

            //                  header side, joist side
            double fvrdj = Math.Min(fvrkj1, fvrkj2);

            // Получение итоговых массивов значений
            JH_LoadBearingCapacity capacity = (JH_LoadBearingCapacity) abstractCapacity;
            // By position, the kdens products go to fvrk1j/fvrk2j and the psid products go to
            // fvrd1j/fvrd2j; fvrdj is the smaller psid product, so 8 and 5 give 5.
            capacity.SetCalculationData(kds1, kds2, fvrkj1, fvrkj2);
            capacity.SetResult(fvrdj);

        }
        public override void SplittingCalculation(CalcLoads GUIloads, CalcConnection connection, SplittingCapacity capacity) {
            CalcMember member1 = connection.member1;
            CalcMember member2 = connection.member2;

            JH_Load loads = (JH_Load) DBLoads;

            double fvrk90c1, fvrk90c2, fvrd90c;
            double fvrd90c1 = -1;

            // A nonzero Vup from the GUI loads selects the hchmin/hcjmin heights; otherwise the H
            // and hcjmax heights are used.
            if (((JH_Load) GUIloads).Vup != 0) {

                fvrk90c1 = 14 * member1.b * Math.Sqrt((member1.a - member2.a + hchmin) / (1 - ((member1.a - member2.a + hchmin) / member1.a)));
                fvrk90c2 = 14 * member2.b * Math.Sqrt((hcjmin) / (1 - ((hcjmin) / member2.a)));
            } else {

                fvrk90c1 = 14 * member1.b * Math.Sqrt((member2.a - (H - hcjmax)) / (1 - ((member2.a - (H - hcjmax)) / member1.a)));
                fvrk90c2 = 14 * member2.b * Math.Sqrt((member2.a - (H - hcjmax)) / (1 - ((member2.a - (H - hcjmax)) / member2.a)));
            }

            double fvrd90c2 = (fvrk90c2 * member2.designFactors.psid);

            // Wood-to-wood takes the smaller of both members' design values, and other connections
            // use member2 alone, leaving fvrd90c1 at -1; only fvrd90c is divided by umff, so 6000
            // and 4000 give 4.
            if (connection.GetConnectionType().Equals(ConnectionType.WOOD_TO_WOOD)) {
                fvrd90c1 = (fvrk90c1 * member1.designFactors.psid);
                fvrd90c = Math.Min(fvrd90c1, fvrd90c2) * Math.Pow(umff, -1);
            } else {
                fvrd90c = fvrd90c2 * Math.Pow(umff, -1);
            }

            // The stored fvrd90c1 and fvrd90c2 are not divided by umff, unlike fvrd90c.
            capacity.SetCalculatedData(fvrk90c1, fvrk90c2, fvrd90c1, fvrd90c2);
            capacity.SetResult(fvrd90c);
        }
        public override void Verification(CalcLoads loads, ResultData resultdata, bool splittingCheck) {
            JH_LoadBearingCapacity calcCapacity = (JH_LoadBearingCapacity) resultdata.loadBearingCapacity;
            JH_Load calcLoads = (JH_Load) loads;

            // Signed maximum: Vup = -5 and Vdown = 3 give 3.
            double maxLoad = Math.Max(calcLoads.Vup, calcLoads.Vdown);
            double juf = maxLoad / calcCapacity.fvrdj;

            double suf = -1;
            if (splittingCheck) {
                suf = maxLoad / resultdata.splittingCapacity.fvrd90c;
            }

            // alphac is -1 and there is no per-load array, since only one ratio is checked.
            resultdata.verification.SetResult(juf, suf, -1, null);
        }
        #endregion

        /// <summary>
        /// Высота видимой части накладки [mm]
        /// </summary>
        public double hchmin;
        /// <summary>
        /// Высота невидимой части накладки [mm]
        /// </summary>
        public double hchmax;

        /// <summary>
        /// Высота видимой части балки
        /// </summary>
        public double hcjmin;
        /// <summary>
        /// Высота невидимой части балки
        /// </summary>
        public double hcjmax;

        /// <summary>
        /// подгрузки с dataBase
        /// (или в выборе из всего списка)
        /// </summary>
        public double H;

        /// <summary>
        /// Sets DBLoads to JH_Load so that the cast in SplittingCalculation holds.
        /// </summary>
        public JoistHanger() {
            DBLoads = new JH_Load();
        }
    }
}
