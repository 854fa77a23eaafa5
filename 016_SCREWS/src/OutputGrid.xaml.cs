/*
 * Shows calculated screw results in three grids: approved, rejected and unsuitable. When an image
 * cell is clicked, it either opens a stored PDF or generates a long report. On load, LoadData
 * sorts the result list into the three lists and binds them, then TranslateForm sets the window,
 * tab and column texts. A mouse-down on an image sets isPdf, and the next grid selection change
 * passes the clicked cell's item and column header to SelectPdf. SelectPdf picks a document by
 * header text. Long reports are serialized to JSON with supporting images and rendered by an
 * external PdfEngine.exe, whose output is opened through the shell.
 */
using CommonData;
using Newtonsoft.Json;
using Screws.Graphics3D;
using SCREWS.Properties;
using SCREWS.Calculate;
using GALDAVO.Data;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Reflection;
using System.Threading;
using System.Linq;

namespace SCREWS
{
    /// <summary>
    /// Interaction logic for OutputGrid.xaml
    /// </summary>
    public partial class OutputGrid : Window
    {
        /// <summary>
        /// resultData is the input list; LoadData puts each of its items into exactly one of the
        /// other three lists.
        /// </summary>
        public List<ResultDataView> resultData, approvedScrews, rejectedScrews, unsuitableScrews;
        public Project.Base projectData;
        public Datafile mdbData;
        public MainWindow parent;
        public Language selectedLanguage;
        /// <summary>
        /// Copied into the report info by BuildPdf as the data file version.
        /// </summary>
        private string datafileversion = "";

        /// <summary>
        /// Set by Image_MouseDown so that the following selection change opens a document rather
        /// than only moving the row marker; SelectPdf clears it before showing a stored PDF.
        /// </summary>
        private bool isPdf = false;

        private BaseGraphics graphics;
        private SQLiteData SQLite;

