/*
 * Describes one wood member by width, height, load angle and material, defaulting to 200 by 80 at
 * angle 0. Copying a member also copies its Material.
 */
namespace SCREWS.Project
{
  public class WoodMember
  {
    public double width { get; set; }
    public double height { get; set; }
    public double loadAngle { get; set; }
    public Material material { get; set; }
    public WoodMember()
    {
      width = 200;
      height = 80;
      loadAngle = 0;
      material = new Material();
    }
    public WoodMember(WoodMember sourceMember)
    {
      width = sourceMember.width;
      height = sourceMember.height;
      loadAngle = sourceMember.loadAngle;
      material = new Material(sourceMember.material);
    }
  }
}
