/*
 * Main window of the application. It opens a modal dialog for each part of the project input.
 * Whenever one of the project singletons reports a save, it recomputes the completion state shown
 * on every input button. The state is rebuilt in a fixed order: checkData sets per-part states,
 * LoadTable refreshes the table flag, and CheckCompletedFiles then overrides the plate and member
 * buttons using that flag and the per-condition pitch data. The calculate button is enabled once
 * the inner plate has a non-empty simplified geometry, and only the constructor ever disables it.
 * The window also shows the version line, a single About window and timed messages.
 */
using GARVEDOR.Calculate;
using GARVEDOR.Pdf;
using NP.SideWindow;
using Settings;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using GALDAVO.SplashScreen;

namespace GARVEDOR
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the open About window, or null when none is open, so that at most one About window
        /// exists at a time.
        /// </summary>
        private WindowAbout wa;
        /// <summary>
        /// Table completion state, which starts as closed until LoadTable runs. CheckCompletedFiles
        /// and checkAllInnerPlates read it, so it must be refreshed before either of them runs.
        /// </summary>
        private btnTable.check checkTable = btnTable.check.close;
        /// <summary>
        /// Cached references to the project singletons. The constructor subscribes to their saved
        /// events, and the check methods read their completion tests.
        /// </summary>
        private GARVEDOR.Project.InnerPlate innerPlate = GARVEDOR.Project.InnerPlate.Instance;
        private GARVEDOR.Project.Loads loads = GARVEDOR.Project.Loads.Instance;
        private GARVEDOR.Project.OuterPlates outerPlates = GARVEDOR.Project.OuterPlates.Instance;
        private GARVEDOR.Project.SecondMember secondMember = GARVEDOR.Project.SecondMember.Instance;
        private GARVEDOR.Project.MainMember mainMember = GARVEDOR.Project.MainMember.Instance;
        private GARVEDOR.Project.PartialCoefficients partialCoefficients = GARVEDOR.Project.PartialCoefficients.Instance;
        private Settings.Settings settings;

        /// <summary>
        /// Order matters here. Version, table flag and colors are set first, then the initial
        /// checkData call draws the startup state, and the saved handlers are attached last so
        /// later edits trigger the same refresh.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            setVersion();
            LoadTable();
            LoadConditionUse();
            settings = Settings.Settings.Instance;
            settings.projectSaved += Settings_projectSaved;

            WindowLoading lw = new WindowLoading();
            lw.Close();

            // Starts disabled. The same non-empty simplified geometry test here and in onDataSaved
            // is the only path that enables it.
            Calcbtn.IsEnabled = false;

            checkData();
            if (GARVEDOR.Project.InnerPlate.Instance.simplifiedGeom != null && !GARVEDOR.Project.InnerPlate.Instance.simplifiedGeom.Equals(string.Empty))
                Calcbtn.IsEnabled = true;

            innerPlate.innerPlateSaved += onDataSaved;
            outerPlates.outerPlatesSaved += onDataSaved;
            mainMember.mainMemberSaved += onDataSaved;
            secondMember.secondMemberSaved += onDataSaved;
            loads.loadsSaved += onDataSaved;
            partialCoefficients.partialDataSaved += onDataSaved;

        }

        /// <summary>
        /// Only updates the field. The button shows this value only when CheckCompletedFiles copies
        /// it into btnSpecialty.
        /// </summary>
        private void LoadTable()
        {
            checkTable = SpecialtyTable.isCompleted(innerPlate, outerPlates) ? btnTable.check.complete : btnTable.check.partial;
        }

        /// <summary>
        /// Assigns fixed colors to the three condition-use buttons. The colors are the same
        /// whichever preset was loaded.
        /// </summary>
        private void LoadConditionUse()
        {
            defaultBtnCondUse.Foreground = System.Windows.Media.Brushes.LightBlue;
            midleBtnCondUse.Foreground = System.Windows.Media.Brushes.Orange;
            maximumBtnCondUse.Foreground = System.Windows.Media.Brushes.HotPink;
        }

        /// <summary>
        /// Reads the assembly version and the file version of the entry executable. If either read
        /// throws, the default Version is kept, whose Build and Revision are -1, so the failed
        /// fields print as -1.
        /// </summary>
        private void setVersion()
        {
            var assembly = Assembly.GetEntryAssembly();
            var file = new FileInfo(assembly.Location);

            Version versionAssembly = new Version();
            Version versionFile = new Version();

            try
            {
                versionAssembly = assembly.GetName().Version;
                versionFile = new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(file.FullName).FileVersion);
            }
            catch { }

            tblkVersion.Text = string.Format(@"Versione: v.{0}.{1}.{2}.{3} ({4})", versionAssembly.Major, versionAssembly.Minor, versionAssembly.Revision, versionFile.Build, file.CreationTime.ToString("dd-MM-yyyy HH:mm")); ;
        }

        /// <summary>
        /// Sets each button from its own completion test, then refreshes the table flag and runs
        /// CheckCompletedFiles. That call replaces the plate and member states set here, so only
        /// the end of this chain is visible.
        /// </summary>
        private void checkData()
        {
            var innerPlate = GARVEDOR.Project.InnerPlate.Instance;
            // Whether the two plate files can be opened decides these buttons only until
            // checkAllInnerPlates reassigns them a few calls later.
            btnLeftOuterPlate.check = canBeOpen(innerPlate.fileName) ? btnFileOuterPlate.check.complete : btnFileOuterPlate.check.partial;
            btnRightOuterPlate.check = canBeOpen(innerPlate.fileNameSecondary) ? btnFileOuterPlate.check.complete : btnFileOuterPlate.check.partial;
            btnInnerPlate.check = GARVEDOR.Project.InnerPlate.Instance.isInnerPlateCompleted() ? btnFileInnerPlate.check.complete : btnFileInnerPlate.check.partial;
            btnMainMember.check = mainMember.isMainMemberCompleted() ? btnFileMainMember.check.complete : btnFileMainMember.check.partial;
            btnSecondMember.check = secondMember.isSecondMemberCompleted() ? btnFileSecondMember.check.complete : btnFileSecondMember.check.partial;
            btnAppoggi.check = loads.isLoadCompleted() ? btnFileAppoggi.check.complete : btnFileAppoggi.check.partial;
            LoadTable();
            CheckCompletedFiles();
        }

        /// <summary>
        /// Shared handler for every singleton's saved event. It re-enables calculation once
        /// geometry is present and rebuilds all button states.
        /// </summary>
        private void onDataSaved(bool onM, bool onS)
        {
            if (innerPlate.simplifiedGeom != null && !innerPlate.simplifiedGeom.Equals(string.Empty))
                Calcbtn.IsEnabled = true;

            checkData();
        }

        /// <summary>
        /// Final pass of the refresh. It copies the table flag, recomputes the plate buttons, then
        /// sets the member buttons from the pitch scan.
        /// </summary>
        private void CheckCompletedFiles()
        {
            btnSpecialty.check = checkTable;
            checkAllInnerPlates();
            // Member buttons show plate dimension verification only when the pitch scan passes.
            // Otherwise both are forced to unchecked, whatever their own completion tests said.
            bool check = checkAllInner(mainMember.isMainMemberCompleted(), secondMember.isSecondMemberCompleted());
            switch (check)
            {
                case true:
                    btnMainMember.check = GARVEDOR.Project.MainMember.Instance.arePlateDimensionVerified() ? btnFileMainMember.check.complete : btnFileMainMember.check.partial;
                    btnSecondMember.check = GARVEDOR.Project.SecondMember.Instance.arePlateDimensionVerified() ? btnFileSecondMember.check.complete : btnFileSecondMember.check.partial;
                    break;
                default:
                    btnMainMember.check = btnFileMainMember.check.unchecked_;
                    btnSecondMember.check = btnFileSecondMember.check.unchecked_;
                    break;
            }
            // Recomputes the same test checkData used, so the loads button ends in the same state.
            btnAppoggi.check = loads.isLoadCompleted() ? btnFileAppoggi.check.complete : btnFileAppoggi.check.partial;
        }

        /// <summary>
        /// A plate button is complete only when the table is complete and that plate's own test
        /// passes. An incomplete table forces all three buttons to partial.
        /// </summary>
        private void checkAllInnerPlates()
        {
            btnLeftOuterPlate.check = checkTable == btnTable.check.complete && GARVEDOR.Project.OuterPlates.Instance.isOuterPlateLeftCompleted(innerPlate) ? btnFileOuterPlate.check.complete : btnFileOuterPlate.check.partial;
            btnRightOuterPlate.check = checkTable == btnTable.check.complete && GARVEDOR.Project.OuterPlates.Instance.isOuterPlateRightCompleted(innerPlate) ? btnFileOuterPlate.check.complete : btnFileOuterPlate.check.partial;
            btnInnerPlate.check = checkTable == btnTable.check.complete && GARVEDOR.Project.InnerPlate.Instance.isInnerPlateCompleted() ? btnFileInnerPlate.check.complete : btnFileInnerPlate.check.partial;
        }

        /// <summary>
        /// Scans the condition lists of every plate type and stops at the first condition that
        /// fails the pitch test for the current connection type, returning false. A null list or a
        /// connection type not named in the switch leaves check unchanged, so a null list on the
        /// first type also returns false.
        /// </summary>
        private bool checkAllInner(bool main, bool second)
        {
            bool check = false;
            foreach (Settings.Enums.TypeOfProjectPlate type in GARVEDOR.AppData.Vars.Instance.AllTypes)
            {
                if (innerPlate.getConditionList(type) != null)
                {
                    foreach (Item._innerPlate condition in innerPlate.getConditionList(type))
                    {
                        switch (innerPlate.connectionType)
                        {
                            case GARVEDOR.Project.ConnectionType.WOOD_TO_CONCRETE:
                                // Only the first component's pitch is tested. A null or empty
                                // component list, or an empty pitch, fails the check.
                                check = condition.components != null && condition.components.Count != 0 && condition.components.First().pitch != string.Empty;
                                break;
                            case GARVEDOR.Project.ConnectionType.WOOD_TO_GROUND:
                                check = condition.pitch != null && condition.pitch != string.Empty;
                                break;
                            case GARVEDOR.Project.ConnectionType.WOOD_TO_WOOD:
                                // Only the first nail pattern's pitch is tested. An empty list or
                                // an empty pitch fails the check.
                                check = condition.nailPattern.Count != 0 && condition.nailPattern.First().pitch != string.Empty;
                                break;
                        }

                        if (!check)
                        {
                            main = false;
                            second = false;
                            break;
                        }
                    }
                }
                if (!check) break;
            }
            return check;
        }

        /// <summary>
        /// Returns true only when the path names an existing file that can be opened for reading at
        /// this moment. FileShare.ReadWrite lets a file that another process holds open for writing
        /// still count. Any exception, such as denied access, yields false.
        /// </summary>
        private bool canBeOpen(string plateFileData)
        {
            if (plateFileData == null || String.IsNullOrEmpty(plateFileData))
                return false; 
            string path = plateFileData;
            try
            {
                if (File.Exists(path))
                {
                    using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) { }
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Like the other load handlers, this only shows a modal dialog. Button states refresh
        /// through the saved events attached in the constructor, not when the dialog returns.
        /// </summary>
        private void btnLoadInnerPlate_Click(object sender, RoutedEventArgs e)
        {
            innerPlateWindow window = new innerPlateWindow();
            window.ShowDialog();
        }

        private void btnLoadSpecialtyInnerPlate_Click(object sender, RoutedEventArgs e)
        {
            // Passes the clicked control to the dialog's constructor.
            specialtyInnerPlateWindow window = new specialtyInnerPlateWindow(sender);
            window.ShowDialog();
        }

        private void btnLoadSpecialtyOuterPlate_Click(object sender, RoutedEventArgs e)
        {
            // The right side is chosen only when the sender is a Button named exactly
            // btnRightOuterPlate. Any other sender opens the left side.
            bool onRight = false;
            if (sender is System.Windows.Controls.Button button)
            {
                string str = button.Name;
                onRight = str.Equals("btnRightOuterPlate");
            }

            specialtyOuterPlateWindow window = new specialtyOuterPlateWindow(onRight);
            window.ShowDialog();
        }

        private void btnOuterPlateLeft_Click(object sender, RoutedEventArgs e)
        {
            outerPlateWindow window = new outerPlateWindow();
            window.ShowDialog();
        }

        private void btnOuterPlateRight_Click(object sender, RoutedEventArgs e)
        {
            // Same dialog as the left handler, constructed with true.
            outerPlateWindow window = new outerPlateWindow(true);
            window.ShowDialog();
        }

        private void btnLoadSpecialtyMainMember_Click(object sender, RoutedEventArgs e)
        {
            specialtyMainMemberWindow window = new specialtyMainMemberWindow();
            window.ShowDialog();
        }

        private void btnLoadSpecialtySecondMember_Click(object sender, RoutedEventArgs e)
        {
            specialtySecondMemberWindow window = new specialtySecondMemberWindow();
            window.ShowDialog();
        }

        private void btnLoadMainMember_Click(object sender, RoutedEventArgs e)
        {
            mainMemberWindow window = new mainMemberWindow();
            window.ShowDialog();
        }

        private void btnLoadSecondMember_Click(object sender, RoutedEventArgs e)
        {
            secondMemberWindow window = new secondMemberWindow();
            window.ShowDialog();
        }

        private void btnLoadAppoggi_Click(object sender, RoutedEventArgs e)
        {
            LoadsWindow window = new LoadsWindow();
            window.ShowDialog();
        }

        private void btnProjectData_Click(object sender, RoutedEventArgs e)
        {
            partialSafetyFactorWindow window = new partialSafetyFactorWindow();
            window.ShowDialog();
        }

        private void btnOpenProject_Click(object sender, RoutedEventArgs e)
        {
            Settings.Settings.Instance.openProject(true);
        }

        private void Settings_projectSaved()
        {
        }

        private void btnSaveProject_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// SetStyle runs before ShowDialog, so the style is in place before the window first
        /// appears.
        /// </summary>
        private void btnCalc_Click(object sender, RoutedEventArgs e)
        {
            CalcWindow window = new CalcWindow();
            window.SetStyle();
            window.ShowDialog();
        }

        private void btnPdf_Click(object sender, RoutedEventArgs e)
        {
            WindowPdfChoice window = new WindowPdfChoice();
            window.ShowDialog();
        }

        #region Message

        /// <summary>
        /// Static, so it needs no MainWindow instance. It shows a non-modal WindowMessage owned by
        /// the application's main window and closes it after timeInSeconds seconds without blocking
        /// the calling thread; a value of 3 closes it after about 3000 ms.
        /// </summary>
        public static void ShowMessage(string message, int timeInSeconds)
        {
            new System.Threading.Thread(delegate ()
            {
                System.Threading.Thread.Sleep(timeInSeconds * 1000);
            }).Start();
            Application app = Application.Current;
            WindowMessage window_message = new WindowMessage(message, timeInSeconds);
            window_message.Owner = app.MainWindow;
            window_message.Show();
            System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(timeInSeconds) };
            timer.Tick += (s, e) => { timer.Stop(); window_message.Close(); };
            timer.Start();
        }

        #endregion

        private void btnExitOutput_Click(object sender, RoutedEventArgs e)
        {
            // Shutdown ends the whole application, not only this window.
            Application.Current.Shutdown();
        }

        private void Window_Closed(object sender, EventArgs e)
        {

        }

        #region DEFAULT

        /// <summary>
        /// Each condition-use button loads one preset into the ConditionUse singleton and then
        /// reapplies the button colors.
        /// </summary>
        private void defaultBtnCondUse_Click(object sender, RoutedEventArgs e)
        {
            GARVEDOR.Project.ConditionUse.Instance.defaultData();
            LoadConditionUse();
        }

        private void midleBtnCondUse_Click(object sender, RoutedEventArgs e)
        {
            GARVEDOR.Project.ConditionUse.Instance.midleData();
            LoadConditionUse();
        }

        private void maximumBtnCondUse_Click(object sender, RoutedEventArgs e)
        {
            GARVEDOR.Project.ConditionUse.Instance.maximumData();
            LoadConditionUse();
        }

        #endregion DEFAULT

        private void tblkAboutUs_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The null check keeps a second click from opening another About window.
            // windowAbout_Closed clears the field so that a later click creates a new one.
            if (wa == null)
            {
                wa = new WindowAbout();
                wa.Closed += windowAbout_Closed;
                wa.Show();
            }
        }

        private void windowAbout_Closed(object sender, EventArgs e)
        {
            wa = null;
        }
    }
}
