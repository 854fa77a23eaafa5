/*
 * Wood-to-concrete connection: reports WOOD_TO_CONCRETE and inherits everything else, so member1
 * gets a kdens and kmodc of 1.
 */
using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class WC_Connection : CalcConnection {

        #region Methods implementation
        public override ConnectionType GetConnectionType() {
            return ConnectionType.WOOD_TO_CONCRETE;
        }
        #endregion

        public WC_Connection(PlatesType plateType) :
            base(plateType) { }
    }
}
