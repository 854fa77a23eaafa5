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
}
