/*
 * Splits the calculated product results into approved, rejected and unsuitable lists and shows
 * them in the grids for the project's plate family, with translated headings. On load, the visible
 * grid pair is chosen first, then the lists are filled and bound, then the headings are set.
 * Pressing an icon cell sets a flag that the grid's selection handler reads. When the flag is set,
 * the clicked column's header decides whether to open a stored product PDF through a temp copy or
 * to build a long report. The long report is serialized to JSON with a logo and a screenshot
 * written beside it, handed to an external engine process, and opened once the output file
 * appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Forms = System.Windows.Forms;
using Newtonsoft.Json;
using CommonData;
using GALDAVO.Data;
using GARVEDOR.Project;
using Helper;
using System.Threading;

namespace GARVEDOR
{
    public partial class OutputGrid : Window
    {
        /// <summary>
        /// Full result list passed in by the caller; LoadData reads it once and never changes it.
        /// </summary>
        public List<ResultDataView> resultData;
        /// <summary>
        /// Filled only by LoadData and bound directly as ItemsSource, so a row's position here
        /// equals its SelectedIndex in the bound grid. Plain lists raise no change events, which is
        /// why every edit is followed by Items.Refresh.
        /// </summary>
        public List<ResultDataView> approvedPlates;
        public List<ResultDataView> rejectedPlates;
        public List<ResultDataView> unsuitablePlates;
        /// <summary>
        /// Supplies platesType and splittingCheck for the layout, and is the project handed to the
        /// report builder.
        /// </summary>
        public Base projectData;
        public Datafile mdbData;

        /// <summary>
        /// Owner window, read for the company logo and the GL control size when the report images
        /// are made.
        /// </summary>
        private MainWindow parent;
        private Language selectedLanguage;
        /// <summary>
        /// Set by a press on any icon image and read by the selection handlers to tell an icon
        /// click from a plain row click; SelectPdf clears it after a document is shown.
        /// </summary>
        private Boolean isPdf;
        /// <summary>
        /// Source of the company name written into the report info.
        /// </summary>
        private SQLiteData SQLite;

        /// <summary>
        /// Only stores references and creates empty lists; the results are split on Loaded, once
        /// the grids from the XAML exist.
        /// </summary>
        public OutputGrid(List<ResultDataView> result, Base project, Datafile dbData, SQLiteData SQLite, MainWindow p, Language language)
        {
            InitializeComponent();
            resultData = result;
            projectData = project;
            mdbData = dbData;
            parent = p;
            selectedLanguage = language;
            this.SQLite = SQLite;

            approvedPlates = new List<ResultDataView>();
            rejectedPlates = new List<ResultDataView>();
            unsuitablePlates = new List<ResultDataView>();

            // The icon is extracted only when its file is missing, so later windows reuse the file
            // already in the unpack directory.
            if (!File.Exists(Helper.Helper.unpackDirectory + "NPicon.ico"))
            {
                Helper.Helper.ExtractIcon("NP");
            }
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "NPicon.ico", UriKind.Absolute));
        }

        #region windowFormat
        /// <summary>
        /// Visibility is chosen first, then the lists are split and bound, then headings are
        /// translated; the long-results heading set last is the text SelectPdf later matches
        /// against.
        /// </summary>
        private void winOutputGrid_Loaded(object sender, RoutedEventArgs e)
        {
            ManageGridVisibility();
            LoadData();
            TranslateForm();
        }

        /// <summary>
        /// All six family grids sit in the same place inside their tabs, so each family case shows
        /// exactly one approved/rejected pair. A platesType other than JH, AB or PB matches no case
        /// and leaves every grid as the XAML declares it.
        /// </summary>
        private void ManageGridVisibility()
        {
            switch (projectData.platesType)
            {
                case PlatesType.JOIST_HANGER:
                    gridJHApproved.Visibility = Visibility.Visible;
                    gridJHRejected.Visibility = Visibility.Visible;

                    gridABApproved.Visibility = Visibility.Collapsed;
                    gridABRejected.Visibility = Visibility.Collapsed;

                    gridPBApproved.Visibility = Visibility.Collapsed;
                    gridPBRejected.Visibility = Visibility.Collapsed;
                    break;
                case PlatesType.ANGLE_BRACKETS:
                    gridJHApproved.Visibility = Visibility.Collapsed;
                    gridJHRejected.Visibility = Visibility.Collapsed;

                    gridABApproved.Visibility = Visibility.Visible;
                    gridABRejected.Visibility = Visibility.Visible;

                    gridPBApproved.Visibility = Visibility.Collapsed;
                    gridPBRejected.Visibility = Visibility.Collapsed;
                    break;
                case PlatesType.POST_BASE:
                    gridJHApproved.Visibility = Visibility.Collapsed;
                    gridJHRejected.Visibility = Visibility.Collapsed;

                    gridABApproved.Visibility = Visibility.Collapsed;
                    gridABRejected.Visibility = Visibility.Collapsed;

                    gridPBApproved.Visibility = Visibility.Visible;
                    gridPBRejected.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Each result goes to exactly one list. Unsuitable is tested first, so a row with any
        /// unsuitable reason lands there even if its verdict is 1. Otherwise, verdict 1 means
        /// approved and any other value means rejected. Example: empty reasons and verdict 2 give a
        /// rejected row. unsuitableReasons must not be null, since Length is read on it.
        /// </summary>
        private void LoadData()
        {
            foreach (ResultDataView r in resultData)
            {
                if (r.unsuitableReasons.Length > 0)
                {
                    unsuitablePlates.Add(r);
                    continue;
                }
                if (r.verdict == 1)
                {
                    approvedPlates.Add(r);
                    continue;
                }
                rejectedPlates.Add(r);
            }

            // Only the pair for the project's family is bound. The default branch takes PB and any
            // other type, so some pair is always bound even where ManageGridVisibility matched no
            // case.
            switch (projectData.platesType)
            {
                case PlatesType.JOIST_HANGER:
                    gridJHApproved.ItemsSource = approvedPlates;
                    gridJHApproved.Items.Refresh();

                    gridJHRejected.ItemsSource = rejectedPlates;
                    gridJHRejected.Items.Refresh();
                    break;
                case PlatesType.ANGLE_BRACKETS:
                    gridABApproved.ItemsSource = approvedPlates;
                    gridABApproved.Items.Refresh();

                    gridABRejected.ItemsSource = rejectedPlates;
                    gridABRejected.Items.Refresh();
                    break;
                default:
                    gridPBApproved.ItemsSource = approvedPlates;
                    gridPBApproved.Items.Refresh();

                    gridPBRejected.ItemsSource = rejectedPlates;
                    gridPBRejected.Items.Refresh();
                    break;
            }

            // The unsuitable grid is shared by all families and is always bound.
            gridUnsuitable.ItemsSource = unsuitablePlates;
            gridUnsuitable.Items.Refresh();

            // Column removal runs on every load; PB grids have no Suf column, so only the JH and
            // AB grids are touched.
            SetGridColumnsVisibility();
        }

        /// <summary>
        /// When the project has no splitting check, the Suf columns are removed outright from both
        /// JH and AB grids, visible or not. Columns.Remove returns false without error if a column
        /// is already gone.
        /// </summary>
        private void SetGridColumnsVisibility()
        {
            if(!projectData.splittingCheck)
            {
                gridJHApproved.Columns.Remove(JHapprovedSuf);
                gridABApproved.Columns.Remove(ABapprovedSuf);
                gridJHRejected.Columns.Remove(JHrejectedSuf);
                gridABRejected.Columns.Remove(ABrejectedSuf);
            }
        }

        /// <summary>
        /// Headings come from Helper.Helper.getWords by key for the current language. The same key
        /// heads the matching column in every grid. The title and tab headers set here replace the
        /// XAML defaults.
        /// </summary>
        private void TranslateForm()
        {
            Title = Helper.Helper.getWords("0035");
            tabApproved.Header = Helper.Helper.getWords("935");
            tabRejected.Header = Helper.Helper.getWords("936");
            tabUnsuitable.Header = Helper.Helper.getWords("937");

            //datagrid gridJHApproved
            JHapprovedProductCode.Header = Helper.Helper.getWords("0027"); //Product code
            JHapprovedPicture.Header = Helper.Helper.getWords("928"); //Picture
            JHapprovedPName.Header = Helper.Helper.getWords("0028"); //Product name
            JHapprovedElement.Header = Helper.Helper.getWords("0029"); //Element
            JHapprovedBase.Header = Helper.Helper.getWords("0030"); ; //Base
            JHapprovedHeight.Header = Helper.Helper.getWords("0031"); ; //Height
            JHapprovedNail.Header = Helper.Helper.getWords("0032"); ; //Nail
            JHapprovedJuf.Header = Helper.Helper.getWords("0033"); ; //Juf
            JHapprovedSuf.Header = Helper.Helper.getWords("0034"); ; //Suf
            JHapprovedLongPDF.Header = Helper.Helper.getWords("0655"); //Long results file

            //datagrid gridJHRejected
            JHrejectedProductCode.Header = Helper.Helper.getWords("0027"); //Product code
            JHrejectedPicture.Header = Helper.Helper.getWords("928"); //Picture
            JHrejectedPName.Header = Helper.Helper.getWords("0028"); //Product name
            JHrejectedElement.Header = Helper.Helper.getWords("0029"); ; //Element
            JHrejectedBase.Header = Helper.Helper.getWords("0030"); ; //Base
            JHrejectedHeight.Header = Helper.Helper.getWords("0031"); ; //Height
            JHrejectedNail.Header = Helper.Helper.getWords("0032"); ; //Nail
            JHrejectedJuf.Header = Helper.Helper.getWords("0033"); ; //Juf
            JHrejectedSuf.Header = Helper.Helper.getWords("0034"); ; //Suf
            JHrejectedLongPDF.Header = Helper.Helper.getWords("0655"); //Long results file

            //datagrid gridABApproved
            ABapprovedProductCode.Header = Helper.Helper.getWords("0027"); //Product code
            ABapprovedPicture.Header = Helper.Helper.getWords("928"); //Picture
            ABapprovedPName.Header = Helper.Helper.getWords("0028"); //Product name
            ABapprovedElement.Header = Helper.Helper.getWords("0029"); //Element
            ABapprovedBase.Header = Helper.Helper.getWords("0030"); //Base 1
            // Base 2 reuses the Base word with a literal suffix instead of its own key, so a
            // translated Base word X gives the heading "X 2".
            ABapprovedBase2.Header = Helper.Helper.getWords("0030") + " 2"; //Base 2
            ABapprovedHeight.Header = Helper.Helper.getWords("0031"); //Height
            ABapprovedNail.Header = Helper.Helper.getWords("0032"); //Nail
            ABapprovedThickness.Header = Helper.Helper.getWords("0080"); //Thickness
            ABapprovedMaterial.Header = Helper.Helper.getWords("0079"); //Material
            ABapprovedRefStat.Header = Helper.Helper.getWords("0082"); //Reference stat
            ABapprovedEccRatio.Header = Helper.Helper.getWords("0083"); //Ecc ratio
            ABapprovedJuf.Header = Helper.Helper.getWords("0033"); ; //Juf
            ABapprovedSuf.Header = Helper.Helper.getWords("0034"); ; //Suf
            ABapprovedLongPDF.Header = Helper.Helper.getWords("0655"); //Long results file

            //datagrid gridABRejected
            ABrejectedProductCode.Header = Helper.Helper.getWords("0027"); //Product code
            ABrejectedPicture.Header = Helper.Helper.getWords("928"); //Picture
            ABrejectedPName.Header = Helper.Helper.getWords("0028"); //Product name
            ABrejectedElement.Header = Helper.Helper.getWords("0029"); //Element
            ABrejectedBase.Header = Helper.Helper.getWords("0030"); //Base 1
            ABrejectedBase2.Header = Helper.Helper.getWords("0030") + " 2"; //Base 2
            ABrejectedHeight.Header = Helper.Helper.getWords("0031"); //Height
            ABrejectedNail.Header = Helper.Helper.getWords("0032"); //Nail
            ABrejectedThickness.Header = Helper.Helper.getWords("0080"); //Thickness
            ABrejectedMaterial.Header = Helper.Helper.getWords("0079"); //Material
            ABrejectedRefStat.Header = Helper.Helper.getWords("0082"); //Reference stat
            ABrejectedEccRatio.Header = Helper.Helper.getWords("0083"); //Ecc ratio
            ABrejectedJuf.Header = Helper.Helper.getWords("0033"); ; //Juf
            ABrejectedSuf.Header = Helper.Helper.getWords("0034"); ; //Suf
            ABrejectedLongPDF.Header = Helper.Helper.getWords("0655"); //Long results file

            //datagrid gridPBApproved
            PBapprovedProductCode.Header = Helper.Helper.getWords("0027"); //Product code
            PBapprovedPicture.Header = Helper.Helper.getWords("928"); //Picture
            PBapprovedPName.Header = Helper.Helper.getWords("0028"); //Product name
            PBapprovedElement.Header = Helper.Helper.getWords("0029"); //Element
            PBapprovedNail.Header = Helper.Helper.getWords("0032"); //Nail
            PBapprovedMaterial.Header = Helper.Helper.getWords("0079"); //Material
            PBapprovedDistance.Header = Helper.Helper.getWords("0081"); //Distance
            PBapprovedJuf.Header = Helper.Helper.getWords("0033"); ; //Juf
            PBapprovedLongPDF.Header = Helper.Helper.getWords("0655"); //Long results file

            //datagrid gridPBRejected
            PBrejectedProductCode.Header = Helper.Helper.getWords("0027"); //Product code
            PBrejectedPicture.Header = Helper.Helper.getWords("928"); //Picture
            PBrejectedPName.Header = Helper.Helper.getWords("0028"); //Product name
            PBrejectedElement.Header = Helper.Helper.getWords("0029"); //Element
            PBrejectedNail.Header = Helper.Helper.getWords("0032"); //Nail
            PBrejectedMaterial.Header = Helper.Helper.getWords("0079"); //Material
            PBrejectedDistance.Header = Helper.Helper.getWords("0081"); //Distance
            PBrejectedJuf.Header = Helper.Helper.getWords("0033"); ; //Juf
            PBrejectedLongPDF.Header = Helper.Helper.getWords("0655"); //Long results file

            //datagrid gridUnsuitable
            unsuitablePCode.Header = Helper.Helper.getWords("0027"); //Product code
            unsuitablePName.Header = Helper.Helper.getWords("0028"); //Product name
            unsuitableReasons.Header = Helper.Helper.getWords("0581"); //Reasons
        }
        #endregion

        /// <summary>
        /// The tab control is kept 20 units and every grid 10 units smaller than the window's
        /// actual size, hidden grids included. Example: at the default 1000 by 600 the tab becomes
        /// 980 by 580 and each grid 990 by 590.
        /// </summary>
        private void winOutputGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            tabOutput.Width = ActualWidth - 20;
            tabOutput.Height = ActualHeight - 20;

            gridJHApproved.Height = ActualHeight - 10;
            gridABApproved.Height = ActualHeight - 10;
            gridPBApproved.Height = ActualHeight - 10;

            gridJHRejected.Height = ActualHeight - 10;
            gridABRejected.Height = ActualHeight - 10;
            gridPBRejected.Height = ActualHeight - 10;

            gridUnsuitable.Height = ActualHeight - 10;

            gridJHApproved.Width = ActualWidth - 10;
            gridABApproved.Width = ActualWidth - 10;
            gridPBApproved.Width = ActualWidth - 10;

            gridJHRejected.Width = ActualWidth - 10;
            gridABRejected.Width = ActualWidth - 10;
            gridPBRejected.Width = ActualWidth - 10;

            gridUnsuitable.Width = ActualWidth - 10;
        }

        #region pdfClick
        /// <summary>
        /// Wired to both MouseEnter and MouseLeave in the XAML. IsMouseOver is true on entry and
        /// false on leaving, so one handler sets the hand cursor on entry and the arrow on exit.
        /// OverrideCursor applies to the whole application, not just the image.
        /// </summary>
        private void Image_MouseEnter(object sender, MouseEventArgs e)
        {
            if(((Image)sender).IsMouseOver)
            {
                Mouse.OverrideCursor = Cursors.Hand;
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Marks the clicked row with an arrow image in its selector column. At most one row per
        /// list carries a selector, so the loop stops at the first one it clears. Resetting
        /// SelectedIndex to -1 re-enters this handler, where the &gt;= 0 guard makes it do nothing,
        /// and lets the same row fire again on the next click.
        /// </summary>
        private void gridJHApproved_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (gridJHApproved.SelectedIndex >= 0)
            {
                foreach (ResultDataView r in approvedPlates)
                {
                    if (r.selector != null)
                    {
                        r.selector = null;
                        break;
                    }
                }
                // The index maps straight into approvedPlates because that list is this grid's
                // ItemsSource. Refresh is needed because the list gives no notice of the new
                // selector.
                approvedPlates[gridJHApproved.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(GARVEDOR.Properties.Resources._1419175657_arrow_right_01_24));
                gridJHApproved.Items.Refresh();

                // CurrentCell is the clicked cell, and its column header text is what SelectPdf
                // matches to pick the document.
                if (isPdf)
                {
                    SelectPdf((ResultDataView)gridJHApproved.CurrentCell.Item, gridJHApproved.CurrentCell.Column.Header.ToString());
                }

                gridJHApproved.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same flow as the JH handler, for the AB grid. It shares approvedPlates with the other
        /// approved grids, of which only one is bound.
        /// </summary>
        private void gridABApproved_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (gridABApproved.SelectedIndex >= 0)
            {
                foreach (ResultDataView r in approvedPlates)
                {
                    if (r.selector != null)
                    {
                        r.selector = null;
                        break;
                    }
                }
                approvedPlates[gridABApproved.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(GARVEDOR.Properties.Resources._1419175657_arrow_right_01_24));
                gridABApproved.Items.Refresh();

                if (isPdf)
                {
                    SelectPdf((ResultDataView)gridABApproved.CurrentCell.Item, gridABApproved.CurrentCell.Column.Header.ToString());
                }

                gridABApproved.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same flow as the JH handler, for the PB grid.
        /// </summary>
        private void gridPBApproved_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (gridPBApproved.SelectedIndex >= 0)
            {
                foreach (ResultDataView r in approvedPlates)
                {
                    if (r.selector != null)
                    {
                        r.selector = null;
                        break;
                    }
                }
                approvedPlates[gridPBApproved.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(GARVEDOR.Properties.Resources._1419175657_arrow_right_01_24));
                gridPBApproved.Items.Refresh();

                if (isPdf)
                {
                    SelectPdf((ResultDataView)gridPBApproved.CurrentCell.Item, gridPBApproved.CurrentCell.Column.Header.ToString());
                }

                gridPBApproved.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same flow as the approved handlers, but on rejectedPlates, which is this grid's
        /// ItemsSource.
        /// </summary>
        private void gridJHRejected_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (gridJHRejected.SelectedIndex >= 0)
            {
                foreach (ResultDataView r in rejectedPlates)
                {
                    if (r.selector != null)
                    {
                        r.selector = null;
                        break;
                    }
                }
                rejectedPlates[gridJHRejected.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(GARVEDOR.Properties.Resources._1419175657_arrow_right_01_24));
                gridJHRejected.Items.Refresh();

                if (isPdf)
                {
                    SelectPdf((ResultDataView)gridJHRejected.CurrentCell.Item, gridJHRejected.CurrentCell.Column.Header.ToString());
                }

                gridJHRejected.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same flow on rejectedPlates for the AB grid.
        /// </summary>
        private void gridABRejected_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (gridABRejected.SelectedIndex >= 0)
            {
                foreach (ResultDataView r in rejectedPlates)
                {
                    if (r.selector != null)
                    {
                        r.selector = null;
                        break;
                    }
                }
                rejectedPlates[gridABRejected.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(GARVEDOR.Properties.Resources._1419175657_arrow_right_01_24));
                gridABRejected.Items.Refresh();

                if (isPdf)
                {
                    SelectPdf((ResultDataView)gridABRejected.CurrentCell.Item, gridABRejected.CurrentCell.Column.Header.ToString());
                }

                gridABRejected.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same flow on rejectedPlates for the PB grid.
        /// </summary>
        private void gridPBRejected_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (gridPBRejected.SelectedIndex >= 0)
            {
                foreach (ResultDataView r in rejectedPlates)
                {
                    if (r.selector != null)
                    {
                        r.selector = null;
                        break;
                    }
                }
                rejectedPlates[gridPBRejected.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(GARVEDOR.Properties.Resources._1419175657_arrow_right_01_24));
                gridPBRejected.Items.Refresh();

                if (isPdf)
                {
                    SelectPdf((ResultDataView)gridPBRejected.CurrentCell.Item, gridPBRejected.CurrentCell.Column.Header.ToString());
                }

                gridPBRejected.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Only marks the row. Unsuitable rows have no icon columns, so no document is opened, and
        /// the selection is kept rather than reset to -1.
        /// </summary>
        private void gridUnsuitable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (gridUnsuitable.SelectedIndex >= 0)
            {
                foreach (ResultDataView r in unsuitablePlates)
                {
                    if (r.selector != null)
                    {
                        r.selector = null;
                        break;
                    }
                }
                unsuitablePlates[gridUnsuitable.SelectedIndex].selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(GARVEDOR.Properties.Resources._1419175657_arrow_right_01_24));
                gridUnsuitable.Items.Refresh();
            }
        }

        /// <summary>
        /// Chooses the document from the clicked column's header. The long-results header starts a
        /// report build and returns. ETA, Picture and DoP pick the approval, datasheet or
        /// declaration id. Any other header leaves pdfid at 0, which showPDF reports as no
        /// document.
        /// </summary>
        private void SelectPdf(ResultDataView result, String column)
        {
            int pdfid = 0;

            if (column.Contains(Helper.Helper.getWords("0655"))) //compare to Long results file
            {
                BuildPdf(result, "long");
                return;
            }
            else if (column.Contains("ETA"))
            {
                pdfid = result.plate.approval_pdf_ID;
                // For a language with ID above 1, a translated id is looked up; an empty result
                // keeps the default id, and any other text is parsed as the id.
                if (selectedLanguage.ID > 1)
                {
                    string pdf = Helper.Helper.GetTranslated(result.plate, "approval_pdf_ID", Helper.Helper.selectedLanguage.Code);
                    if (pdf.Length == 0)
                    {
                        pdfid = result.plate.approval_pdf_ID;
                    }
                    else
                    {
                        // Example: a translated value of "42" makes 42 the id. int.Parse throws
                        // FormatException on non-numeric text, and nothing in this method catches
                        // it.
                        pdfid = int.Parse(pdf);
                    }
                }
            }
            else if (column.Contains(Helper.Helper.getWords("928"))) //compare to Picture
            {
                pdfid = result.plate.datasheet_pdf_ID;
                if (selectedLanguage.ID > 1)
                {
                    string pdf = Helper.Helper.GetTranslated(result.plate, "datasheet_pdf_ID", Helper.Helper.selectedLanguage.Code);
                    if (pdf.Length == 0)
                    {
                        pdfid = result.plate.datasheet_pdf_ID;
                    }
                    else
                    {
                        pdfid = int.Parse(pdf);
                    }
                }
            }
            else if (column.Contains("DoP"))
            {
                pdfid = result.plate.dop_pdf_ID;
                if (selectedLanguage.ID > 1)
                {
                    string pdf = Helper.Helper.GetTranslated(result.plate, "dop_pdf_ID", Helper.Helper.selectedLanguage.Code);
                    if (pdf.Length == 0)
                    {
                        pdfid = result.plate.dop_pdf_ID;
                    }
                    else
                    {
                        pdfid = int.Parse(pdf);
                    }
                }
            }

            showPDF(pdfid);

            // The flag is cleared only after the document step, so the next plain row click opens
            // nothing.
            isPdf = false;
        }

        /// <summary>
        /// Ids below 1 mean no document and show a translated message instead. Otherwise, the
        /// unpacked file named by the id is copied to a new GUID-named .pdf in the temp folder and
        /// opened through the shell. Each click therefore gets its own file, and the .pdf extension
        /// picks the viewer. Only IOException is caught and shown.
        /// </summary>
        private void showPDF(int pdfid)
        {
            if (pdfid < 1)
            {
                System.Windows.MessageBox.Show(Helper.Helper.getWords("927"));
                return;
            }

            try
            {
                string tempDir = System.IO.Path.GetTempPath();
                Guid g = Guid.NewGuid();
                System.IO.File.Copy(Helper.Helper.unpackDirectory + "\\" + pdfid.ToString(), tempDir + g.ToString() + ".pdf");
                System.Diagnostics.Process.Start(new ProcessStartInfo(tempDir + g.ToString() + ".pdf") { UseShellExecute = true });
            }
            catch (IOException ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region manageEngine
        /// <summary>
        /// Builds the long report. A Pdf object is made from the project, DoCalc.calculate and the
        /// row's resultdata, plate, simplGeom and productCode, with debug mode off. The report
        /// info is filled, translations set, and the logo and screenshot written. The object is
        /// then serialized to newpdfoutput.json and the engine run on it. The wait cursor covers
        /// the whole build.
        /// </summary>
        private void BuildPdf(ResultDataView res, string type)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            bool isDebug = false;
            var pdf = new GARVEDOR.Pdf.Pdf(projectData, DoCalc.calculate, res.resultdata, res.plate, res.simplGeom, res.productCode, isDebug);

            // The name is the local time down to the second plus .pdf, so two reports started
            // within the same second get the same file name.
            pdf.pdfInfo.fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
            pdf.pdfInfo.companyName = SQLite.NP_name;
            // The version is read from this assembly at run time.
            pdf.pdfInfo.programVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            pdf.pdfInfo.reportType = type;

            // Translations are set before serialization so they are part of the JSON the engine
            // receives.
            pdf.SetTranslationsInPdf();
            BuildPdfStaticImages();

            // The JSON file is overwritten on every build, and StartProcess passes this same path
            // to the engine.
            File.WriteAllText(Helper.Helper.unpackDirectory + "\\newpdfoutput.json", JsonConvert.SerializeObject(pdf));
            StartProcess(pdf);

            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Writes the company logo bytes and a screenshot of the parent's GL control into the
        /// pdfreport img folder under the unpack directory. Both are written before the JSON is
        /// serialized and the engine started.
        /// </summary>
        private void BuildPdfStaticImages()
        {
            var path = Helper.Helper.unpackDirectory + "pdfreport\\img";

            WriteFile(path, "logo.jpg", parent.NPSQLiteData.CompanyLogo);

            // The screenshot is taken at 2200 by 1800, given the control's current width and
            // height, and saved under the name npStruct.
            Helper.HelperGL.TakeScreen(2200, 1800, parent.glControl.Width, parent.glControl.Height, true, path, "npStruct");
        }

        /// <summary>
        /// FileMode.Create makes a new file or truncates an existing one, and the whole byte array
        /// is written in one call.
        /// </summary>
        private void WriteFile(String path, String filename, byte[] fileToSave)
        {
            MemoryStream stream = new MemoryStream(fileToSave);
            FileStream s = new FileStream(path + "\\" + filename, FileMode.Create, FileAccess.ReadWrite);
            s.Write(fileToSave, 0, fileToSave.Length);

            stream.Dispose();
            s.Dispose();
        }

        /// <summary>
        /// Runs the engine executable from the application base directory, hidden, with the quoted
        /// JSON path and "np" as arguments. exitCode starts at -1 and stays there if starting,
        /// waiting or reading the code throws, which leads to the failure box. A non-negative
        /// code counts as success when the output file was written, and leads to polling for it;
        /// without the file the failure box is shown.
        /// </summary>
        private void StartProcess(global::GARVEDOR.Pdf.Pdf pdf)
        {
            int exitCode = -1;

            var startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "\\PdfEngine.exe";
            startInfo.Arguments = " \"" + Helper.Helper.unpackDirectory + "\\newpdfoutput.json\"" + " " + "np";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.CreateNoWindow = true;

            Mouse.OverrideCursor = Cursors.Wait;

            Process cutProcess = new Process();

            try
            {
                cutProcess = Process.Start(startInfo);
                // Waits at most 30000 ms, that is 30 seconds, before the exit code is read.
                cutProcess.WaitForExit(30000);

                exitCode = cutProcess.ExitCode;
                if (!cutProcess.HasExited)
                {
                    cutProcess.Kill();
                }
            }
            catch (Exception ex)
            {
                // Restores the cursor and shows the exception text; execution then continues with
                // exitCode still -1.
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show(ex.Message);
            }

            Mouse.OverrideCursor = Cursors.Arrow;

            if (exitCode >= 0 && File.Exists(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName))
            {
                bool pdfExists = false;
                // Leaves only when the report file exists in the report's resourcesPath and the
                // engine has exited, checking every 750 ms. The UI thread sleeps here, so the
                // window does not respond while waiting.
                while (!pdfExists || !cutProcess.HasExited)
                {
                    pdfExists = File.Exists(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName);
                    Thread.Sleep(750);
                }
                Process.Start(new ProcessStartInfo(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName) { UseShellExecute = true });
            }
            else
            {
                MessageBox.Show("Failed to create PDF", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        /// <summary>
        /// Runs for a press on any icon image in the grids. The selection handler that follows
        /// reads this flag to decide whether to open a document.
        /// </summary>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            isPdf = true;
        }
    }
}
