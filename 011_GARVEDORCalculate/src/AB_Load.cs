using System.Collections.Generic;

namespace GARVEDOR.Calculate {
    public class AB_Load : CalcLoads {

        #region GetLoads implementation
        /// <summary>
        /// Метод призван отдавать массив нагрузок формата
        /// List&lt;F1, F2, F3, F4, F5&gt;
        /// </summary>
        /// <returns></returns>
        public override List<double> GetLoads() {
            return new List<double>() { F1, F2, F3, F4, F5 };
        }
        #endregion

        /// <summary>
        /// Нагрузка на вырыв <para>angle bracket +</para>
        /// </summary>
        public double F1 { get; set; }
        /// <summary>
        /// Горизонтальная нагрузка <para>angle bracket →</para>
        /// </summary>
        public double F2 { get; set; }
        /// <summary>
        /// Разность  нагрузок <para>angle bracket +</para>
        /// </summary>
        public double F3 { get; set; }

        /// <summary>
        /// Ось 2 - Y <para>angle bracket ⊥</para>
        /// </summary>
        public double F4 { get; set; }
        /// <summary>
        /// Ось 3 - Z <para>angle bracket •</para>
        /// </summary>
        public double F5 { get; set; }
    }
}
