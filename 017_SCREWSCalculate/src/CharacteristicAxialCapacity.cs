/*
 * Computes the characteristic axial values of a screw: withdrawal in each member, head
 * pull-through and tensile capacity, each scaled by psiefa. Calculate combines them and stores the
 * governing value with SetResult. Kd must be called before Faxrkef1 and Faxrkef2, because Faxrkef
 * multiplies by the stored kd.
 */
using Helper;
using System;
using System.Linq;

namespace SCREWS.Calculate
{
    //Axialis teherbírás
    public class CharacteristicAxialCapacity
    {
        public double faxrkef1;
        public double faxrkef2;
        public double fheadrkef;
        public double ftrkef;
        public double kd;

        public double faxrkef { get; set; }

        public CharacteristicAxialCapacity()
        {
        }

        internal double Faxrkef1(double faxk, double d, double lef, double psiefa, double d1)
        {
            faxrkef1 = Faxrkef(faxk, d, lef, psiefa, d1);
            return faxrkef1;
        }

        internal double Faxrkef2(double faxk, double d, double lef, double psiefa, double d1)
        {
            faxrkef2 = Faxrkef(faxk, d, lef, psiefa, d1);
            return faxrkef2;
        }

        private double Faxrkef(double faxk, double d, double lef, double psiefa, double d1)
        {
            double alpha = 90;
            // With alpha fixed at 90, the denominator 1.2cos² + sin² is 1 up to rounding, so the
            // result is essentially faxk × d × lef × psiefa.
            double dumyTeher = (faxk * d * lef * psiefa) / ((1.2 * (Math.Pow((Math.Cos(Helper.Helper.DegreeToRadian(alpha))), 2.0)) + (Math.Pow((Math.Sin(Helper.Helper.DegreeToRadian(alpha))), 2.0))));
            // kd applies only when d is 6 to 12 and d1/d is 0.6 to 0.75, e.g. d = 8 and d1 = 5
            // give a ratio of 0.625 and kd = 1.
            if (d >= 6 && d <= 12 && (((d1 / d) >= 0.6) && (d1 / d) <= 0.75))
            {
                dumyTeher *= kd;
            }
            return dumyTeher;
        }

        internal double Fheadrkef(double fheadk, double dhead, double psiefa)
        {
            fheadrkef = fheadk * Math.Pow(dhead, 2.0) * psiefa;
            return fheadrkef;
        }

        internal double Ftrkef(double ftensk, double psiefa)
        {
            ftrkef = ftensk * psiefa;
            return ftrkef;
        }

        internal void SetResult(double faxrkef)
        {
            this.faxrkef = faxrkef;
        }

        internal void Kd(double d)
        {
            // d/8, capped at 1, e.g. d = 6 gives 0.75.
            kd = Math.Min(d / 8, 1);
        }
    }
}
