using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using CommonData;
using Settings;
using GALDAVO.Splashscreen;
using IO = System.IO;
using IniParser.Model;
using Updater;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Media.Effects;

namespace Launcher
{
	/// <summary>
	/// Logica di interazione per MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
    {
        /// <summary>
        /// Shared by the whole window; the worker-thread update path also logs through it.
        /// </summary>
        public static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region GLOBAL_VAR

        public SQLiteData launcherdataSQLite = new SQLiteData();
        public GALDAVO.Data.Datafile launcherdataMDB = new GALDAVO.Data.Datafile();

        public Splash frmSplash;
        private string settingsPath = "";
        private string unpackDirectory = "";
        public string datafilePath = "";
        private string settingsFileName = "GALDAVO_Launcher_Settings";
        private string defaultSettingsFileName = "userSettings.json";
        private Settings.Settings userSettings = new Settings.Settings();
        private Settings.Settings SCREWSuserSettings = new Settings.Settings();
        private Settings.Settings NPuserSettings = new Settings.Settings();
        private Settings.Settings MRCuserSettings = new Settings.Settings();
        private Settings.Settings RESuserSettings = new Settings.Settings();
        private Settings.Settings SLSuserSettings = new Settings.Settings();
        public Language selectedLanguage = new Language();
        public List<Language> languages = new List<Language>();
        public bool automaticStart = false;
        public bool isDebug = false;

        //INIfile vars
        private int userID;

        private string baseProgramVersion;
        private string[] dlls;

        private string baseDatafileVersion;
        private string[] datafiles;

        private string serverUrl;
        private string requireUpdate;
        private string requireInstaller;
        private string deleteInstaller;
        private string requireMD5;

        private int retryMax;

        #endregion GLOBAL_VAR

        /// <summary>
        /// Startup has two phases. The first handles a relaunch by the updater, which passes its
        /// own process id as the only argument. The second builds the window. Any failure in the
        /// second phase ends the process.
        /// </summary>
        public MainWindow()
        {
            try
            {
                logger.Debug("=================================Start session: logging \"GALDAVO_LAUNCHER\"=================================");
                logger.Debug("Reading from args...");
                string[] args = Environment.GetCommandLineArgs();
                logger.Debug("Reading from args completed");
                // Only an argument count of exactly 2 (program path plus one id) counts as a
                // relaunch after an update. Other argument counts skip this block.
                if (args.Length == 2)
                {
                    // The pause gives the updater time to exit before its process is looked up.
                    // Closing the Process object only releases the local handle; it does not end
                    // the updater.
                    Mouse.OverrideCursor = Cursors.Wait;
                    //wait for updater process exit
                    Thread.Sleep(1500);
                    // If the updater has already exited, Process.GetProcessById throws
                    // ArgumentException. The handler below then asks the same question, so the
                    // user sees one prompt either way.
                    Process updater = Process.GetProcessById(Convert.ToInt32(args[1]));
                    logger.Debug("Closing updater...");
                    updater.Close();
                    logger.Debug("Updater closed");

                    // Answering No ends the launcher before any window, settings or data are
                    // loaded.
                    if (MessageBox.Show("Updated successfully! Do you want to start the program?", "Update", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        Environment.Exit(0);
                }
            }
            catch(ArgumentException ex)
            {
                // Reached when the updater is already gone or the id is unknown. The update is
                // still reported as done.
                if(MessageBox.Show("Updated successfully! Do you want to start the program?", "Update", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    Environment.Exit(0);
            }
            catch(Exception ex)
            {
                // Anything else, such as a non-numeric argument, is only shown; startup continues.
                MessageBox.Show(ex.Message,"");
            }

            try
            {
                logger.Debug("Initializing components...");
                InitializeComponent();
                logger.Debug("InitializeComponent completed");
                InitApplication();
            }
            catch (Exception ex)
            {
                // When startup fails, any other running launcher instance is brought to the front
                // before this process is killed. The user is then left with a working window if
                // one exists.
                logger.Error(ex, "Startup failed");
                ShowMainWindow();
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Finds processes with the same executable name, excluding this one, and shows their main
        /// windows. Processes without a main window handle (zero) are skipped.
        /// </summary>
        private void ShowMainWindow()
        {
            foreach (Process p in Process.GetProcessesByName(IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)))
            {
                if (p.Id != Process.GetCurrentProcess().Id)
                {
                    IntPtr hWnd = p.MainWindowHandle;
                    if (hWnd != IntPtr.Zero)
                    {
                        ShowWindow(hWnd, SW_SHOW);
                    }
                }
            }
        }

        /// <summary>
        /// The order matters. The user id selects the settings folder and the data folder. Settings
        /// must be loaded before LoadData, because LoadData reads and writes the saved language.
        /// LoadData also creates the splash screen that is closed here. abilitationCheck may start
        /// a module directly, so it runs before the window is made visible.
        /// </summary>
        private void InitApplication()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // The window stays hidden until the buttons are decided, so an automatic single-module
            // start never shows the chooser.
            Visibility = Visibility.Hidden;

            logger.Debug("User ID loading...");
            loadUserID();
            settingsPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ZALVALOR\\GALDAVO_SUITE\\usr" + userID + "\\";
            logger.Debug("User ID loaded");

            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            logger.Debug("Loading setting...");
            // Each module keeps its own settings file, named by its prefix plus the shared default
            // name, for example "SCREWS" + "userSettings.json". The launcher's own file uses a
            // separate name.
            userSettings = userSettings.LoadSettings(userID, settingsFileName);
            SCREWSuserSettings = SCREWSuserSettings.LoadSettings(userID, "SCREWS" + defaultSettingsFileName);
            NPuserSettings = NPuserSettings.LoadSettings(userID, "NP" + defaultSettingsFileName);
            RESuserSettings = RESuserSettings.LoadSettings(userID, "RES" + defaultSettingsFileName);
            MRCuserSettings = MRCuserSettings.LoadSettings(userID, "MRC" + defaultSettingsFileName);
            SLSuserSettings = SLSuserSettings.LoadSettings(userID, "SLS" + defaultSettingsFileName);

            logger.Debug("Setting loaded");
            logger.Debug("Loading data from SQLITE...");
            LoadData();
            logger.Debug("Data load completed");

            logger.Debug("Check programs abilitations");
            abilitationCheck();
            logger.Debug("Initializing form...");
            InitForm();

            logger.Debug("Closing splashscreen...");
            // Close is repeated while the splash still reports itself active. A final Close runs
            // even if it was never active.
            while(frmSplash.IsActive)
                frmSplash.Close();
            frmSplash.Close();

            // When a single module was started automatically, the launcher window stays hidden.
            if (automaticStart == false)
                Visibility = Visibility.Visible;

            Mouse.OverrideCursor = Cursors.Arrow;

            logger.Debug("Translating form...");
            // Runs after InitForm, because it relabels the update and close items that BuildMenu
            // appends.
            TranslateForm();

            logger.Debug("Call updater from InitApplication...");
            // The update check runs on a worker thread so it does not block the UI. Update itself
            // marshals its UI changes back through the dispatcher.
            Task.Factory.StartNew(() =>
            {
                Update(false);
            });
        }

        #region UTILITY
        /// <summary>
        /// Reads the user id from updaterConfig.ini in the program folder. The id must parse as an
        /// integer greater than zero. A missing file, a missing key or a value of 0 or less shows
        /// an error and exits with code 1.
        /// </summary>
        private void loadUserID()
        {
            string settingsPath = AppDomain.CurrentDomain.BaseDirectory + "updaterConfig.ini"; //reading user id from updaterConfig.ini
            string error = "";
            if (System.IO.File.Exists(settingsPath))
            {
                var parser = new IniParser.FileIniDataParser();
                IniData data = parser.ReadFile(settingsPath);
                if (!int.TryParse(data["general"]["userID"], out userID) || userID <= 0)
                {
                    error = "Field \"userID\" inside \"updaterConfig.ini\" not found or invalid!";
                }
            }
            else
            {
                error = "File \"updaterConfig.ini\" not found!";
            }

            if (!error.Equals(""))
            {
                MessageBox.Show(error, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// The logo and button images come from the SQLite data, so LoadData must have run first.
        /// BuildMenu reads the buttons' IsEnabled, which abilitationCheck has already set.
        /// </summary>
        private void InitForm()
        {
            setCompanyLogo();
            setButtonsBackground();

            BuildMenu();
        }

        /// <summary>
        /// One File entry is added per licensed module, mirroring its button. If the button was
        /// disabled because its DLL is missing, the entry is added but disabled. The update item
        /// and the close item are always appended last. TranslateForm, Update and
        /// Updater_EndUpdating find them by position (Count - 2 and Count - 1), so new items must
        /// go before them.
        /// </summary>
        private void BuildMenu()
        {
            if(launcherdataSQLite.abilitationScrews)
            {
                MenuItem itemScrews = new MenuItem();
                itemScrews.Header = launcherdataSQLite.SCREWS_name;
                itemScrews.Click += new RoutedEventHandler(btnScrews_Click);
                if(!btnScrews.IsEnabled)
                    itemScrews.IsEnabled = false;
                mnuFile.Items.Add(itemScrews);
            }

            if (launcherdataSQLite.abilitationNP)
            {
                MenuItem itemNP = new MenuItem();
                itemNP.Header = launcherdataSQLite.NP_name;
                itemNP.Click += new RoutedEventHandler(btnNailingPlates_Click);
                if(!btnNailingPlates.IsEnabled)
                    itemNP.IsEnabled = false;
                mnuFile.Items.Add(itemNP);
            }

            if (launcherdataSQLite.abilitationMRC)
            {
                MenuItem itemMRC = new MenuItem();
                itemMRC.Header = launcherdataSQLite.MRC_name;
                itemMRC.Click += new RoutedEventHandler(btnMRC_Click);
                if(!btnMRC.IsEnabled)
                    itemMRC.IsEnabled = false;
                mnuFile.Items.Add(itemMRC);
            }

            if (launcherdataSQLite.abilitationRES)
            {
                MenuItem itemRES = new MenuItem();
                itemRES.Header = launcherdataSQLite.RES_name;
                itemRES.Click += new RoutedEventHandler(btnRES_Click);
                if(!btnRES.IsEnabled)
                    itemRES.IsEnabled = false;
                mnuFile.Items.Add(itemRES);
            }

            if (launcherdataSQLite.abilitationSLS)
            {
                MenuItem itemSLS = new MenuItem();
                itemSLS.Header = launcherdataSQLite.SLS_name;
                itemSLS.Click += new RoutedEventHandler(btnSLS_Click);
                if(!btnSLS.IsEnabled)
                    itemSLS.IsEnabled = false;
                mnuFile.Items.Add(itemSLS);
            }

            MenuItem itemUpdate = new MenuItem();
            itemUpdate.Click += new RoutedEventHandler(mnuUpdate_Click);
            itemUpdate.Icon = new System.Windows.Controls.Image { Source = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources.update1)) }; //add icon to menu in mnuFile
            mnuFile.Items.Add(itemUpdate);

            MenuItem itemClose = new MenuItem();
            itemClose.Click += new RoutedEventHandler(btnClose_Click);
            mnuFile.Items.Add(itemClose);
        }

        /// <summary>
        /// A manual check passes true, so the updater reports its outcome to the user. The
        /// automatic check at startup passes false.
        /// </summary>
        private void mnuUpdate_Click(object sender, RoutedEventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                Update(true);
            });
        }

        //set background of screws button, NP button, MRC button and RES button if abilitated
        private void setButtonsBackground()
        {
            // An empty image array leaves the brush without a source, so the button shows no
            // picture but keeps its label. A disabled button is drawn at a quarter of its opacity.
            btnScrews.Content = "";
            ImageBrush imgScrew = new ImageBrush();
            if (launcherdataSQLite.Screws_button.Length != 0)
            {
                imgScrew.ImageSource = Helper.Helper.byteToBitmapImage(launcherdataSQLite.Screws_button);
            }
            lblScrew.Text = launcherdataSQLite.SCREWS_name;
            if (!btnScrews.IsEnabled)
            {
                btnScrews.Opacity = 0.25;
            }
            btnScrews.Background = imgScrew;

            ImageBrush imgNP = new ImageBrush();
            if (launcherdataSQLite.NP_button.Length != 0)
            {
                imgNP.ImageSource = Helper.Helper.byteToBitmapImage(launcherdataSQLite.NP_button);
            }
            lblNP.Text = launcherdataSQLite.NP_name;
            if (!btnNailingPlates.IsEnabled)
            {
                btnNailingPlates.Opacity = 0.25;
            }
            btnNailingPlates.Background = imgNP;

            ImageBrush imgMRC = new ImageBrush();
            if (launcherdataSQLite.MRC_button.Length != 0)
            {
                imgMRC.ImageSource = Helper.Helper.byteToBitmapImage(launcherdataSQLite.MRC_button);
            }
            lblMRC.Text = launcherdataSQLite.MRC_name;
            if (!btnMRC.IsEnabled)
            {
                btnMRC.Opacity = 0.25;
            }
            btnMRC.Background = imgMRC;

            ImageBrush imgRES = new ImageBrush();
            if (launcherdataSQLite.RES_button.Length != 0)
            {
                imgRES.ImageSource = Helper.Helper.byteToBitmapImage(launcherdataSQLite.RES_button);
            }
            lblRES.Text = launcherdataSQLite.RES_name;
            if (!btnRES.IsEnabled)
            {
                btnRES.Opacity = 0.25;
            }
            btnRES.Background = imgRES;

            ImageBrush imgSLS = new ImageBrush();
            if (launcherdataSQLite.SLS_button.Length != 0)
            {
                imgSLS.ImageSource = Helper.Helper.byteToBitmapImage(launcherdataSQLite.SLS_button);
            }
            lblSLS.Text = launcherdataSQLite.SLS_name;
            if (!btnSLS.IsEnabled)
            {
                btnSLS.Opacity = 0.25;
            }
            btnSLS.Background = imgSLS;

        }

        //set company logo left on statusbar
        private void setCompanyLogo()
        {
            //logo company
            if (launcherdataSQLite.CompanyLogo.Length != 0)
            {
                BitmapImage bitmap = Helper.Helper.byteToBitmapImage(launcherdataSQLite.CompanyLogo);
                imgLogo.Source = bitmap;
            }
            //update icon, cause updater icon...
            if (!System.IO.File.Exists(Helper.Helper.unpackDirectory + "icon.ico"))
                Helper.Helper.ExtractIcon("Launcher");
            // The window icon is loaded from the unpack folder. The file checked just above has a
            // different name from the one loaded here.
            Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "launcherIcon.ico", UriKind.Absolute));
        }

        //check if abilitation db are true, else remove program from avaible choiche. If all is disabled launcher exit
        private void abilitationCheck()
        {
            string error = "";
            int nProgramDisabled = 0;
            int nBeforeProgram = 0;

            if (!launcherdataSQLite.abilitationScrews) //Screws
            {
                for (int i = 0; i < wrapButtons.Children.Count; i++)
                {
                    // Removal stops at the first matching grid. The fragments must stay unique
                    // among the grid names, or the wrong tile would be removed.
                    if (wrapButtons.Children[i] is Grid && ((Grid)(wrapButtons.Children[i])).Name.Contains("Screw"))
                    {
                        wrapButtons.Children.RemoveAt(i);
                        btnScrews.IsEnabled = false;
                        break;
                    }
                }
                nProgramDisabled++;
            }
            else
            {
                if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + launcherdataSQLite.dllScrews))
                {
                    error += "- DLL Screws not found. \n";
                    btnScrews.IsEnabled = false;
                }
                else
                    nBeforeProgram++;
            }

            if (!launcherdataSQLite.abilitationNP) //NP
            {
                for (int i = 0; i < wrapButtons.Children.Count; i++)
                {
                    if (wrapButtons.Children[i] is Grid && ((Grid)(wrapButtons.Children[i])).Name.Contains("NP"))
                    {
                        wrapButtons.Children.RemoveAt(i);
                        btnNailingPlates.IsEnabled = false;
                        break;
                    }
                }
                nProgramDisabled++;
            }
            else
            {
                if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + launcherdataSQLite.dllNP))
                {
                    error += "- DLL Nailing Plates not found. \n";
                    btnNailingPlates.IsEnabled = false;
                }
                else
                    nBeforeProgram++;
            }

            if (!launcherdataSQLite.abilitationMRC) //MRC
            {
                for (int i = 0; i < wrapButtons.Children.Count; i++)
                {
                    if (wrapButtons.Children[i] is Grid && ((Grid)(wrapButtons.Children[i])).Name.Contains("MRC"))
                    {
                        wrapButtons.Children.RemoveAt(i);
                        btnMRC.IsEnabled = false;
                        break;
                    }
                }
                nProgramDisabled++;
            }
            else
            {
                if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + launcherdataSQLite.dllMRC))
                {
                    error += "- DLL MRC not found. \n";
                    btnMRC.IsEnabled = false;
                }
                else
                    nBeforeProgram++;
            }

            if (!launcherdataSQLite.abilitationRES) //RES
            {
                for (int i = 0; i < wrapButtons.Children.Count; i++)
                {
                    if (wrapButtons.Children[i] is Grid && ((Grid)(wrapButtons.Children[i])).Name.Contains("RES"))
                    {
                        wrapButtons.Children.RemoveAt(i);
                        btnRES.IsEnabled = false;
                        break;
                    }
                }
                nProgramDisabled++;
            }
            else
            {
                if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + launcherdataSQLite.dllRES))
                {
                    error += "- DLL RES not found. \n";
                    btnRES.IsEnabled = false;
                }
                else
                {
                    // When three usable tiles come before RES, RES gets 10 extra on its left
                    // margin. The same rule applies to SLS below.
                    if (nBeforeProgram == 3)
                    {
                        grdRES.Margin = new Thickness(grdRES.Margin.Left + 10, grdRES.Margin.Top, grdRES.Margin.Right, grdRES.Margin.Bottom);
                    }
                    nBeforeProgram++;
                }
            }

            if (!launcherdataSQLite.abilitationSLS) //SLS
            {
                for (int i = 0; i < wrapButtons.Children.Count; i++)
                {
                    if (wrapButtons.Children[i] is Grid && ((Grid)(wrapButtons.Children[i])).Name.Contains("SLS"))
                    {
                        wrapButtons.Children.RemoveAt(i);
                        btnSLS.IsEnabled = false;
                        break;
                    }
                }
                nProgramDisabled++;
            }
            else
            {
                if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + launcherdataSQLite.dllSLS))
                {
                    error += "- DLL SLS not found. \n";
                    btnSLS.IsEnabled = false;
                }
                else
                {
                    if (nBeforeProgram == 3)
                    {
                        grdSLS.Margin = new Thickness(grdSLS.Margin.Left + 10, grdSLS.Margin.Top, grdSLS.Margin.Right, grdSLS.Margin.Bottom);
                    }
                    nBeforeProgram++;
                }
            }

            // With exactly one usable module, it is started right away and automaticStart is set.
            // The window then stays hidden, and closing it exits without asking. The checks run in
            // button order, so the first enabled button wins.
            if (nBeforeProgram == 1)
            {
                automaticStart = true;
                if (btnScrews.IsEnabled)
                    btnScrews_Click(btnScrews, new RoutedEventArgs());
                else if (btnNailingPlates.IsEnabled)
                    btnNailingPlates_Click(btnNailingPlates, new RoutedEventArgs());
                else if (btnMRC.IsEnabled)
                    btnMRC_Click(btnMRC, new RoutedEventArgs());
                else if (btnRES.IsEnabled)
                    btnRES_Click(btnRES, new RoutedEventArgs());
                else if (btnSLS.IsEnabled)
                    btnSLS_Click(btnSLS, new RoutedEventArgs());
            }
            else if (nProgramDisabled >= 2)
            {
                // With two or more unlicensed modules, and not in automatic mode, the window loses
                // 140 in height. For example, the designed height of 420 becomes 280.
                this.Height -= 140;
            }

            wrapButtons.UpdateLayout();

            // Missing DLLs are reported after the layout is settled, in one message with one line
            // per module.
            if (error.Length > 0)
                MessageBox.Show(error);
        }

        //loading data from GALDAVO database
        private void LoadData()
        {
            //datafile load for databases
            if (!WCPdatafileLoad("GALDAVO", "wcpdatafile-", "wcpdatafile.mdb"))
            {
                System.Environment.Exit(1);
            }

            //load data SQLite from databases
            try
            {
                launcherdataSQLite.LoadData(Helper.Helper.unpackDirectory);
            }
            catch (System.Data.SQLite.SQLiteException)
            {
                MessageBox.Show("No SQLite database!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                Close();
                System.Environment.Exit(1);
            }

            //splashscreen
            frmSplash = new Splash(launcherdataSQLite.SplashImage);
            frmSplash.Show();

            Title = launcherdataSQLite.launcherName;

            languages = CommonData.Language.GetAll(Helper.Helper.unpackDirectory);

            //first start of program, setting savedLanguage, based on installer or selected
            if (userSettings != null && userSettings.savedLanguage == 0)
            {
                string installLanguage = "";
                System.Globalization.CultureInfo locale = Helper.Helper.getInstallerLanguage(launcherdataSQLite.launcherName);
                if (locale != null) installLanguage = locale.Name.Substring(3);
                if (!string.IsNullOrEmpty(installLanguage) && languages.Exists(x => x.Code == installLanguage))
                    selectedLanguage = languages.SingleOrDefault(x => x.Code == installLanguage);
                else
                    selectedLanguage = languages.SingleOrDefault(x => x.ID == userSettings.defaultLanguage);

                //save setting language
                userSettings.savedLanguage = selectedLanguage.ID;
                // The chosen language is stored at once, so later starts skip this block.
                userSettings.SaveSettings(userID, settingsFileName);

                //update of program settings if are default
                if (SCREWSuserSettings != null && SCREWSuserSettings.savedLanguage == 0)
                {
                    if (launcherdataSQLite.abilitationScrews)
                    {
                        SCREWSuserSettings.savedLanguage = selectedLanguage.ID;
                        SCREWSuserSettings.SaveSettings(userID, "SCREWS" + defaultSettingsFileName);
                    }
                    else
                    {
                        IO.File.Delete(settingsPath + "SCREWS" + defaultSettingsFileName);
                    }
                }

                if (NPuserSettings != null && NPuserSettings.savedLanguage == 0)
                {
                    if (launcherdataSQLite.abilitationNP)
                    {
                        NPuserSettings.savedLanguage = selectedLanguage.ID;
                        NPuserSettings.SaveSettings(userID, "NP" + defaultSettingsFileName);
                    }
                    else
                    {
                        IO.File.Delete(settingsPath + "NP" + defaultSettingsFileName);
                    }
                }

                if (MRCuserSettings != null && MRCuserSettings.savedLanguage == 0)
                {
                    if (launcherdataSQLite.abilitationMRC)
                    {
                        MRCuserSettings.savedLanguage = selectedLanguage.ID;
                        MRCuserSettings.SaveSettings(userID, "MRC" + defaultSettingsFileName);
                    }
                    else
                    {
                        IO.File.Delete(settingsPath + "MRC" + defaultSettingsFileName);
                    }
                }

                if (RESuserSettings != null && RESuserSettings.savedLanguage == 0)
                {
                    if (launcherdataSQLite.abilitationRES)
                    {
                        RESuserSettings.savedLanguage = selectedLanguage.ID;
                        RESuserSettings.SaveSettings(userID, "RES" + defaultSettingsFileName);
                    }
                    else
                    {
                        IO.File.Delete(settingsPath + "RES" + defaultSettingsFileName);
                    }
                }

                if (SLSuserSettings != null && SLSuserSettings.savedLanguage == 0)
                {
                    if (launcherdataSQLite.abilitationSLS)
                    {
                        SLSuserSettings.savedLanguage = selectedLanguage.ID;
                        SLSuserSettings.SaveSettings(userID, "SLS" + defaultSettingsFileName);
                    }
                    else
                    {
                        IO.File.Delete(settingsPath + "SLS" + defaultSettingsFileName);
                    }
                }
            }

            // The saved language id is looked up again on every start. If it no longer exists, for
            // example after a data update, the default language is used.
            selectedLanguage = languages.SingleOrDefault(x => x.ID == userSettings.savedLanguage);

            //safety ok, if something goes wrong (bad web update) take default language
            if (selectedLanguage == null)
                selectedLanguage = languages.SingleOrDefault(x => x.ID == userSettings.defaultLanguage);

            Helper.Helper.UpdateLangSetting(selectedLanguage, LanguageText.GetAll(unpackDirectory + "\\galdavo_language.mdb", "screw"), this.isDebug);
        }

        /// <summary>
        /// Menu text comes from the language table by key. The last two File items are always
        /// update and close, in that order, as BuildMenu appends them.
        /// </summary>
        private void TranslateForm()
        {
            ((MenuItem)mnuFile.Items[mnuFile.Items.Count - 2]).Header = Helper.Helper.getWords("896");
            ((MenuItem)mnuFile.Items[mnuFile.Items.Count - 1]).Header = Helper.Helper.getWords("0114");

            mnuVersion.Header = Helper.Helper.getWords("897");

            mnuFile.Header = Helper.Helper.getWords("0003");
            mnuInfo.Header = Helper.Helper.getWords("0069");
        }
        #endregion UTILITY

        #region DATALOAD
        /*load data from GALDAVO database
         * wcpdatafile = package of program datafile
         */
        private bool WCPdatafileLoad(string programFolder, string datafilename, string mdbName)
        {
            unpackDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                            + "\\ZALVALOR\\GALDAVO_SUITE\\usr" + userID + "\\" + programFolder;
            if (!IO.Directory.Exists(unpackDirectory))
            {
                IO.Directory.CreateDirectory(unpackDirectory);
                //extract data

                //search wcpdatafile in Local AppData
                string[] filePaths = IO.Directory.GetFiles(IO.Directory.GetParent(unpackDirectory).ToString());
                // The trailing separator is added after listing the parent folder, because
                // GetParent of a path ending in a separator would return the folder itself.
                unpackDirectory = unpackDirectory + "\\";
                // The match ignores case on both prefix and extension. For example,
                // "WCPDATAFILE-1-2-3.ZIP" matches the prefix "wcpdatafile-".
                datafilePath = Array.Find(filePaths, file => IO.Path.GetFileName(file).ToLower().StartsWith(datafilename) && file.ToLower().EndsWith(".zip"));
                //if not found search in launcher directory
                if (datafilePath == null || datafilePath == "")
                {
                    filePaths = IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory);
                    datafilePath = Array.Find(filePaths, file => IO.Path.GetFileName(file).ToLower().StartsWith(datafilename) && file.ToLower().EndsWith(".zip"));
                    //wcpdatafile not found
                    if (datafilePath == null || datafilePath == "")
                    {
                        MessageBox.Show("No " + mdbName + " found!!");
                        return false;
                    }
                    IO.File.Copy(datafilePath, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                                "\\ZALVALOR\\GALDAVO_SUITE\\usr" + userID + "\\" + IO.Path.GetFileName(datafilePath));
                }
                //unzip all files found 
                Helper.Helper.unzipAll(datafilePath, unpackDirectory);

                Helper.Helper.unpackDirectory = unpackDirectory + "\\";
                launcherdataMDB.Filepath = unpackDirectory + mdbName;
                return true;
            }
            else
            {
                if (IO.File.Exists(unpackDirectory + "\\" + mdbName))
                {
                    unpackDirectory = unpackDirectory + "\\";
                    Helper.Helper.unpackDirectory = unpackDirectory;
                    launcherdataMDB.Filepath = unpackDirectory + mdbName;
                }
                else
                {
                    //search wcpdatafile in Local AppData
                    string[] filePaths = IO.Directory.GetFiles(IO.Directory.GetParent(unpackDirectory).ToString());
                    unpackDirectory = unpackDirectory + "\\";
                    datafilePath = Array.Find(filePaths, file => IO.Path.GetFileName(file).ToLower().StartsWith(datafilename) && file.ToLower().EndsWith(".zip"));
                    //if not found search in launcher directory
                    if (datafilePath == null || datafilePath == "")
                    {
                        filePaths = IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory);
                        datafilePath = Array.Find(filePaths, file => IO.Path.GetFileName(file).ToLower().StartsWith(datafilename) && file.ToLower().EndsWith(".zip"));
                        //wcpdatafile not found
                        if (datafilePath == null || datafilePath == "")
                        {
                            MessageBox.Show("No " + mdbName + " found!!");
                            return false;
                        }
                        IO.File.Copy(datafilePath, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                                    "\\ZALVALOR\\GALDAVO_SUITE\\usr" + userID + "\\" + IO.Path.GetFileName(datafilePath));
                    }
                    //unzip all files found 
                    Helper.Helper.unzipAll(datafilePath, unpackDirectory);

                    Helper.Helper.unpackDirectory = unpackDirectory + "\\";
                    launcherdataMDB.Filepath = unpackDirectory + mdbName;
                }
                return true;
            }
        }
        #endregion

        #region UI_interaction

        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnScrews_Click(object sender, RoutedEventArgs e)
        {
            new DllSpawner(new SCREWS.MainWindow(userID, Helper.Helper.unpackDirectory, automaticStart));
        }

        private void btnNailingPlates_Click(object sender, RoutedEventArgs e)
        {
            new DllSpawner(new GARVEDOR.MainWindow(userID, Helper.Helper.unpackDirectory));
        }

        private void btnMRC_Click(object sender, RoutedEventArgs e)
        {
            new DllSpawner(new DORVADEX.MainWindow(userID, Helper.Helper.unpackDirectory, "MRC"));
        }

        private void btnRES_Click(object sender, RoutedEventArgs e)
        {
            new DllSpawner(new DORVADEX.MainWindow(userID, Helper.Helper.unpackDirectory, "RES"));
        }

        private void btnSLS_Click(object sender, RoutedEventArgs e)
        {
            new DllSpawner(new DORVADEX.MainWindow(userID, Helper.Helper.unpackDirectory, "SLS"));
        }

        /// <summary>
        /// Wired to both MouseEnter and MouseLeave. IsMouseOver tells the two apart: entering draws
        /// a black 2-wide border and sets the hand cursor, and leaving clears both. Names
        /// containing "btnClose" also get a red background. Names containing "btnMinimize" keep the
        /// normal cursor.
        /// </summary>
        private void btn_MouseEnter(object sender, MouseEventArgs e)
        {
            Button _sender = (Button)sender;
            if (_sender.IsMouseOver)
            {
                if (_sender.Name.Contains("btnClose"))
                {
                    _sender.BorderThickness = new Thickness(2);
                    _sender.BorderBrush = Brushes.Black;
                    _sender.Background = Brushes.OrangeRed;
                }
                else
                {
                    _sender.BorderThickness = new Thickness(2);
                    _sender.BorderBrush = Brushes.Black;
                    if (!_sender.Name.Contains("btnMinimize"))
                        Mouse.OverrideCursor = Cursors.Hand;
                }
            }
            else
            {
                if (_sender.Name.Contains("btnClose"))
                {
                    _sender.BorderThickness = new Thickness(0);
                    _sender.BorderBrush = Brushes.Transparent;
                    _sender.Background = Brushes.Transparent;
                }
                else
                {
                    _sender.BorderThickness = new Thickness(0);
                    _sender.BorderBrush = Brushes.Transparent;
                    if (!_sender.Name.Contains("btnMinimize"))
                        Mouse.OverrideCursor = Cursors.Arrow;
                }
            }
        }

        private void btnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            Button _sender = (Button)sender;
            if (_sender.IsMouseOver)
            {
                _sender.BorderThickness = new Thickness(2);
                _sender.BorderBrush = Brushes.Black;
                _sender.Background = Brushes.OrangeRed;
            }
            else
            {
                _sender.BorderThickness = new Thickness(0);
                _sender.BorderBrush = Brushes.Transparent;
                _sender.Background = Brushes.Transparent;
            }
        }

        private void mnuVersion_Click(object sender, RoutedEventArgs e)
        {
            string wcpversion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            MessageBox.Show(wcpversion);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Shared by MouseEnter and MouseLeave, like the button handler. The label looks like a
        /// link while the mouse is over it.
        /// </summary>
        private void lbl_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBlock _sender = (TextBlock)sender;
            if (_sender.IsMouseOver)
            {
                Mouse.OverrideCursor = Cursors.Hand;
                _sender.TextDecorations = TextDecorations.Underline;
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                _sender.TextDecorations = null;
            }
        }

        /// <summary>
        /// A label click starts the same module as its button. The label names must match these
        /// cases, or the click does nothing.
        /// </summary>
        private void lbl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string _sender = ((TextBlock)sender).Name;
            switch (_sender)
            {
                case "lblScrew":
                    btnScrews_Click(btnScrews, new RoutedEventArgs());
                    break;

                case "lblNP":
                    btnNailingPlates_Click(btnNailingPlates, new RoutedEventArgs());
                    break;

                case "lblMRC":
                    btnMRC_Click(btnMRC, new RoutedEventArgs());
                    break;

                case "lblRES":
                    btnRES_Click(btnRES, new RoutedEventArgs());
                    break;

                case "lblSLS":
                    btnSLS_Click(btnSLS, new RoutedEventArgs());
                    break;
            }
        }

        /// <summary>
        /// After an automatic single-module start, closing exits at once. Otherwise the user must
        /// confirm; answering No cancels the close. Confirming ends the whole process, including
        /// any module windows.
        /// </summary>
        private void WinLauncher_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (automaticStart)
                Environment.Exit(0);

            if (MessageBox.Show(Helper.Helper.getWords("0262"), Helper.Helper.getWords("1007"),
                MessageBoxButton.YesNo, MessageBoxImage.Warning)
                == MessageBoxResult.Yes)
            {
                Environment.Exit(0);
            }
            else
                e.Cancel = true;
        }
        #endregion UI_interaction

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        #region UPDATE
        /// <summary>
        /// Runs on a worker thread. The update menu item is disabled until the updater raises
        /// EndUpdating. A bad or incomplete updaterConfig.ini ends the program with code 1. The
        /// check runs only when NP or Screws is licensed.
        /// </summary>
        private void Update(bool needResponse = false)
        {
            Application.Current.Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Normal,
                new Action(
                    () =>
                    {
                        ((MenuItem)mnuFile.Items[mnuFile.Items.Count - 2]).IsEnabled = false;
                    }
                            )
                                );
            logger.Debug("Reading config...");
            string error = readConfig("updaterConfig.ini");

            if (!error.Equals(""))
            {
                MessageBox.Show(Helper.Helper.getWords("1152") + ":\n" + Helper.Helper.getWords("1153") + " " + error, Helper.Helper.getWords("1150"));
                Environment.Exit(1);
            }

            if (launcherdataSQLite.abilitationNP || launcherdataSQLite.abilitationScrews)
            {
                //take IoT id and credential for user if NP is enable
                int IoTId = launcherdataSQLite.ID;
                string IoTName = launcherdataSQLite.Name;
                string IoTPassword = launcherdataSQLite.Password;

                //update datafile version based by server
                string[] splitted = baseDatafileVersion.Split('-');
                baseDatafileVersion = splitted[0] + "-" + IoTId + "-" + splitted[2];

                // One slot is added beyond the configured DLLs. The last slot carries the
                // launcher's own version, so the launcher can update itself.
                FileVersion[] versions_dll = new FileVersion[dlls.Length + 1];
                for (int i = 0; i < dlls.Length; i++)
                {
                    versions_dll[i] = GetVersion(dlls[i], baseProgramVersion);
                }
                versions_dll[versions_dll.Length - 1] = new FileVersion("Launcher", Assembly.GetExecutingAssembly().GetName().Version.ToString()); //add this version (self update)

                //LOAD LOCAL DATAFILE VERSION
                string[] datafileVersions = new string[datafiles.Length];

                // For each configured datafile, the local version is the name of the zip whose
                // name starts with the datafile name plus "-", without the extension. If no such
                // zip exists, or the folder is missing on first install, the name is built from
                // the datafile name and the base version.
                for (int i = 0; i < datafiles.Length; i++)
                {
                    try
                    {
                        // The search folder is built from the IoT id, while WCPdatafileLoad uses
                        // the user id. They point to the same place only when the two ids are
                        // equal.
                        var dataFilePath = System.IO.Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                        + "\\ZALVALOR\\GALDAVO_SUITE\\usr" + IoTId).ToList().
                        FirstOrDefault(f =>
                                    System.IO.Path.GetFileName(f).ToLower().StartsWith(datafiles[i] + "-")
                                        &&
                                    f.ToLower().EndsWith(".zip")
                                        );

                        if (dataFilePath != null)
                            datafileVersions[i] = System.IO.Path.GetFileNameWithoutExtension(dataFilePath);
                        else
                            datafileVersions[i] = datafiles[i] + "-" + baseDatafileVersion;
                    }
                    catch (DirectoryNotFoundException dirEx)
                    {
                        //first installing, Need showing the old datafile
                        datafileVersions[i] = datafiles[i] + "-" + baseDatafileVersion;
                    }
                }

                //LOAD SERVER INFORMATIONS
                ServerInfo server = new ServerInfo(
                    serverUrl,
                    requireUpdate,
                    requireInstaller,
                    deleteInstaller,
                    requireMD5
                );

                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string lastDownloadInnerFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ZALVALOR";
                UpdateManager updateManager = new UpdateManager(server, IoTId, IoTName, IoTPassword, versions_dll, datafileVersions, baseDir, lastDownloadInnerFolder, retryMax);
                updateManager.EndUpdating += Updater_EndUpdating;
                updateManager.Update(needResponse);
            }
        }

        /// <summary>
        /// Raised by the updater, possibly off the UI thread, so the update item is re-enabled
        /// through the dispatcher.
        /// </summary>
        private void Updater_EndUpdating(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Normal,
                new Action(
                    () =>
                    {
                        ((MenuItem)mnuFile.Items[mnuFile.Items.Count - 2]).IsEnabled = true;
                    }
                            )
                                );
        }

        /// <summary>
        /// Loads the DLL to read its assembly version, which keeps it loaded in this process. If
        /// the file is absent, the base program version is reported instead.
        /// </summary>
        private FileVersion GetVersion(string dll, string baseProgramVersion)
        {
            string name = IO.Path.GetFileNameWithoutExtension(dll);
            string dllPath = AppDomain.CurrentDomain.BaseDirectory + dll;
            if (IO.File.Exists(dllPath))
            {
                var assembly = Assembly.LoadFrom(dllPath);
                string version = assembly.GetName().Version.ToString();
                return new FileVersion(name, version);
            }

            return new FileVersion(name, baseProgramVersion);
        }

        /// <summary>
        /// Returns "" when every key is present. Otherwise it returns the name of the first missing
        /// or invalid key, or "file not found". The caller shows that text to the user. retryMax
        /// must be an integer of 0 or more.
        /// </summary>
        private string readConfig(string configFile)
        {
            var updaterConfigFilePath = AppDomain.CurrentDomain.BaseDirectory + configFile;
            if (System.IO.File.Exists(updaterConfigFilePath))
            {
                var parser = new IniParser.FileIniDataParser();
                IniData data = parser.ReadFile(updaterConfigFilePath);

                if ((this.baseProgramVersion = data["programs"]["baseProgramVersion"]) == null)
                    return "baseProgramVersion";

                // Lists are separated by ';', and empty entries are dropped. For example,
                // "a.dll;;b.dll;" gives two entries.
                if ((this.dlls = data["programs"]["dlls"]?.Split(new char[] { ';' },
                    StringSplitOptions.RemoveEmptyEntries)) == null)
                    return "dlls";

                if ((this.baseDatafileVersion = data["datafiles"]["baseDatafileVersion"]) == null)
                    return "baseDatafileVersion";

                if ((this.datafiles = data["datafiles"]["datafiles"]?.Split(new char[] { ';' },
                    StringSplitOptions.RemoveEmptyEntries)) == null)
                    return "datafiles";

                if ((this.serverUrl = data["serverInfo"]["serverUrl"]) == null)
                    return "serverUrl";

                if ((this.requireUpdate = data["serverInfo"]["requireUpdate"]) == null)
                    return "requireUpdate";

                if ((this.requireInstaller = data["serverInfo"]["requireInstaller"]) == null)
                    return "requireInstaller";

                if ((this.deleteInstaller = data["serverInfo"]["deleteInstaller"]) == null)
                    return "deleteInstaller";

                if ((this.requireMD5 = data["serverInfo"]["requireMD5"]) == null)
                    return "requireMD5";

                retryMax = 0;
                if (!int.TryParse(data["general"]["retryMax"], out retryMax) || retryMax < 0)
                    return "retryMax";

                return "";
            }

            return "file not found";
        }
        #endregion UPDATE
    }
}
