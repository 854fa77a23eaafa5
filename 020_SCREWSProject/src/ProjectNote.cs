/*
 * Holds the descriptive text of a project: its name, reference code, design and construction
 * offices with their persons in charge, and free note text. Every field starts as an empty string
 * rather than null. The copy constructor duplicates each field, and Base uses it when it clones or
 * loads a project.
 */
namespace SCREWS.Project
{
  public class ProjectNote
  {
    public string projectName { get; set; }
    public string referenceCode { get; set; }
    public string designOffice { get; set; }
    public string designPersonInCharge { get; set; }
    public string constructionOffice { get; set; }
    public string constructionPersonInCharge { get; set; }
    public string projectNoteText { get; set; }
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
    public ProjectNote(ProjectNote sourceData)
    {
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
