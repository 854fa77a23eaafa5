/*
 * Builds one display row for a screw product in the result lists by copying names, sizes and
 * images out of the product data into plain properties a view can bind to. The first constructor
 * serves products that passed calculation: it keeps the result and geometry objects, the verdict,
 * a percentage text and the document icons. The second constructor serves unsuitable products and
 * fills only identity, size, picture and the list of reasons. Both constructors load the technical
 * drawing through GetProductPicture, which records pictureID as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDAVO.Data;
using System.Windows;
using System.IO;
using Helper;
using System.Windows.Media.Imaging;


namespace SCREWS.Calculate
{
    public class ResultDataView
    {

        public Dowel screw { get; set; }
        public Screw_diameter Diameter { get; set; }
        public Screw_length Length { get; set; }
        public ResultData resultData { get; set; }
        public CalcGeometryData geometryData { get; set; }

        public BitmapImage pdfImage { get; set; }
        public BitmapImage selector { get; set; }
        public BitmapImage picture { get; set; }
        public BitmapImage approval { get; set; }
        public BitmapImage DOP { get; set; }

        public int verdict { get; set; }
        /// <summary>
        /// Set as a side effect of GetProductPicture; it stays unset if the lookup throws before
        /// the assignment.
        /// </summary>
        public string pictureID;
        public string name { get; set; }
        public string description { get; set; }
        public string type { get; set; }
        public string productCode { get; set; }
        public double diameter { get; set; }
        public double length { get; set; }
        public string warnings { get; set; }
        public string utilization { get; set; }

        public string unsuitableReasons { get; set; }


        public ResultDataView(Dowel screw, Screw_diameter diam, Screw_length length, int verdict, double utilization, ResultData res, CalcGeometryData geom, List<string> warningMessages)
        {

            this.warnings = "";
            // Messages are appended back to back, with no separator between them.
            foreach(string s in warningMessages){
                this.warnings += s;
            }

            this.unsuitableReasons = ""; //Only for unsuitable products

            this.resultData = res;
            this.geometryData = geom;
            this.screw = screw;
            this.Diameter = diam;
            this.Length = length;
            this.verdict = verdict;

            this.productCode = length.product_code;
            this.name = screw.GetName();
            this.description = screw.GetDescription();
            this.type = screw.Screws_type_Head.GetName();
            
            this.diameter = (double)diam.d;
            this.length = (double)length.l;
            // The fraction is scaled and then truncated, not rounded: 0.857 becomes 85.7, is cast
            // to 85 and is shown as "85 %".
            this.utilization = (Int32) (utilization * 100) + " %";
            this.picture = this.GetProductPicture(screw);

            pdfImage = Helper.Helper.bitmapToBitmapImage(Properties.Resources.pdf);
            approval = Helper.Helper.bitmapToBitmapImage(Properties.Resources.eta);
            DOP = Helper.Helper.bitmapToBitmapImage(Properties.Resources.dop);
            
        }

        public ResultDataView(Dowel screw, string productCode, Screw_diameter diam, Screw_length length, List<string> reasons)
        {
            this.unsuitableReasons = " ";
            
            this.name = screw.GetName();
            this.description = screw.GetDescription();
            this.productCode = productCode;
           
            this.diameter = (double)diam.d;
            this.length = (double)length.l;
           
            this.picture = this.GetProductPicture(screw);

            // Gives one dash-led line per reason, so ["too long", "too short"] becomes "- too
            // long\n- too short"; an empty list leaves just "- ".
            this.unsuitableReasons = "- " + String.Join("\n- ", reasons);

        }

        private BitmapImage GetProductPicture(Dowel screw)
        {
            try
            {
                // Takes the first type info with language_ID 1; if there is none, FirstOrDefault
                // yields null and the member access throws, and the catch below turns that into a
                // null picture.
                pictureID = (screw.dowel_type_infos.FirstOrDefault(x => x.language_ID == 1).technical_dwg_ID).ToString();
                
                // The path is the unpack directory, a backslash, then the drawing ID as the file
                // name; a missing file returns null rather than throwing.
                if (File.Exists(Helper.Helper.unpackDirectory + "\\" + pictureID))
                {
                    return new BitmapImage(new Uri(Helper.Helper.unpackDirectory + "\\" + pictureID));
                }
                else return null;
            }
            catch (Exception) { }
            return null;
        }


    }
}
