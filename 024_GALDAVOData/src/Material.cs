/*
 * Holds one in-memory list per material library table, all loaded from the same Access file when
 * the object is built.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Material
    {
    /// <summary>
    /// Each field has the same name as its element type, so the constructor uses fully qualified
    /// GALDAVO.Data names to reach each type's static getAll.
    /// </summary>
    public List<Lib_C_C> Lib_C_C = new List<Lib_C_C>();
    public List<Lib_S_Car> Lib_S_Car = new List<Lib_S_Car>();
    public List<Lib_S_Coa> Lib_S_Coa = new List<Lib_S_Coa>();
    public List<Lib_S_Stai> Lib_S_Stai = new List<Lib_S_Stai>();
    public List<Lib_Smart_Anchor> Lib_Smart_Anchor = new List<Lib_Smart_Anchor>();
    public List<Lib_Smart_screw> Lib_Smart_screw = new List<Lib_Smart_screw>();
    public List<Lib_W_GL> Lib_W_GL = new List<Lib_W_GL>();
    public List<Lib_W_LVL> Lib_W_LVL = new List<Lib_W_LVL>();
    public List<Lib_W_PLY> Lib_W_PLY = new List<Lib_W_PLY>();
    public List<Lib_W_SO> Lib_W_SO = new List<Lib_W_SO>();
    public List<Lib_M_Masonry> Lib_M_Masonry = new List<Lib_M_Masonry>();

    /// <summary>
    /// Calls the eleven getAll loaders in turn with the same path; Dowel.SetMaterial later searches
    /// Lib_S_Coa, Lib_S_Car and Lib_S_Stai from this object.
    /// </summary>
    public Material(string filepath)
    {   this.Lib_C_C = GALDAVO.Data.Lib_C_C.getAll(filepath);
        this.Lib_S_Car = GALDAVO.Data.Lib_S_Car.getAll(filepath);
        this.Lib_S_Coa = GALDAVO.Data.Lib_S_Coa.getAll(filepath);
        this.Lib_S_Stai = GALDAVO.Data.Lib_S_Stai.getAll(filepath);
        this.Lib_Smart_Anchor = GALDAVO.Data.Lib_Smart_Anchor.getAll(filepath);
        this.Lib_Smart_screw = GALDAVO.Data.Lib_Smart_screw.getAll(filepath);
        this.Lib_W_GL = GALDAVO.Data.Lib_W_GL.getAll(filepath);
        this.Lib_W_LVL = GALDAVO.Data.Lib_W_LVL.getAll(filepath);
        this.Lib_W_PLY = GALDAVO.Data.Lib_W_PLY.getAll(filepath);
        this.Lib_W_SO = GALDAVO.Data.Lib_W_SO.getAll(filepath);
        this.Lib_M_Masonry = GALDAVO.Data.Lib_M_Masonry.getAll(filepath);
    }
       
    }
}
