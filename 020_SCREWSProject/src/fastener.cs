/*
 * Describes the selected fastener: its head type, washer and predrill flags, a description, and
 * nested Diameter and Length records that each carry their own id. The copy constructors chain, so
 * copying a Fastener also copies its Diameter and Length instead of sharing them.
 */
namespace SCREWS.Project
{
  public class Fastener
  {
    public int ID { get; set; }
    public int type_id { get; set; }
    public TypeHead headType { get; set; }
    public Diameter diameter { get; set; }
    public Length length { get; set; }
    public bool washer { get; set; }
    public bool predrill { get; set; }
    public string description { get; set; }

    public Fastener()
    {
      // The defaults mark an unselected fastener: type_id, the diameter id and the length id are
      // -1, and all dimensions are zero. ID is not set here, so it keeps int's default of 0.
      type_id = -1;
      headType = TypeHead.ROUND;
      diameter = new Diameter(-1, 0);
      length = new Length(-1, 0, 0, 0);
      washer = false;
      predrill = false;
      description = "";
    }
    public Fastener(Fastener sourceFastener)
    {
      ID = sourceFastener.ID;
      type_id = sourceFastener.type_id;
      headType = sourceFastener.headType;
      diameter = new Diameter(sourceFastener.diameter);
      length = new Length(sourceFastener.length);
      washer = sourceFastener.washer;
      predrill = sourceFastener.predrill;
      description = sourceFastener.description;
    }
  }
  /// <summary>
  /// Diameter and Length have no parameterless constructor, so callers must supply every value or
  /// copy an existing instance.
  /// </summary>
  public class Diameter
  {
    public int id { get; set; }
    public double d { get; set; }
    public Diameter(int id, double d)
    {
      this.id = id;
      this.d = d;
    }
    public Diameter(Diameter sourceDiameter)
    {
      this.id = sourceDiameter.id;
      this.d = sourceDiameter.d;
    }
  }
  public class Length
  {
    public int id { get; set; }
    public double l { get; set; }
    public double lg { get; set; }
    public double lg2 { get; set; }
    public Length(int id, double l, double lg, double lg2)
    {
      this.id = id;
      this.l = l;
      this.lg = lg;
      this.lg2 = lg2;
    }
    public Length(Length sourceLength)
    {
      this.id = sourceLength.id;
      this.l = sourceLength.l;
      this.lg = sourceLength.lg;
      this.lg2 = sourceLength.lg2;
    }
  }
}
