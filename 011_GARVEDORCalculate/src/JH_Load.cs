using System.Collections.Generic;

namespace GARVEDOR.Calculate {
    public class JH_Load : CalcLoads {

        #region GetLoads implementation
        /// <summary>
        /// Метод призван отдавать массив нагрузок формата
        /// List&lt;Vup_headerSide, Vdown_joistSide&gt;
        /// </summary>
        /// <returns></returns>
        public override List<double> GetLoads() {
            return new List<double>() {headerSide, joistSide};
        }

        /// <summary>
        /// Количество ненулевых усилий Vup, Vdown
        /// </summary>
        /// <returns></returns>
        public override int GetLength() {
            int nonZeroCount = 0;
            if (Vup != 0) nonZeroCount++;
            if (Vdown != 0) nonZeroCount++;

            return nonZeroCount;
        }
        #endregion

        /// <summary>
        /// Нагрузки на header
        /// </summary>
        public double headerSide;
        /// <summary>
        /// Нагрузки на joist
        /// </summary>
        public double joistSide;

        /// <summary>
        /// Верхнее усилие
        /// (? '+' если направлено вверх // '-' если направлено вниз)
        /// </summary>
        public double Vup { get; set; }
        /// <summary>
        /// Нижнее усилие
        /// (? '+' если направлено вверх // '-' если направлено вниз)
        /// </summary>
        public double Vdown { get; set; }

    }
}
