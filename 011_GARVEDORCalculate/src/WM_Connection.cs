/*
 * Wood-to-masonry connection: reports WOOD_TO_MASONRY and inherits everything else, so member1
 * gets a kdens and kmodc of 1.
 */
using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class WM_Connection : CalcConnection {

        #region Methods implementation
        public override ConnectionType GetConnectionType() {
            return ConnectionType.WOOD_TO_MASONRY;
        }
        #endregion

        public WM_Connection(PlatesType plateType) :
            base(plateType) { }
    }
}
