using System;

namespace DORVADEX.Project
{
    /// <summary>
    /// 荷重の入力データ
    /// </summary>
    public class Loads
    {
        /// <summary>
        /// 使用雰囲気区分（1, 2, ...）
        /// </summary>
        public int serviceClass;

        /// <summary>
        /// 荷重の継続期間
        /// </summary>
        public LoadsDuration loadsDuration;

        /// <summary>
        /// 恒久荷重
        /// </summary>
        public LoadsValue permanent;

        /// <summary>
        /// 変動荷重
        /// </summary>
        public LoadsValue variable;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Loads()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="prog">プログラム区分</param>
        public Loads(string prog)
        {
            this.serviceClass = 1;
            this.loadsDuration = LoadsDuration.MEDIUM_TERM;
            if (prog.Equals("MRC"))
            {
                permanent = new PermanentLoadsMRC();
                variable = new VariableLoadsMRC();
            }
            else
            {
                permanent = new PermanentLoadsRES_SLS();
                variable = new VariableLoadsRES_SLS();
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public Loads(Loads sourceData)
        {
            serviceClass = sourceData.serviceClass;
            loadsDuration = sourceData.loadsDuration;

            if (sourceData.permanent is PermanentLoadsMRC)
            {
                permanent = new PermanentLoadsMRC(sourceData.permanent);
            }
            else
            {
                permanent = new PermanentLoadsRES_SLS(sourceData.permanent);
            }

            if (sourceData.variable is VariableLoadsMRC)
            {
                variable = new VariableLoadsMRC(sourceData.variable);
            }
            else
            {
                variable = new VariableLoadsRES_SLS(sourceData.variable);
            }
        }
    }

    /// <summary>
    /// 荷重
    /// </summary>
    public abstract class LoadsValue
    {
        protected LoadsValue()
        {
        }
    }

    /// <summary>
    /// 恒久荷重 Permanent Loads（RES, SLS）
    /// </summary>
    public class PermanentLoadsRES_SLS : LoadsValue
    {
        /// <summary>
        /// 作用する軸方向力 [kN]
        /// </summary>
        public double fg;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PermanentLoadsRES_SLS()
        {
            this.fg = 1;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public PermanentLoadsRES_SLS(LoadsValue sourceData)
        {
            var source = (PermanentLoadsRES_SLS)sourceData;
            this.fg = source.fg;
        }
    }

    /// <summary>
    /// 恒久荷重 Permanent Loads（MRC）
    /// </summary>
    public class PermanentLoadsMRC : LoadsValue
    {
        /// <summary>
        /// 作用するモーメント [kNm]
        /// </summary>
        public double mg;

        /// <summary>
        /// 作用する水平方向力 [kN]
        /// </summary>
        public double hg;

        /// <summary>
        /// 作用する鉛直方向力 [kN]
        /// </summary>
        public double vg;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PermanentLoadsMRC()
        {
            this.mg = 1;
            this.hg = 1;
            this.vg = 1;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public PermanentLoadsMRC(LoadsValue sourceData)
        {
            var source = (PermanentLoadsMRC)sourceData;

            this.mg = source.mg;
            this.hg = source.hg;
            this.vg = source.vg;
        }
    }

    /// <summary>
    /// 変動荷重 Variable Loads（RES, SLS）
    /// </summary>
    public class VariableLoadsRES_SLS : LoadsValue
    {
        /// <summary>
        /// 作用する軸方向力 [kN]
        /// </summary>
        public double fq;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VariableLoadsRES_SLS()
        {
            this.fq = 1;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public VariableLoadsRES_SLS(LoadsValue sourceData)
        {
            var source = (VariableLoadsRES_SLS)sourceData;
            this.fq = source.fq;
        }
    }

    /// <summary>
    /// 変動荷重 Variable Loads（MRC）
    /// </summary>
    public class VariableLoadsMRC : LoadsValue
    {
        /// <summary>
        /// 作用するモーメント [kNm]
        /// </summary>
        public double mq;

        /// <summary>
        /// 作用する水平方向力 [kN]
        /// </summary>
        public double hq;

        /// <summary>
        /// 作用する鉛直方向力 [kN]
        /// </summary>
        public double vq;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VariableLoadsMRC()
        {
            this.mq = 1;
            this.hq = 1;
            this.vq = 1;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public VariableLoadsMRC(LoadsValue sourceData)
        {
            var source = (VariableLoadsMRC)sourceData;

            this.mq = source.mq;
            this.hq = source.hq;
            this.vq = source.vq;
        }
    }
}
