/*
 * Wraps one product and its calculation outcome as a row of display values: ID, name, rounded
 * diameter and length, verdict, error and warning text, and images. One constructor builds a row
 * from a list of error messages only. The other takes a ResultData, copies its verdict and
 * warning, and loads the product drawing plus three icons. The icons come from embedded resources;
 * each is converted once and then shared by all instances through static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using CalculatorHelper;
using DORVADEX.CalcClasses.Properties;
using System.IO;

namespace DORVADEX.CalcClasses
{
    public class ResultDataViewDORVADEX:ResultDataView
    {
        public int ID { get; set; }
        public String name { get; set; }
        public String diameter { get; set; }
        public String length { get; set; }
        public double util { get; set; }
        public int verdict { get; set; }
        public String errors { get; set; }
        public String warnings { get; set; }
        public BitmapImage selector { get; set; }
        public BitmapImage pdfImage { get; set; }
        public BitmapImage picture { get; set; }
        public BitmapImage approval { get; set; }
        public BitmapImage DOP { get; set; }
        public ProductDORVADEX product;
        public ResultData resultData;

        /// <summary>
        /// Static caches filled on first use; every row built after that holds the same BitmapImage
        /// objects.
        /// </summary>
        private static BitmapImage staticPdfImage;
        private static BitmapImage staticApproval;
        private static BitmapImage staticDOP;

        private static bool pdfImageHasValue = false;
        private static bool approvalHasValue = false;
        private static bool DOPHasValue = false;

        /// <summary>
        /// Error-only row: verdict keeps its default 0, warnings stay null and no images are
        /// loaded. Each message is followed by a newline, so ["a", "b"] gives "a\nb\n" and an empty
        /// list gives "".
        /// </summary>
        public ResultDataViewDORVADEX(Product prod, List<String> errorsList)
            : base()
        {
            product = (ProductDORVADEX)prod;
            ID = product.dowel.ID;
            name = product.dowel.GetName();
            // Rounded to two decimals before conversion; a d of 4.567 shows as "4.57".
            diameter = Math.Round(product.screw_diam.d, 2).ToString();
            length = Math.Round(product.screw_length.l, 2).ToString();
            errors = "";
            foreach (String s in errorsList)
            {
                errors += s + "\n";
            }
        }

        public ResultDataViewDORVADEX(Product prod, ResultData result)
            : base()
        {
            resultData = result;
            product = (ProductDORVADEX)prod;
            ID = product.dowel.ID;
            name = product.dowel.GetName();
            diameter = Math.Round(product.screw_diam.d, 2).ToString();
            length = Math.Round(product.screw_length.l, 2).ToString();
            verdict = resultData.verdict;
            warnings = resultData.warning;
            if (warnings == null)
            {
                warnings = "";
            }
            // A verdict of -1 reuses the warning text as the error text; otherwise errors is still
            // null here and becomes "" below.
            if (verdict == -1)
            {
                errors = resultData.warning;
            }
            if (errors == null)
            {
                errors = "";
            }
            picture = GetProductPicture(product);
            pdfImage = getPdfImage();
            approval = getApproval();
            DOP = getDOP();
        }

        private BitmapImage GetProductPicture(ProductDORVADEX prod)
        {
            try
            {
                // Takes the first info entry with language_ID 1; if none exists, FirstOrDefault
                // yields null, the next member access throws, and the catch returns null.
                String pathFile = prod.dowel.dowel_type_infos.FirstOrDefault(x => x.language_ID == 1).technical_dwg_ID.ToString();

                // The drawing ID is used as a file name directly under unpackDirectory; a missing
                // file gives no picture rather than an error.
                if (File.Exists(Helper.Helper.unpackDirectory + "\\" + pathFile))
                {
                    return new BitmapImage(new Uri(Helper.Helper.unpackDirectory + "\\" + pathFile));
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        private static BitmapImage getPdfImage()
        {
            // The flag, not a null check, decides whether the resource is converted again.
            if (pdfImageHasValue)
                return staticPdfImage;
            staticPdfImage = Helper.Helper.bitmapToBitmapImage(Resources.pdf);
            pdfImageHasValue = true;
            return staticPdfImage;
        }
        private static BitmapImage getApproval()
        {
            if (approvalHasValue)
                return staticApproval;
            staticApproval = Helper.Helper.bitmapToBitmapImage(Resources.eta);
            approvalHasValue = true;
            return staticApproval;
        }
        private static BitmapImage getDOP()
        {
            if (DOPHasValue)
                return staticDOP;
            staticDOP = Helper.Helper.bitmapToBitmapImage(Resources.dop);
            DOPHasValue = true;
            return staticDOP;
        }
    }
}
