namespace DORVADEX.Project
{
    /// <summary>
    /// 材料
    /// </summary>
    public class Material
    {
        /// <summary>
        /// データベースのID
        /// </summary>
        public int id;

        /// <summary>
        /// グループ（集成材など）
        /// </summary>
        public string group;

        /// <summary>
        /// 種類（ヒノキなど）
        /// </summary>
        public string category;

        /// <summary>
        /// 形式（エンジカなど）
        /// </summary>
        public string name;

        /// <summary>
        /// 密度 [kg/m³]
        /// </summary>
        public double rho_k;

        /// <summary>
        /// 基準強度 [N/mm²]
        /// </summary>
        public double fvk;

        /// <summary>
        /// 圧縮強度 [N/mm²]
        /// </summary>
        public double fc_90k;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Material()
        {
            this.id = 1;
            this.group = "";
            this.category = "";
            this.name = "";
            this.rho_k = 400;
            this.fvk = 2.0;
            this.fc_90k = 1.0;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public Material(Material sourceData)
        {
            this.id = sourceData.id;
            this.group = sourceData.group;
            this.category = sourceData.category;
            this.name = sourceData.name;
            this.rho_k = sourceData.rho_k;
            this.fvk = sourceData.fvk;
            this.fc_90k = sourceData.fc_90k;
        }
    }
}
