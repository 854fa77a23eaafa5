/*
 * Runs the three axial resistance calculations and then combines them into one capacity. It keeps
 * each result object in a public field so later steps, such as the lateral capacity, can read
 * them. The component objects are created once in the constructor and are refilled on every call.
 */
namespace MRC.Calculate
{
    public class AxialLoadCarryingCapacity
    {
        public WithdrawalCharacteristicResistance withdrawalCharacteristicResistance;
        public HeadPullThroughCharacteristcResistance headPullThroughCharacteristcResistance;
        public TensileCharacteristicResistance tensileCharacteristicResistance;
        public AxialCharacteristicCapacity axialCharacteristicCapacity;

        public AxialLoadCarryingCapacity()
        {
            withdrawalCharacteristicResistance = new WithdrawalCharacteristicResistance();
            headPullThroughCharacteristcResistance = new HeadPullThroughCharacteristcResistance();
            tensileCharacteristicResistance = new TensileCharacteristicResistance();
            axialCharacteristicCapacity = new AxialCharacteristicCapacity();
        }

        public void StartCalculateAxialLoadCarryingCapacity(Strengths strength, DORVADEX.CalcClasses.ProductDORVADEX product, 
            DORVADEX.Project.Material mat, int n_tot)
        {
            withdrawalCharacteristicResistance.Calculate(strength.withdrawalStrength);
            // Only head pull-through depends on the product geometry and on the material density
            // rho_k.
            headPullThroughCharacteristcResistance.Calculate(strength.headPullThroughStrength, product, mat.rho_k);
            tensileCharacteristicResistance.Calculate(strength.tensileStrength);
            // This call must come last because it reads the Fax values that the three calls above
            // have just written into the shared component objects.
            axialCharacteristicCapacity.Calculate(n_tot, withdrawalCharacteristicResistance,
                                                  headPullThroughCharacteristcResistance,
                                                  tensileCharacteristicResistance);
        }
    }
}
