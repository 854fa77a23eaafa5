using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class WC_Connection : CalcConnection {

        #region Methods implementation
        public override ConnectionType GetConnectionType() {
            return ConnectionType.WoodConcerete;
        }
        #endregion

        public WC_Connection(PlatesType plateType) :
            base(plateType) { }
    }
}
