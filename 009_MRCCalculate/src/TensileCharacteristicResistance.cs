/*
 * Copies the characteristic tensile strength ftens_k unchanged into Fax_t_rk, which
 * AxialCharacteristicCapacity compares with the other axial resistances.
 */
namespace MRC.Calculate
{
    public class TensileCharacteristicResistance
    {
        public double Fax_t_rk;

        public TensileCharacteristicResistance()
        {
            
        }

        public void Calculate(TensileStrength ts)
        {
            Fax_t_rk = ts.ftens_k;
        }
    }
}
