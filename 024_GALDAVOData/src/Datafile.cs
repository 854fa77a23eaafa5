/*
 * Holds the database file path and lists read from it. LoadData must run first: it sets Filepath,
 * loads materials, then hands that one Material object to every loaded Dowel.
 */
using System.Collections.Generic;

namespace GALDAVO.Data
{
    /// <summary>
    /// Trida
    /// </summary>
    public class Datafile
    {

        /// <summary>
        /// FilePath MBD file
        /// </summary>
        public string Filepath { get; set; }
        public List<Plate> plates = new List<Plate>();
        public List<Dowel> dowels = new List<Dowel>();

        public List<HelpItems> helpItems = new List<HelpItems>();


        public Material materials;
        public Datafile()
        {
        }
        public void LoadData(string filepath)
        {
            Filepath = filepath;
            dowels = Dowel.GetAll(filepath);
            materials = new Material(filepath);
            helpItems = GALDAVO.Data.HelpItems.GetAll(filepath);
            foreach (Dowel _dowel in dowels)
            {
                _dowel.SetMaterial(materials);
            }

        }

        /// <summary>
        /// Reads the file again on each call instead of returning the dowels field, so the result
        /// skips LoadData's SetMaterial loop.
        /// </summary>
        public List<Dowel> GetAllDowels()
        {
            return Dowel.GetAll(this.Filepath);
        }

        public List<Plate> GetAllPlates()
        {
            return Plate.GetAll(this.Filepath);
        }
    }
}
