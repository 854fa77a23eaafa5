/*
 * Reduces the weakest of three per-screw axial resistances by a group factor, and stores the
 * result and the effective screw count in public fields.
 */
using System;

namespace MRC.Calculate
{
    public class AxialCharacteristicCapacity
    {
        public double Fax_rk;
        public double n_ef_ax;

        public AxialCharacteristicCapacity()
        {
            
        }

        public void Calculate(int n_tot, WithdrawalCharacteristicResistance w,  HeadPullThroughCharacteristcResistance h, TensileCharacteristicResistance t)
        {
            n_ef_ax = Math.Pow(n_tot, 0.9);
            // With n_tot = 4, n_ef_ax = 4^0.9 ≈ 3.48, so Fax_rk is about 0.87 times the smallest
            // of the withdrawal, head pull-through and tensile values; n_tot = 0 gives 0/0, which
            // is NaN.
            Fax_rk = n_ef_ax / n_tot * Math.Min(w.Fax_w_rk, Math.Min(h.Fax_h_rk, t.Fax_t_rk));
        }
    }
}
