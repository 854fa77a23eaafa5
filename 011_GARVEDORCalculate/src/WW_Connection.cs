/*
 * Wood-to-wood connection: both members get kdens and kmodc from their own values, instead of
 * member1 being fixed at 1.
 */
using GARVEDOR.Project;
using System.Linq;
using System;

namespace GARVEDOR.Calculate {
    public class WW_Connection : CalcConnection {

        #region Methods implementation
        public override ConnectionType GetConnectionType() {
            return ConnectionType.WOOD_TO_WOOD;
        }

        public override double KmodcCalculation(bool isMember1, LoadDuration loadDuration, int serviceClass) {
            return Kmodc(loadDuration, serviceClass);
        }

        /// <summary>
        /// rhok 420, rhoa 350 and rdf 0.5 give about 1.095, which is capped to 1.
        /// </summary>
        public override double KdensCalculation(bool isMember1) {
            double rhok = isMember1 ? plate.rhok1 : plate.rhok2;
            return System.Math.Min(1, KdensCandidate(rhok));
        }
        #endregion

        public WW_Connection(PlatesType plateType) : 
            base(plateType) {
        }
    }
}
