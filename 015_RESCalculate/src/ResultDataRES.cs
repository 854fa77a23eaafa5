/*
 * Holds this calculation's results, adding a DesignProcedure created with each instance, and
 * defines the integer verdict codes 0 and 1.
 */
using CalculatorHelper;

namespace RES.Calculate
{
    public class ResultDataRES:ResultData
    {
        public DesignProcedure designProcedure;

        public ResultDataRES() : base()
        {
            designProcedure = new DesignProcedure();
        }
    }

    public static class VerificationsVerdict
    {
        public const int NOT_VALIDATED = 0, VALIDATED = 1;
    }
}
