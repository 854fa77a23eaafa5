/*
 * Empty common base; plates downcast it to AB_PB_LoadBearingCapacity or JH_LoadBearingCapacity.
 */
namespace GARVEDOR.Calculate {
    public abstract class LoadBearingCapacity {
    }
}
