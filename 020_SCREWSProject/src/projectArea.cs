/*
 * Holds the integers npar and nper, the doubles spar and sper, and the main and second wood
 * members of the connection. The defaults are 2, 2, 75 and 75, with default members. The copy
 * constructor builds new WoodMember instances, so a copy shares no member with its source.
 */
namespace SCREWS.Project
{
  public class ProjectArea
  {
    public int npar { get; set; }
    public int nper { get; set; }
    public double spar { get; set; }
    public double sper { get; set; }
    public WoodMember mainMember { get; set; }
    public WoodMember secondMember { get; set; }

    public ProjectArea()
    {
      npar = 2;
      nper = 2;
      spar = 75;
      sper = 75;
      mainMember = new WoodMember();
      secondMember = new WoodMember();
    }
    public ProjectArea(ProjectArea sourceProject)
    {
      this.npar = sourceProject.npar;
      this.nper = sourceProject.nper;
      this.spar = sourceProject.spar;
      this.sper = sourceProject.sper;
      this.mainMember = new WoodMember(sourceProject.mainMember);
      this.secondMember = new WoodMember(sourceProject.secondMember);
    }
  }
}
