/*
 * Holds one screw product: its dowel record, diameter and length data, and an fu value.
 */
using GALDAVO.Data;

namespace DORVADEX.CalcClasses
{
    public class ProductDORVADEX : CalculatorHelper.Product
    {
        public Dowel dowel;
        public Screw_diameter screw_diam;
        public Screw_length screw_length;
        public double fu;
    }
}
