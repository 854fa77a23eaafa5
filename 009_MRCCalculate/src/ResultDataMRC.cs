/*
 * Holds the per-product result tree of an MRC connection and combines the member checks into one
 * pass/fail result. The constructor builds the member, strength, thickness and axial-capacity
 * holders, and creates member3 only for DOUBLE connections; Verified consults member3 only in that
 * case. A steel member counts as passed without consulting its design verification.
 */
using System;

namespace MRC.Calculate
{
    using DORVADEX.Project;
    using Helper;
    using MRC;
    using Newtonsoft.Json;
    using CalculatorHelper;

    public class ResultDataMRC : ResultData
    {
        public ThicknessPenetrationLength thicknessPenetrationLength;
        public Strengths strengths;
        public AxialLoadCarryingCapacity axialLoadCarryingCapacity;
        public ResultMember member1;
        public ResultMember member2;
        public ResultMember member3;

        public ResultDataMRC(ConnectionType type)
        {
            member1 = new ResultMember();
            member2 = new ResultMember();
            if (type == ConnectionType.DOUBLE) member3 = new ResultMember();
            strengths = new Strengths();
            thicknessPenetrationLength = new ThicknessPenetrationLength();
            axialLoadCarryingCapacity = new AxialLoadCarryingCapacity();
        }

        internal bool Verified(ConnectionType connectionType, bool memberSteel1, bool memberSteel2, bool memberSteel3)
        {
            bool result;
            // The || short-circuits, so when memberSteel1 is true member1's Verified is never
            // called; for a non-DOUBLE connection the result is then decided by member2 alone.
            result = (memberSteel1 || member1.designVerification.Verified())
                && (memberSteel2 || member2.designVerification.Verified());
            
            if (connectionType.Equals(ConnectionType.DOUBLE))
            {
                result = result && (memberSteel3 || member3.designVerification.Verified());
            }
            return result;
        }
    }
}
