/*
 * Collects the load inputs for a calculation: partial safety factors, a gamma factor, the service
 * class, the load duration, and the permanent and variable load values. The Loads copy constructor
 * also copies both factor objects, so a copied Loads can be edited without changing its source.
 */
namespace SCREWS.Project
{
  public class Loads
  {
    public PartialSafetyFactors partialSafetyFactors { get; set; }
    public GammaFactors gammaFactors { get; set; }
    public int serviceClass { get; set; }
    public LoadDuration duration { get; set; }
    public double permanentLoad { get; set; }
    public double variableLoad { get; set; }

    public Loads()
    {
      partialSafetyFactors = new PartialSafetyFactors();
      gammaFactors = new GammaFactors();
      serviceClass = 1;
      duration = LoadDuration.MEDIUM_TERM;
      permanentLoad = 0;
      variableLoad = 0;
    }
    public Loads(Loads sourceLoads)
    {
      this.partialSafetyFactors = new PartialSafetyFactors(sourceLoads.partialSafetyFactors);
      this.gammaFactors = new GammaFactors(sourceLoads.gammaFactors);
      this.serviceClass = sourceLoads.serviceClass;
      this.duration = sourceLoads.duration;
      this.permanentLoad = sourceLoads.permanentLoad;
      this.variableLoad = sourceLoads.variableLoad;
    }
  }
  public class PartialSafetyFactors
  {
    public double yg { get; set; }
    public double yq { get; set; }
    /// <summary>
    /// New instances start with yg 1.35 and yq 1.50. Copies keep whatever values the source holds.
    /// </summary>
    public PartialSafetyFactors()
    {
      yg = 1.35;
      yq = 1.50;
    }
    public PartialSafetyFactors(PartialSafetyFactors sourcePSF)
    {
      this.yg = sourcePSF.yg;
      this.yq = sourcePSF.yq;
    }
  }
  public class GammaFactors
  {
    public double GammaMc1 { get; set; }
    /// <summary>
    /// This flag is copied together with GammaMc1, so an edited value and its marker stay together
    /// in copies and in saved files.
    /// </summary>
    public bool userChanged { get; set; }
    public GammaFactors()
    {
      GammaMc1 = 1.3;
      userChanged = false;
    }
    public GammaFactors(GammaFactors sourceGamma)
    {
      this.GammaMc1 = sourceGamma.GammaMc1;
      this.userChanged = sourceGamma.userChanged;
    }
  }
}