        public OutputGrid(List<ResultDataView> result, Project.Base project,
            Datafile dbData, SQLiteData SQLite, MainWindow p, Language language, string datafileversion, BaseGraphics graphics)
        {
            InitializeComponent();
            this.resultData = result;
            this.projectData = project;
            this.mdbData = dbData;
            this.parent = p;
            this.selectedLanguage = language;
            this.datafileversion = datafileversion;
            this.graphics = graphics;
            this.SQLite = SQLite;

            approvedScrews = new List<ResultDataView>();
            rejectedScrews = new List<ResultDataView>();
            unsuitableScrews = new List<ResultDataView>();


            // The icon is extracted only when it is not already on disk; it is then loaded through
            // an absolute Uri, so unpackDirectory must hold an absolute path.
            if (!File.Exists(Helper.Helper.unpackDirectory + "SCREWicon.ico"))
            {
                Helper.Helper.ExtractIcon("SCREW");
            }
            this.Icon = System.Windows.Media.Imaging.BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "SCREWicon.ico", UriKind.Absolute));
        }


        private void winOutputGrid_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
            TranslateForm();
        }

        private void LoadData()
        {
            foreach (ResultDataView result in resultData)
            {
                // Unsuitable reasons take precedence over the verdict: a result with verdict 1 and
                // one reason still lands in the unsuitable list.
                if (result.unsuitableReasons.Length > 0)
                {
                    unsuitableScrews.Add(result);
                }
                else
                {
                    // Only verdict 1 counts as approved; any other value, such as 0 or 2, goes to
                    // the rejected list.
                    if (result.verdict == 1)
                    {
                        approvedScrews.Add(result);
                    }
                    else
                    {
                        rejectedScrews.Add(result);
                    }
                }
            }

            // The lists are plain List instances with no change notification, so each grid is
            // refreshed explicitly after binding.
            gridApproved.ItemsSource = approvedScrews;
            gridApproved.Items.Refresh();

            gridRejected.ItemsSource = rejectedScrews;
            gridRejected.Items.Refresh();

            gridUnsuitable.ItemsSource = unsuitableScrews;
            gridUnsuitable.Items.Refresh();

        }

        /// <summary>
        /// SelectPdf later compares column headers with getWords("0655") and getWords("928"), so
        /// the headers set here must come from the same keys for those clicks to be recognised.
        /// </summary>
        private void TranslateForm()
        {
            //Titles
            Title = Helper.Helper.getWords("0119"); // $title_dowelOutput
            tabApproved.Header = Helper.Helper.getWords("935"); // $title_approved
            tabRejected.Header = Helper.Helper.getWords("936"); // $title_rejected
            tabUnsuitable.Header = Helper.Helper.getWords("937"); // $title_unsuitable

            //header
            approvedProductCode.Header = Helper.Helper.getWords("0027"); // $g_productCode
            approvedPicture.Header = Helper.Helper.getWords("928"); // $titel_dowelPicture
            approvedName.Header = Helper.Helper.getWords("0125"); // $txt_dowelName
            approvedElementType.Header = Helper.Helper.getWords("0140"); // $txt_elementtype
            approvedDiameter.Header = Helper.Helper.getWords("0053"); // $g_diameterWord
            approvedLength.Header = Helper.Helper.getWords("0054"); // $g_length
            approvedUtil.Header = Helper.Helper.getWords("0123"); //$txt_exploitationUtilization
            approvedLongPDF.Header = Helper.Helper.getWords("0655"); // $mnuLongTest
            approvedWarnings.Header = Helper.Helper.getWords("883"); // $titel_warnings

            rejectedProductCode.Header = Helper.Helper.getWords("0027"); // $g_productCode
            rejectedPicture.Header = Helper.Helper.getWords("928"); // $titel_dowelPicture
            rejectedName.Header = Helper.Helper.getWords("0125"); // $txt_dowelName
            rejectedElementType.Header = Helper.Helper.getWords("0140"); // $txt_elementtype
            rejectedDiameter.Header = Helper.Helper.getWords("0053"); // $g_diameterWord
            rejectedLength.Header = Helper.Helper.getWords("0054"); // $g_length
            rejectedUtil.Header = Helper.Helper.getWords("0123"); //$txt_exploitationUtilization
            rejectedLongPDF.Header = Helper.Helper.getWords("0655"); // $mnuLongTest
            rejectedWarnings.Header = Helper.Helper.getWords("883"); // $titel_warnings

            unsuitablePCode.Header = Helper.Helper.getWords("0027"); // $title_productCode
            unsuitablePName.Header = Helper.Helper.getWords("0125"); // $txt_dowelName
            unsuitableDiameter.Header = Helper.Helper.getWords("0053"); // $g_diameterWord
            unsuitableLength.Header = Helper.Helper.getWords("0054"); // $g_length
            unsuitableReasons.Header = Helper.Helper.getWords("0581"); //$mnucRequiredRBCMessage
        }


        /// <summary>
        /// Mouse.OverrideCursor is application-wide, so the cursor stays a hand until another
        /// handler sets it back to Arrow.
        /// </summary>
        private void ImageApproved_MouseEnter(object sender, MouseEventArgs e)
        {
            if (((System.Windows.Controls.Image)sender).IsMouseOver)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            }
            else
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void ImageRejected_MouseEnter(object sender, MouseEventArgs e)
        {
            if (((System.Windows.Controls.Image)sender).IsMouseOver)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            }
            else
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
        }


        private void gridApproved_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {


            // Setting SelectedIndex to -1 at the end raises this event again; this check turns
            // that second call into a no-op.
            if (gridApproved.SelectedIndex >= 0)
            {
                // Only the first marked entry is cleared, so each list keeps at most one arrow
                // while only this handler sets selectors.
                foreach (ResultDataView result in approvedScrews)
                {
                    if (result.selector != null)
                    {
                        result.selector = null;
                        break;
                    }

                }
                // SelectedIndex is used directly as an index into approvedScrews, which holds
                // while the grid shows the list in its own order.
                approvedScrews[gridApproved.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources._1419175657_arrow_right_01_24));

                gridApproved.Items.Refresh();

                if (isPdf)
                {
                    // The header of the clicked cell's column decides which document SelectPdf
                    // opens.
                    SelectPdf((ResultDataView)gridApproved.CurrentCell.Item, gridApproved.CurrentCell.Column.Header.ToString());
                }
                // Clearing the selection lets a second click on the same row raise
                // SelectionChanged again.
                gridApproved.SelectedIndex = -1;
            }

        }

        /// <summary>
        /// Same marker and PDF flow as the approved grid, applied to rejected results.
        /// </summary>
        private void gridRejected_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {


            if (gridRejected.SelectedIndex >= 0)
            {
                foreach (ResultDataView result in rejectedScrews)
                {
                    if (result.selector != null)
                    {
                        result.selector = null;
                        break;
                    }

                }
                rejectedScrews[gridRejected.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources._1419175657_arrow_right_01_24));

                gridRejected.Items.Refresh();

                if (isPdf)
                {
                    SelectPdf((ResultDataView)gridRejected.CurrentCell.Item, gridRejected.CurrentCell.Column.Header.ToString());
                }
                gridRejected.SelectedIndex = -1;
            }

        }

        /// <summary>
        /// Moves the row marker only; this grid never opens a document.
        /// </summary>
        private void gridUnsuitable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {


            if (gridUnsuitable.SelectedIndex >= 0)
            {
                foreach (ResultDataView result in unsuitableScrews)
                {
                    if (result.selector != null)
                    {
                        result.selector = null;
                        break;
                    }
                }
                unsuitableScrews[gridUnsuitable.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources._1419175657_arrow_right_01_24));

                gridUnsuitable.Items.Refresh();
            }
        }


        /// <summary>
        /// Checks are made in order: long report, "ETA", picture column, "DoP". A header that
        /// matches none leaves pdfID at 0, so showPDF reports that no PDF exists.
        /// </summary>
        private void SelectPdf(ResultDataView result, string column)
        {
            int pdfID = 0;
            if (column.Contains(Helper.Helper.getWords("0655")))
            {
                //Long PDF
                BuildPdf(result, "long");
                return;
            }
            else if (column.Contains("ETA"))
            {
                // ETA
                GALDAVO.Data.Dowel_type_info defaultLang =
                    result.screw.dowel_type_infos.FirstOrDefault(x => x.language_ID == 1);
                // Language 1 is the fallback, and the selected language's entry wins when present.
                // For example, if entries exist for languages 1 and 3 and language 3 is selected,
                // the ID is taken from the language 3 entry.
                GALDAVO.Data.Dowel_type_info selectedLang =
                    result.screw.dowel_type_infos.FirstOrDefault(x => x.language_ID == selectedLanguage.ID);
                // Requires a language 1 entry; without one, defaultLang is null and reading its
                // property throws.
                pdfID = defaultLang.approval_pdf_ID;
                if (selectedLang != null)
                {
                    pdfID = selectedLang.approval_pdf_ID;
                }
            }
            else if (column.Contains(Helper.Helper.getWords("928")))
            {
                // Datasheet
                GALDAVO.Data.Dowel_type_info defaultLang =
                    result.screw.dowel_type_infos.FirstOrDefault(x => x.language_ID == 1);
                GALDAVO.Data.Dowel_type_info selectedLang =
                    result.screw.dowel_type_infos.FirstOrDefault(x => x.language_ID == selectedLanguage.ID);
                pdfID = defaultLang.datsheet_pdf_ID;
                if (selectedLang != null)
                {
                    pdfID = selectedLang.datsheet_pdf_ID;
                }
            }
            else if (column.Contains("DoP"))
            {
                // DoP
                GALDAVO.Data.Dowel_type_info defaultLang =
                    result.screw.dowel_type_infos.FirstOrDefault(x => x.language_ID == 1);
                GALDAVO.Data.Dowel_type_info selectedLang =
                    result.screw.dowel_type_infos.FirstOrDefault(x => x.language_ID == selectedLanguage.ID);
                pdfID = defaultLang.dop_pdf_ID;
                if (selectedLang != null)
                {
                    pdfID = selectedLang.dop_pdf_ID;
                }
            }
            isPdf = false;
            showPDF(pdfID);
        }


        /// <summary>
        /// IDs below 1 mean no document. Stored PDFs sit in unpackDirectory, named only by their
        /// numeric ID.
        /// </summary>
        private void showPDF(int pdfid)
        {
            if (pdfid < 1)
            {
                System.Windows.MessageBox.Show(Helper.Helper.getWords("927")); //$message_noPdf
                return;
            }
            try
            {
                string temppath = Path.GetTempPath();
                Guid g = Guid.NewGuid();
                // Each copy gets a new GUID name with a .pdf extension, so the shell opens it with
                // the PDF handler and earlier copies are never overwritten.
                File.Copy(Helper.Helper.unpackDirectory + "\\" + pdfid.ToString(), temppath + g + ".pdf");
                Process.Start(new ProcessStartInfo(temppath + g + ".pdf") { UseShellExecute = true });
            }
            catch (IOException ex1)
            {
                // Only IOException is caught here; other exceptions from the copy or the shell
                // start propagate.
                System.Windows.MessageBox.Show(ex1.Message);
            }
        }

        /// <summary>
        /// Builds the report model, fills its info fields and translations, and writes images and
        /// JSON. StartProcess runs the engine only after all of these files are on disk.
        /// </summary>
        private void BuildPdf(ResultDataView res, string type)
        {
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            bool isDebug = false;
            
            Pdf.Pdf pdf = new Pdf.Pdf(projectData, res.resultData, res.geometryData, res.screw,
                              res.Diameter, res.Length, isDebug);
            
            pdf.RetrieveScrewData(mdbData, res.screw);

            // The yyyyMMddHHmmss format gives a 14-digit name, so two reports built within the
            // same second share a file name.
            pdf.pdfInfo.fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
            pdf.pdfInfo.companyName = SQLite.SCREWS_name;
            pdf.pdfInfo.programVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            pdf.pdfInfo.datafileVersion = datafileversion;
            pdf.pdfInfo.reportType = type;

            pdf.SetTranslationsInPdf(projectData, res.screw);
            
            BuildPdfStaticImages(res.pictureID);

            // This path and file name must match the argument StartProcess passes to the engine.
            File.WriteAllText(Helper.Helper.unpackDirectory + "\\" + "newpdfoutput.json", JsonConvert.SerializeObject(pdf));

            StartProcess(pdf);
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        }

        private void BuildPdfStaticImages(string screwPicture)
        {
            string unpackDirectory = Helper.Helper.unpackDirectory + "pdfreport\\img";
            Directory.CreateDirectory(unpackDirectory);
            // The logo bytes come from the parent window's SQLite data and overwrite any earlier
            // logo.jpg.
            WriteFile(unpackDirectory, "logo.jpg", parent.ScrewsSQLiteData.printLogo);
            try
            {
                // A failure to copy the screw picture is swallowed, so the report is still
                // produced without it.
                WriteFileFromPath(unpackDirectory, "screw.jpg", Helper.Helper.unpackDirectory + screwPicture);
            }
            catch (Exception)
            {
            }

            // Captures the 3D view at 2200 by 1800 into the same img folder, using the parent's GL
            // control size as the source dimensions.
            graphics.TakeScreen(2200, 1800,
                parent.getGlControl().Width, parent.getGlControl().Height,
                true, unpackDirectory, "screwsStruct", projectData);
        }

        /// <summary>
        /// FileMode.Create creates the file or truncates an existing one, then the whole array is
        /// written.
        /// </summary>
        private void WriteFile(String path, String filename, Byte[] fileToSave)
        {
            MemoryStream ms = new MemoryStream(fileToSave);
            FileStream fs = new FileStream(path + "\\" + filename,
                FileMode.Create, FileAccess.ReadWrite);
            fs.Write(fileToSave, 0, fileToSave.Length);
            ms.Dispose();
            fs.Dispose();

        }

        private void WriteFileFromPath(String destinationPath, String filename, String fileToSave)
        {
            // File.Copy without the overwrite flag throws when the target exists, so any earlier
            // file is deleted first.
            if (File.Exists(destinationPath + "\\" + filename))
            {
                File.Delete(destinationPath + "\\" + filename);
            }
            File.Copy(fileToSave, destinationPath + "\\" + filename);

        }

        /// <summary>
        /// Runs the engine hidden, passing the JSON path and the word screws, and waits up to 30000
        /// ms.
        /// </summary>
        private void StartProcess(Pdf.Pdf pdf)
        {

            int exitCode = -1;
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "\\" + "PdfEngine.exe";
            processInfo.Arguments = " \"" + Helper.Helper.unpackDirectory + "\\" + "newpdfoutput.json\" screws";
            processInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processInfo.CreateNoWindow = true;
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            Process p = new Process();
            try
            {
                p = Process.Start(processInfo);
                p.WaitForExit(30000);
                // Reading ExitCode throws while the process is still running. The catch then shows
                // the message and exitCode stays -1, which leads to the failure box below.
                exitCode = p.ExitCode;
                if (!p.HasExited)
                {
                    p.Kill();
                }
            }
            catch (Exception ex1)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show(ex1.Message);
            }

            Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;

            // Success needs a non-negative exit code and the output file already present under
            // resourcesPath.
            if (exitCode >= 0 && File.Exists(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName))
            {
                bool exist = false;
                // Polls every 750 ms until the file exists and the engine has exited, then opens
                // the file with its associated program.
                while (!exist || (!p.HasExited))
                {
                    exist = File.Exists(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName);
                    Thread.Sleep(750);
                }
                Process.Start(new ProcessStartInfo(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName) { UseShellExecute = true });
            }
            else
            {
                System.Windows.MessageBox.Show("Failed to create PDF", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Arms the PDF action for the grid selection change that follows this click.
        /// </summary>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            isPdf = true;
        }

        /// <summary>
        /// Same cursor handling as the approved and rejected image cells.
        /// </summary>
        private void ImageUnsuitable_MouseEnter(object sender, MouseEventArgs e)
        {
            if (((Image)sender).IsMouseOver)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            }
            else
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
        }

    }

}
