using GARVEDOR.Project;
using System.Collections.Generic;

namespace GARVEDOR.Calculate {
    public class ResultData {
        #region Constructor
        /// <summary>
        /// Создает capacity по типу пластины - AB | JH | PB
        /// и, при необходимости, capacity для splitting
        /// </summary>
        /// <param name="plateType"></param>
        /// <param name="splittingCheck"></param>
        public ResultData(PlatesType plateType, bool splittingCheck) {
            if (plateType.Equals(PlatesType.ANGLE_BRACKETS) || plateType.Equals(PlatesType.POST_BASE)) {
                loadBearingCapacity = new AB_PB_LoadBearingCapacity();
            } else {
                loadBearingCapacity = new JH_LoadBearingCapacity();
            }

            if (splittingCheck) {
                splittingCapacity = new SplittingCapacity();
            }

            verification = new Verification();
        }
        #endregion

        public LoadBearingCapacity loadBearingCapacity;
        public SplittingCapacity splittingCapacity;
        public Verification verification;

        /// <summary>
        /// 0 - проверка не пройдена 1 - проверка пройдена
        /// </summary>
        public int verdict;
        public double kdens1;
        public double kdens2;
        public List<string> unsuitableReasonList = new List<string>();
    }
}
