/*
 * Holds the partial safety factors: one load factor set (gammaG, gammaQ) used by every program,
 * and a material factor set whose subclass depends on the program code. Every material subclass
 * carries gammaM3 from the abstract base and adds its own factors. Each type has a default
 * constructor and a copy constructor that builds a new object from a source, casting the source to
 * the subclass it expects.
 */
namespace DORVADEX.Project
{
    /// <summary>
    /// 安全率
    /// </summary>
    public class SafetyFactors
    {
        public LoadsPartialSafetyFactors loadPartialSafetyFactors;
        /// <summary>
        /// Declared as the abstract base, so Save writes its concrete subclass as "$type" and Load
        /// restores it.
        /// </summary>
        public MaterialPartialSafetyFactors materialPartialSafetyFactors;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SafetyFactors()
        {
            // The parameterless constructor defaults the material factors to the MRC set, whatever
            // the program.
            this.loadPartialSafetyFactors = new LoadsPartialSafetyFactors();
            this.materialPartialSafetyFactors = new MaterialPartialSafetyFactorsMRC();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="prog">プログラム区分</param>
        public SafetyFactors(string prog)
        {
            this.loadPartialSafetyFactors = new LoadsPartialSafetyFactors();

            // An unknown code leaves materialPartialSafetyFactors null.
            switch (prog)
            {
                case "MRC":
                    this.materialPartialSafetyFactors = new MaterialPartialSafetyFactorsMRC();
                    break;
                case "RES":
                    this.materialPartialSafetyFactors = new MaterialPartialSafetyFactorsRES();
                    break;
                case "SLS":
                    this.materialPartialSafetyFactors = new MaterialPartialSafetyFactorsSLS();
                    break;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public SafetyFactors(SafetyFactors sourceData)
        {
            this.loadPartialSafetyFactors = new LoadsPartialSafetyFactors(sourceData.loadPartialSafetyFactors);

            // The subclass is detected at runtime. A null or unrecognised material set leaves the
            // copy's field null.
            if (sourceData.materialPartialSafetyFactors is MaterialPartialSafetyFactorsMRC)
            {
                this.materialPartialSafetyFactors =
                    new MaterialPartialSafetyFactorsMRC(sourceData.materialPartialSafetyFactors);
            }
            else if (sourceData.materialPartialSafetyFactors is MaterialPartialSafetyFactorsRES)
            {
                this.materialPartialSafetyFactors =
                    new MaterialPartialSafetyFactorsRES(sourceData.materialPartialSafetyFactors);
            }
            else if (sourceData.materialPartialSafetyFactors is MaterialPartialSafetyFactorsSLS)
            {
                this.materialPartialSafetyFactors =
                    new MaterialPartialSafetyFactorsSLS(sourceData.materialPartialSafetyFactors);
            }
        }
    }


    /// <summary>
    /// 材料の安全率の基底クラス
    /// </summary>
    public abstract class MaterialPartialSafetyFactors
    {
        /// <summary>
        /// Shared by all three material sets; each default constructor sets it to 1.3.
        /// </summary>
        public double gammaM3;

        protected MaterialPartialSafetyFactors()
        {
        }
    }

    /// <summary>
    /// 荷重の安全率
    /// </summary>
    public class LoadsPartialSafetyFactors
    {
        public double gammaG;
        public double gammaQ;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoadsPartialSafetyFactors()
        {
            // Defaults are gammaG 1.35 and gammaQ 1.5, the same for every program.
            this.gammaG = 1.35;
            this.gammaQ = 1.5;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public LoadsPartialSafetyFactors(LoadsPartialSafetyFactors sourceData)
        {
            this.gammaG = sourceData.gammaG;
            this.gammaQ = sourceData.gammaQ;
        }
    }



    /// <summary>
    /// 材料の安全率（木材集成用の一面せん断接合具）
    /// </summary>
    public class MaterialPartialSafetyFactorsMRC : MaterialPartialSafetyFactors
    {
        public double gammaM2timber;
        public double gammaM2steel;
        public double gammaMi;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MaterialPartialSafetyFactorsMRC()
        {
            // MRC splits gammaM2 into timber (1.25) and steel (1.15) values and adds gammaMi 1.3.
            this.gammaM3 = 1.3;
            this.gammaM2timber = 1.25;
            this.gammaM2steel = 1.15;
            this.gammaMi = 1.3;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public MaterialPartialSafetyFactorsMRC(MaterialPartialSafetyFactors sourceData)
        {
            // Throws InvalidCastException when the source is the RES or SLS set.
            var source = (MaterialPartialSafetyFactorsMRC)sourceData;

            this.gammaM3 = source.gammaM3;
            this.gammaM2timber = source.gammaM2timber;
            this.gammaM2steel = source.gammaM2steel;
            this.gammaMi = source.gammaMi;
        }
    }


    /// <summary>
    /// 材料の安全率（枠組み壁工法用接合部）
    /// </summary>
    public class MaterialPartialSafetyFactorsRES : MaterialPartialSafetyFactors
    {
        public double gammaM2;
        public double gammaMi;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MaterialPartialSafetyFactorsRES()
        {
            // RES keeps a single gammaM2 of 1.25 and, like MRC, a gammaMi of 1.3.
            this.gammaM3 = 1.3;
            this.gammaM2 = 1.25;
            this.gammaMi = 1.3;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public MaterialPartialSafetyFactorsRES(MaterialPartialSafetyFactors sourceData)
        {
            // Throws InvalidCastException when the source is the MRC or SLS set.
            var source = (MaterialPartialSafetyFactorsRES)sourceData;

            this.gammaM3 = source.gammaM3;
            this.gammaM2 = source.gammaM2;
            this.gammaMi = source.gammaMi;
        }
    }


    /// <summary>
    /// 材料の安全率（木材スクリュウジョイント）
    /// </summary>
    public class MaterialPartialSafetyFactorsSLS : MaterialPartialSafetyFactors
    {
        public double gammaM2;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MaterialPartialSafetyFactorsSLS()
        {
            // SLS has only gammaM3 and gammaM2, with no gammaMi.
            this.gammaM3 = 1.3;
            this.gammaM2 = 1.25;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public MaterialPartialSafetyFactorsSLS(MaterialPartialSafetyFactors sourceData)
        {
            // Throws InvalidCastException when the source is the MRC or RES set.
            var source = (MaterialPartialSafetyFactorsSLS)sourceData;

            this.gammaM3 = source.gammaM3;
            this.gammaM2 = source.gammaM2;
        }
    }
}
