/*
 * Holds the free-text project details. The default constructor sets every field to an empty string
 * so none starts null, and the copy constructor copies each string reference, which is enough
 * because strings cannot be changed in place.
 */
namespace GARVEDOR.Project
{
	/// <summary>
	/// プロジェクトノートのかんれんのやつ
	/// </summary>
	public class ProjectNote
	{
		public string projectName { set; get; }
		public string referenceCode { set; get; }
		public string designOffice { set; get; }
		public string designPersonInCharge { set; get; }
		public string constructionOffice { set; get; }
		public string constructionPersonInCharge { set; get; }
		public string projectNoteText { set; get; }

		/// <summary>
		/// プレーンなすかすか
		/// </summary>
		public ProjectNote()
		{
			projectName = "";
			referenceCode = "";
			designOffice = "";
			designPersonInCharge = "";
			constructionOffice = "";
			constructionPersonInCharge = "";
			projectNoteText = "";
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		public ProjectNote( ProjectNote sourceData )
		{
			// A null sourceData throws here, before any field is set.
			projectName = sourceData.projectName;
			referenceCode = sourceData.referenceCode;
			designOffice = sourceData.designOffice;
			designPersonInCharge = sourceData.designPersonInCharge;
			constructionOffice = sourceData.constructionOffice;
			constructionPersonInCharge = sourceData.constructionPersonInCharge;
			projectNoteText = sourceData.projectNoteText;
		}
	}

}
