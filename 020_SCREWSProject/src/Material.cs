/*
 * Holds a material's ID, category, name and rho_k. The default constructor marks an unset entry
 * with ID -1, and the second constructor copies each field.
 */
namespace SCREWS.Project
{
  public class Material
  {
    public int ID { get; set; }
    public MaterialCategory category { get; set; }
    public string name { get; set; }
    public double rho_k { get; set; }

    public Material()
    {
      ID = -1;
      category = MaterialCategory.PLYWOOD;
      name = "";
      rho_k = 1;
    }
    public Material(Material sourceMaterial)
    {
      ID = sourceMaterial.ID;
      category = sourceMaterial.category;
      name = sourceMaterial.name;
      rho_k = sourceMaterial.rho_k;
    }
  }
}
