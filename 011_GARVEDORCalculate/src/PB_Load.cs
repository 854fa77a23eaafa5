using System.Collections.Generic;

namespace GARVEDOR.Calculate {
    public class PB_Load : CalcLoads {

        #region GetLoads implementation
        /// <summary>
        /// Метод призван отдавать массив нагрузок формата
        /// List&lt;F1, F2, H1, H2&gt;
        /// </summary>
        /// <returns></returns>
        public override List<double> GetLoads() {
            return new List<double>() { F1, F2, H1, H2 };
        }
        #endregion

        /// <summary>
        /// Расчет вырывов (F1) в соотв. с EN 1995-1-1:2004, 8.5.1.1
        /// </summary>
        public double F1 { get; set; }
        /// <summary>
        /// Расчет выдергов (F2)
        /// </summary>
        public double F2 { get; set; }
        /// <summary>
        /// расчетные нагрузки заказчика
        /// </summary>
        public double H1 { get; set; }
        /// <summary>
        /// расчетные нагрузки заказчика
        /// </summary>
        public double H2 { get; set; }
    }
}
