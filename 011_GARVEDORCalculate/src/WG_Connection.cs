using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class WG_Connection : CalcConnection {

        #region Methods implementation
        public override ConnectionType GetConnectionType() {
            return ConnectionType.WoodSteel;
        }
        #endregion

        public WG_Connection(PlatesType plateType) :
            base(plateType) { }
    }
}
