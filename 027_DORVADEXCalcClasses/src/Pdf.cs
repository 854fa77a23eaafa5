namespace DORVADEX.CalcClasses
{
    public abstract class Pdf
    {
        //everything that is shared by all pdfs for the class
        public PdfInfo pdfInfo;

        protected Pdf()
        {
        }
    }
}
