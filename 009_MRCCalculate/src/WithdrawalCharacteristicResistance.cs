/*
 * Picks the characteristic withdrawal resistance from two candidate values.
 */
using System;

namespace MRC.Calculate
{
    public class WithdrawalCharacteristicResistance
    {
        public double Fax_w_rk;

        public WithdrawalCharacteristicResistance()
        {
            
        }

        public void Calculate(WithdrawalStrength ws)
        {
            // A zero first value is treated as absent: with Fax1 = 0 and Fax2 = 5 the result is 5,
            // not the minimum 0.
            if (ws.Fax1_k_rk == 0)
            {
                Fax_w_rk = ws.Fax2_k_rk;
                return;
            }
            Fax_w_rk = Math.Min(ws.Fax1_k_rk, ws.Fax2_k_rk);
        }
    }
}
