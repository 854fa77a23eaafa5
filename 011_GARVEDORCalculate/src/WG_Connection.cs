/*
 * Wood-to-ground connection: reports WOOD_TO_GROUND and inherits everything else, so member1 gets
 * a kdens and kmodc of 1.
 */
using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class WG_Connection : CalcConnection {

        #region Methods implementation
        public override ConnectionType GetConnectionType() {
            return ConnectionType.WOOD_TO_GROUND;
        }
        #endregion

        public WG_Connection(PlatesType plateType) :
            base(plateType) { }
    }
}
