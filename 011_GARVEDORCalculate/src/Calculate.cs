using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class Calculate {

        #region Initialize headers
        /// <summary>
        /// Подготавливает выбранную пластину к использованию.
        /// </summary>
        /// <param name="connectionType"></param>
        /// <param name="plateType"></param>
        /// <param name="splittingCheck"></param>
        public Calculate(ConnectionType connectionType, PlatesType plateType, bool splittingCheck) {
            this.plateType = plateType;
            
            InitalizeLoads(plateType);
            InitializeConnection(connectionType, plateType);

            this.splittingCheck = splittingCheck;
        }
        /// <summary>
        /// В зависимости от типа пластины, создает loads одного из трех подвидов
        /// </summary>
        /// <param name="plateType"></param>
        private void InitalizeLoads(PlatesType plateType) {
            switch (plateType) {
                case (PlatesType.ANGLE_BRACKETS): 
                    loads = new AB_Load();
                    break;
                case (PlatesType.JOIST_HANGER): 
                    loads = new JH_Load();
                    break;
                case (PlatesType.POST_BASE): 
                    loads = new PB_Load();
                    break;
            }
        }
        /// <summary>
        /// В зависимости от выбранного соединения создает connection одной из вариаций
        /// </summary>
        /// <param name="connectionType"></param>
        /// <param name="plateType"></param>
        private void InitializeConnection(ConnectionType connectionType, PlatesType plateType) {
            switch (connectionType) {
                case (ConnectionType.WOOD_TO_WOOD):
                    connection = new WW_Connection(plateType);
                    break;
                case (ConnectionType.WOOD_TO_MASONRY):
                    connection = new WM_Connection(plateType);
                    break;
                case (ConnectionType.WOOD_TO_CONCRETE):
                    connection = new WC_Connection(plateType);
                    break;
                case (ConnectionType.WOOD_TO_GROUND):
                    connection = new WG_Connection(plateType);
                    break;
            }
        }
        #endregion

        #region Пошаговый расчет
        #region Шаги
        /// <summary>
        /// Начало расчётного метода и помещение результатов в Result.
        /// </summary>
        /// <returns>Result</returns>
        public ResultData StartCalc() {
            ResultData resultdata = new ResultData(plateType, splittingCheck);

            #region WoodResistance calculation
            // #2 step
            CalculateWoodResistance(resultdata);
            #endregion

            // #3 step
            connection.plate.LoadBearingCalculation(resultdata.loadBearingCapacity, connection.member1.designFactors, connection.member2.designFactors);
            
            #region Splitting calculation
            // если splitting вычисляется - расчитать следующее
            // в противном случае - не устанавливайте Splitting Load Result
            if (splittingCheck) {
                // #4 step
                connection.plate.SplittingCalculation(loads, connection, resultdata.splittingCapacity);

            }
            #endregion

            #region Verification
            // #5 step
            connection.plate.Verification(loads, resultdata, splittingCheck);
            #endregion

            connection.plate.Combined(resultdata, splittingCheck);

            return resultdata;
        }
        #endregion

        #region Роли
        private void CalculateWoodResistance(ResultData resultData) {
            connection.member1.designFactors.kdens = resultData.kdens1 = connection.KdensCalculation(true);
            connection.member2.designFactors.kdens = resultData.kdens2 = connection.KdensCalculation(false);
        }
        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// Тип пластины
        /// </summary>
        public PlatesType plateType;
        /// <summary>
        /// Расчетный метод соединения древесины:
        /// (W-W)/(W-M)/(W-G)/(W-C) + 
        /// плита: (JH)/(AB)/(PB)
        /// </summary>
        public CalcConnection connection;
        
        /// <summary>
        /// Нагрузки, выбранные из GUI. Можно отдельно: JH_Load, AB_Load, PB_Load
        /// </summary>
        public CalcLoads loads;

        /// <summary>
        /// выполнять ли проверку расщепления FALSE/TRUE
        /// </summary>
        public bool splittingCheck;

        #endregion
    }

}
