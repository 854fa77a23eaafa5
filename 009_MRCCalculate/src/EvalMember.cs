/*
 * Groups one member's fastener coordinates, their computed Forces, and the values l and h.
 */
using DORVADEX.Project;

namespace MRC.Calculate
{
    public class EvalMember
    {
        public Coordinate[] coordinates;
        public Forces[] forces;
        public double l;
        public double h;

        public EvalMember()
        {
        }
    }
}
