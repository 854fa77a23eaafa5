/*
 * Builds one row of the result list for a plate and product pair. The first constructor takes a
 * calculated ResultData. From the plate it fills geometry, material and static data, turns the
 * verification ratios into percentage texts and pass flags, and sets the row's images. The second
 * constructor describes a pair rejected before calculation: it sets verdict to -1 and keeps only
 * the names, the nail pattern and the list of reasons. Which geometry and condition fields are
 * filled depends on projectData.platesType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;

using Helper;
using GARVEDOR.Project;
using GARVEDOR.Calculate;
using GALDAVO.Data;
using System.IO;


namespace GARVEDOR
{
    public class ResultDataView
    {
        public string productCode { get; set; }
        public int plateID = 0;
        public Plate plate;
        public string plateName { get; set; } 
        public string plateType { get; set; }
        public decimal plateBase { get; set; } //in macro BASE1
        public decimal plateBase2 { get; set; }
        public decimal plateHeight { get; set; }
        public decimal thickness { get; set; }
        public string nailPattern { get; set; }
        public int productMaterial { get; set; }
        public string referenceStatic { get; set; }
        public decimal eccentricityRatio { get; set; }
        public decimal associatedDistance { get; set; }
        /// <summary>
        /// Copied from the calculation result, or -1 for rejected pairs built by the second
        /// constructor.
        /// </summary>
        public int verdict = 0;
        public string juf { get; set; }
        public int jufVerdict { get; set; }
        public int sufVerdict { get; set; }
        public string suf { get; set; }        
        public BitmapImage pdfImage { get; set; }
        public BitmapImage selector { get; set; }
        public BitmapImage picture { get; set; }
        public BitmapImage approval { get; set; }
        public BitmapImage DOP { get; set; }
        public ResultData resultdata { get; set; }
        public Items_Simplified_geom simplGeom;
        public string unsuitableReasons { get; set; }
        
        public ResultDataView(Base projectData, Plate plate, Product_code product, ResultData calcResults, String nailPattern)
        {
            unsuitableReasons = "";
            verdict = calcResults.verdict;

            productCode = product.name;
            this.plateID = plate.ID;
            this.plateName = plate.name;
            this.plateType = plate.Element_type.name;
            this.plate = plate;
            pdfImage = Helper.Helper.bitmapToBitmapImage(GARVEDOR.Properties.Resources.pdf);
            this.resultdata = calcResults;
            // The plate is expected to hold a simplified geometry entry whose ID_code equals
            // product.ID; the reads below use this entry directly.
            this.simplGeom = plate.simplified_geom.Find(x => x.ID_code == product.ID);

            if (projectData.platesType == PlatesType.ANGLE_BRACKETS)
            {
                // Each dimension is cast to int before being converted to Decimal, so any
                // fractional part is dropped: 90.7 would become 90.
                this.plateBase = (Decimal)((int)simplGeom.lenght1);
                this.plateBase2 = (Decimal)((int)simplGeom.lenght2);
                this.thickness = (Decimal)((int)simplGeom.thickness);
            }
            else if (projectData.platesType == PlatesType.JOIST_HANGER)
            {
                // Joist hangers and the remaining types both take el_base; only angle brackets
                // fill plateBase2 and thickness, so for other types these stay 0.
                this.plateBase = (Decimal)((int)simplGeom.el_base);
            }
            else
            {
                this.plateBase = (Decimal)((int)simplGeom.el_base);
            }
            this.plateHeight = (Decimal)((int)simplGeom.height);

            this.nailPattern = nailPattern;

            // The condition of use is found by the plate's own ID. If there is none, FindIndex
            // returns -1, and material, static reference, eccentricity and distance keep their
            // default values.
            int index_plate = plate.conditions_use.FindIndex(x => x.element_ID == plate.ID);
            if(index_plate >= 0)
            {
                this.productMaterial = plate.conditions_use[index_plate].product_material_ID;
                if (projectData.platesType == PlatesType.ANGLE_BRACKETS)
                {
                    this.referenceStatic = plate.conditions_use[index_plate].ref_stat_conf;
                    this.eccentricityRatio = plate.conditions_use[index_plate].eccentricity_ratio;
                }
                if(projectData.platesType == PlatesType.POST_BASE)
                {
                    // For post bases, the distance comes from the capacity entry of the matching
                    // product; if there is no such entry, associatedDistance stays 0.
                    int index_items_capacity = plate.conditions_use[index_plate].items_capacity.FindIndex(x => x.code_ID == product.ID);
                    if(index_items_capacity >=0)
                    {
                        this.associatedDistance = plate.conditions_use[index_plate].items_capacity[index_items_capacity].distance_ei;
                    }
                }
            }
            // Ratios are shown as percentages rounded to two decimals: a juf of 0.87654 becomes
            // 87.65 followed by " %", with the decimal separator of the current culture.
            this.juf = Math.Round(calcResults.verification.juf * 100, 2) + " %";
            this.suf = Math.Round(calcResults.verification.suf * 100, 2) + " %";
            // Only a ratio above 1 fails (0); exactly 1 still passes (1). So 1.0 gives 1 and 1.001
            // gives 0, and the same holds for suf below.
            if (calcResults.verification.juf > 1)
            {
                this.jufVerdict = 0;
            }
            else
            {
                this.jufVerdict = 1;
            }
            if (calcResults.verification.suf > 1)
            {
                this.sufVerdict = 0;
            }
            else
            {
                this.sufVerdict = 1;
            }

            // Null when the image file is missing or cannot be loaded, so the row then has no
            // picture.
            picture = this.GetProductPicture(plate);

            // Approval and DOP are both set from the same eta resource.
            this.approval = Helper.Helper.bitmapToBitmapImage(GARVEDOR.Properties.Resources.eta);
            this.DOP = Helper.Helper.bitmapToBitmapImage(GARVEDOR.Properties.Resources.eta);
        }

        public ResultDataView(Plate plate, Product_code product, List<String> reasons, String nailPattern)
        {
            // -1 marks a rejected pair; all other fields, including ResultData and the images,
            // stay unset.
            verdict = -1;
            this.unsuitableReasons = "";
            this.plateName = plate.name;
            this.productCode = product.name;
            this.nailPattern = nailPattern;
            // Each reason becomes a line with a dash in front: reasons A and B give "- A\n- B". An
            // empty list still gives "- ".
            unsuitableReasons = "- " + string.Join("\n- ", reasons);
        }
        private BitmapImage GetProductPicture(Plate plate)
        {
            try
            {
                // The file name is image_ID as text, looked up in the unpack directory after a
                // backslash.
                String PlateImage = plate.Element_type.image_ID.ToString();
                if (File.Exists(Helper.Helper.unpackDirectory + @"\" + PlateImage))
                {
                    return new BitmapImage(new Uri(Helper.Helper.unpackDirectory + @"\" + PlateImage));
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                // Any exception while building the image is caught, and the row then shows no
                // picture.
                return null;
            }
        }
    }//fine classe

}
