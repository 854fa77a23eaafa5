/*
 * Holds the descriptive header strings of a project: name, reference code, design and construction
 * offices, their persons in charge and a note text. The parameterless constructor starts every
 * property as an empty string. The copy constructor copies each reference, and because strings are
 * immutable, later edits to either object do not affect the other.
 */
namespace DORVADEX.Project
{
    /// <summary>
    /// プロジェクトノート
    /// </summary>
    public class ProjectNote
    {
        /// <summary>
        /// 工事件名
        /// </summary>
        public string projectName { get; set; }

        /// <summary>
        /// 管理記号
        /// </summary>
        public string referenceCode { get; set; }

        /// <summary>
        /// 設計事務所名
        /// </summary>
        public string designOffice { get; set; }

        /// <summary>
        /// 担当設計者名
        /// </summary>
        public string designPersonInCharge { get; set; }

        /// <summary>
        /// 工事施工会社名
        /// </summary>
        public string constructionOffice { get; set; }

        /// <summary>
        /// 現場担当者名
        /// </summary>
        public string constructionPersonInCharge { get; set; }

        public string projectNoteText { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProjectNote()
        {
            // Empty strings rather than null keep the properties readable without null checks,
            // though an explicit null in the JSON still overwrites them.
            projectName = "";
            referenceCode = "";
            designOffice = "";
            designPersonInCharge = "";
            constructionOffice = "";
            constructionPersonInCharge = "";
            projectNoteText = "";
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public ProjectNote(ProjectNote sourceData)
        {
            this.projectName = sourceData.projectName;
            this.referenceCode = sourceData.referenceCode;
            this.designOffice = sourceData.designOffice;
            this.designPersonInCharge = sourceData.designPersonInCharge;
            this.constructionOffice = sourceData.constructionOffice;
            this.constructionPersonInCharge = sourceData.constructionPersonInCharge;
            this.projectNoteText = sourceData.projectNoteText;
        }
    }
}
