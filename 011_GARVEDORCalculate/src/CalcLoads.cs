using System.Collections.Generic;

namespace GARVEDOR.Calculate {
    public abstract class CalcLoads {

        #region Methods
        /// <summary>
        /// Метод для получения выбранных значений нагрузок на пластину
        /// </summary>
        /// <returns>List двойных значений - нагрузок</returns>
        public abstract List<double> GetLoads();

        /// <summary>
        /// Функция, возвращающая кол-во ненулевых значений
        /// </summary>
        /// <returns>Количество ненулевых нагрузок</returns>
        public virtual int GetLength() {
            return GetLoads().RemoveAll(x => x != 0D);
        }
        #endregion
    }
}
