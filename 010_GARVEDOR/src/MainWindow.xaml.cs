/*
 * Drives the main window: it loads settings, branding, the datafile and the texts for the chosen
 * language, keeps one project model (projectData) in step with the input controls, draws that
 * model in an OpenGL control hosted inside WPF, and runs the check and the file commands. Data
 * moves through explicit calls: edits go from the boxes into the model through UpdateProjectData
 * and its helpers, and UpdateGuiInputs writes the model back into the boxes and invalidates the GL
 * control, whose Paint handler rebuilds the scene from projectData. The loading flag, set while a
 * project file is applied, stops the selection handlers from replacing loaded values with
 * defaults. isAlreadySaved is cleared on every model update and set only after a completed save,
 * and the Closing handler relies on it to decide whether to ask before exit. Captions come from
 * Helper.Helper.getWords, so TranslateForm runs again on every language change.
 */
using CommonData;
using CommonGraphics;
using Helper;
using Microsoft.Win32;
using GARVEDOR.Graphics3D;
using GARVEDOR.Project;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GALDAVO.Data;
using Material = GARVEDOR.Project.Material;
using GALDAVO.Splashscreen;
using System.Windows.Input;
using Settings;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GARVEDOR
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The one project model every handler reads and writes; InitialState and mnuNew replace it
        /// with a fresh Base, and the paint handler draws whatever it holds, so it has to exist
        /// before any control event or repaint touches it.
        /// </summary>
        private GARVEDOR.Project.Base projectData;

        /// <summary>
        /// User settings (window layout, language, save folder); replaced by LoadSettings in
        /// InitForm and written back on language change, save and close.
        /// </summary>
        public Settings.Settings userSettings = new Settings.Settings();

        /// <summary>
        /// Source of the program name, logos, splash image and the modCont value read on close;
        /// filled by LoadData before anything else uses it.
        /// </summary>
        public SQLiteData NPSQLiteData = new SQLiteData();
        /// <summary>
        /// Datafile holding plates, material libraries and help items; LoadData replaces it and
        /// ends the process when its file is missing.
        /// </summary>
        public GALDAVO.Data.Datafile NPMDBData = new GALDAVO.Data.Datafile();
        /// <summary>
        /// Set by buildInfoMenu to the path of the first matching datafile zip, or null when none
        /// is found in the first folder searched.
        /// </summary>
        public string datafilename = "";
        private string datafileversion = "";

        /// <summary>
        /// Handed to LoadSettings and SaveSettings together with userID; the private SaveSettings
        /// joins it directly onto settingsPath, so that path has to end with a separator.
        /// </summary>
        public string settingsFileName = "NPuserSettings.json";
        public string settingsPath;
        /// <summary>
        /// Path of the current project file; empty until a file is opened or saved, and whether it
        /// is empty decides how the save dialog is prefilled.
        /// </summary>
        public string ProjectFilePath = "";

        /// <summary>
        /// Language used for all captions; chosen in GetLanguages and changed from the Languages
        /// menu, whose item borders are matched against its Name.
        /// </summary>
        public Language selectedLanguage = new Language();
        public List<Language> languages = new List<Language>();
        public List<LanguageText> languageText = new List<LanguageText>();

        /// <summary>
        /// Passed through to Helper.Helper.UpdateLangSetting each time a language is applied.
        /// </summary>
        public bool isDebug;
        /// <summary>
        /// Languages offered in the Languages menu, one entry per menu item in the same order;
        /// mnuLanguages_Click searches it by name to find the clicked language.
        /// </summary>
        private List<LanguageView> availableLanguages = new List<LanguageView>();

        /// <summary>
        /// True only after a save dialog ended with OK; UpdateProjectData sets it back to false, so
        /// any later edit counts as unsaved when the window closes.
        /// </summary>
        public bool isAlreadySaved;
        private Splash winSplash;
        private ProjectNote winProjectNote;
        private PartialSafetyFactors winPartialSafetyFactors;
        private GammaFactors winGammaFactors;
        private OutputGrid winOutputGrid;

        /// <summary>
        /// OpenGL surface placed in winFormHost; it has to exist before UpdateGuiInputs runs, since
        /// that method invalidates it.
        /// </summary>
        public CustomGLControl glControl;
        /// <summary>
        /// Lists bound as ItemsSource of the two material combos; MaterialsListUpdate clears and
        /// refills these same instances, which is why it refreshes the combos' items after each
        /// refill.
        /// </summary>
        private List<Material> materials1 = new List<Material>();
        private List<Material> materials2 = new List<Material>();
        /// <summary>
        /// Translated connection-type lists per plates type, rebuilt by SetConnectionTypeList; the
        /// post-base list holds only two entries and is mapped to connection types by hand in the
        /// selection handler and in SetInputElements.
        /// </summary>
        private string[] connectionTypeListJH;
        private string[] connectionTypeListAB;
        private string[] connectionTypeListPB;

        /// <summary>
        /// Holds the camera, scene, projection and the drag state (start position and mouseup flag)
        /// shared by all GL event handlers.
        /// </summary>
        private BaseGraphics graphics = new BaseGraphics();

        private int userID;
        /// <summary>
        /// Label under the pointer as found by the scene's hit test, and the popup used to edit its
        /// value; both are overwritten on every pick.
        /// </summary>
        private WinLabel pickingPopup;
        private CommonGraphics.Label pickingLabel;
        /// <summary>
        /// True while mnuOpen_Click applies a loaded project; the selection handlers then keep the
        /// loaded connection type, dimensions, gamma factors and materials instead of resetting
        /// them.
        /// </summary>
        public bool loading;

        public MainWindow(int userID, string unpackDir)
        {
            // Stored before InitForm, which needs them to load this user's settings and the data files.
            this.userID = userID;
            Helper.Helper.unpackDirectory = unpackDir;
            InitializeComponent();
            InitForm();
        }

        /// <summary>
        /// Startup sequence whose order matters: settings first because WindowLayout reads them;
        /// LoadData before SetLanguagesMenu because it fills languages (through GetLanguages) and
        /// the datafile that TranslateForm's help menu reads; Graphics3DInit before InitialState
        /// because UpdateGuiInputs invalidates glControl; InitialState before LoadsVisibility
        /// because that switch reads projectData.
        /// </summary>
        private void InitForm()
        {
            userSettings = userSettings.LoadSettings(userID, settingsFileName);

            WindowLayout();
            LoadData();
            SetLanguagesMenu();
            Graphics3DInit();
            InitializeLogos();

            InitialState();
            buildInfoMenu();
            LoadsVisibility();
            SetElementsOpacity(grdInput);
            SetTabIndex();
            // LoadData opened the splash window; it is closed only here, after all loading, so it
            // stays up for the whole startup, and the wait cursor set there is then put back to
            // the arrow.
            while (winSplash.IsActive)
            {
                winSplash.Close();
            }
            if (winSplash.IsActive)
            {
                winSplash.Close();
            }
            Mouse.OverrideCursor = Cursors.Arrow;
            // grdGraphics starts hidden in the markup and is shown only now, when the intro image,
            // logos and GL host are all in place.
            grdGraphics.Visibility = Visibility.Visible;
            glControl.Invalidate();
        }
        /// <summary>
        /// Gives the controls one keyboard order across both tabs: general choices, main member,
        /// second member, service class and duration, then the load boxes of all three plate types,
        /// and Calculate last.
        /// </summary>
        private void SetTabIndex()
        {
            cmbPlatesType.TabIndex = 0;
            cmbConnectionType.TabIndex = 1;
            chkSplitCheck.TabIndex = 2;
            chkCircular.TabIndex = 3;

            txtMMwidth.TabIndex = 4;
            txtMMheight.TabIndex = 5;
            cmbMMmaterial.TabIndex = 6;

            txtSMwidth.TabIndex = 7;
            txtSMheight.TabIndex = 8;
            cmbSMmaterial.TabIndex = 9;

            cmbServiceClass.TabIndex = 10;
            cmbLoadDuration.TabIndex = 11;

            txtVupPerm.TabIndex = 12;
            txtVupVar.TabIndex = 13;
            txtVdownPerm.TabIndex = 14;
            txtVdownVar.TabIndex = 15;

            txtF1Perm.TabIndex = 16;
            txtF1Var.TabIndex = 17;
            txtF2Perm.TabIndex = 18;
            txtF2Var.TabIndex = 19;
            txtF3Perm.TabIndex = 20;
            txtF3Var.TabIndex = 21;
            txtF4Perm.TabIndex = 22;
            txtF4Var.TabIndex = 23;
            txtF5Perm.TabIndex = 24;
            txtF5Var.TabIndex = 25;

            txtF1PBPerm.TabIndex = 26;
            txtF1PBVar.TabIndex = 27;
            txtF2PBPerm.TabIndex = 28;
            txtF2PBVar.TabIndex = 29;
            txtH1Perm.TabIndex = 30;
            txtH1Var.TabIndex = 31;
            txtH2Perm.TabIndex = 32;
            txtH2Var.TabIndex = 33;
            btnCalculate.TabIndex = 34;

        }
        /// <summary>
        /// The title is the program name alone when projectName is empty, otherwise the name, a
        /// dash and the project file name; mnuOpen_Click passes the opened file's name.
        /// </summary>
        private void SetProgramTitle(string projectName = "")
        {
            if (projectName.Length==0)
            {
                this.Title = NPSQLiteData.NP_name;
            }
            else
            {
                this.Title = NPSQLiteData.NP_name + " - " + projectName;
            }
        }
        /// <summary>
        /// Sets every image of the window: camera button, company logo, intro image, menu icons and
        /// window icon, together with the backgrounds behind the logo and the intro.
        /// </summary>
        private void InitializeLogos()
        {
            btnTakeScreen.Background = new ImageBrush(Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(GARVEDOR.Properties.Resources.camera1)));

            // The logo bytes give both the picture and, through GetLogoColor, the background color
            // of the strip behind it; the intro background is derived the same way from the intro
            // bytes.
            imgCompanyLogo.Source = Helper.Helper.byteToBitmapImage(NPSQLiteData.NPlogo);
            var color = Helper.Helper.GetLogoColor(NPSQLiteData.NPlogo);
            grdCompanyLogo.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));

            var color2 = Helper.Helper.GetIntroColor(NPSQLiteData.NPintroLogo);
            grdIntroImage.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color2.A, color2.R, color2.G, color2.B));

            // Menu icons are written once as PNG files into the user's temp folder and loaded from
            // there by URI; a file that already exists under that name is reused without being
            // written again.
            string tempPath_new = Path.GetTempPath() + @"mnuNew.png";
            string tempPath_save = Path.GetTempPath() + @"mnuSave.png";
            string tempPath_open = Path.GetTempPath() + @"mnuOpen.png";
            string tempPath_exit = Path.GetTempPath() + @"mnuExit.png";

            if (!System.IO.File.Exists(tempPath_new))
            {
                GARVEDOR.Properties.Resources.erase.Save(tempPath_new);
            }
            if (!System.IO.File.Exists(tempPath_save))
            {
                GARVEDOR.Properties.Resources.disk.Save(tempPath_save);
            }
            if (!System.IO.File.Exists(tempPath_open))
            {
                GARVEDOR.Properties.Resources.open_file.Save(tempPath_open);
            }
            if (!System.IO.File.Exists(tempPath_exit))
            {
                GARVEDOR.Properties.Resources.Exit.Save(tempPath_exit);
            }

            mnuNew.Icon = new System.Windows.Controls.Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(tempPath_new, UriKind.Absolute)), Height = 16, Width = 16 };
            mnuOpen.Icon = new System.Windows.Controls.Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(tempPath_open, UriKind.Absolute)), Height = 16, Width = 16 };
            mnuSave.Icon = new System.Windows.Controls.Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(tempPath_save, UriKind.Absolute)), Height = 16, Width = 16 };
            mnuExit.Icon = new System.Windows.Controls.Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(tempPath_exit, UriKind.Absolute)), Height = 16, Width = 16 };

            // The window icon is extracted into the unpack directory only when it is not already
            // there.
            if (!File.Exists(Helper.Helper.unpackDirectory + "NPicon.ico"))
            {
                Helper.Helper.ExtractIcon("NP");
            }
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "NPicon.ico", UriKind.Absolute));

            imgIntro.Visibility = Visibility.Visible;
            // An empty intro logo leaves imgIntro without a source, although it is still made
            // visible above.
            if (NPSQLiteData.NPintroLogo.Length > 0)
            {
                imgIntro.Source = Helper.Helper.byteToBitmapImage(NPSQLiteData.NPintroLogo);
            }

            // The GL host stays hidden behind the intro image until DisableIntroImage swaps them.
            winFormHost.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// Leaves the start state: swaps the intro image for the GL host the first time it runs,
        /// enables the screenshot and Calculate buttons, and picks the first plates type if none is
        /// selected. Setting SelectedIndex raises cmbPlatesType_SelectionChanged, which calls this
        /// method again; by then the index is already 0, so the nested call stops after enabling
        /// the buttons.
        /// </summary>
        private void DisableIntroImage()
        {
            if (imgIntro.Visibility == Visibility.Visible)
            {
                imgIntro.Visibility = Visibility.Hidden;
                grdIntroImage.Visibility = Visibility.Hidden;
                winFormHost.Visibility = Visibility.Visible;
            }
            btnTakeScreen.IsEnabled = true;
            btnCalculate.IsEnabled = true;
            if (cmbPlatesType.SelectedIndex < 0)
            {
                cmbPlatesType.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// While the intro image is still shown nothing has been entered, and after a save nothing
        /// is pending, so the layout and settings are stored and the window closes without asking.
        /// Otherwise ConfirmExit decides: on true the settings are stored and either the whole
        /// application shuts down (modCont equal to 1) or the other windows of this module are
        /// closed; on false e.Cancel keeps the window open.
        /// </summary>
        private void NP_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (imgIntro.Visibility == Visibility.Visible || this.isAlreadySaved)
            {
                SaveWindowLayout();
                userSettings.SaveSettings(userID, settingsFileName);
            }
            else
            {
                if (ConfirmExit())
                {
                    SaveWindowLayout();
                    userSettings.SaveSettings(userID, settingsFileName);
                    if (NPSQLiteData.modCont == 1)
                    {
                        Application.Current.Shutdown();
                    }
                    else
                    {
                        CloseSuite();
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Closes every open window whose Name contains NP except NPHome, the window whose Closing
        /// handler calls this; windows with other names stay open.
        /// </summary>
        private void CloseSuite()
        {
            foreach (Window window in Application.Current.Windows)
            {
                if (window.Name.Contains("NP") && !window.Name.Equals("NPHome"))
                {
                    window.Close();
                }
            }
        }
        /// <summary>
        /// Three-way question before leaving with unsaved work: Yes opens the save dialog and
        /// allows the exit only when it ends with OK, No allows the exit without saving, and Cancel
        /// or closing the box (both reach the default branch) keeps the window.
        /// </summary>
        private bool ConfirmExit()
        {
            var result = MessageBox.Show(Helper.Helper.getWords("894"), Helper.Helper.getWords("0114"), MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    if (OpenSaveFileDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case MessageBoxResult.No:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// The SQLite data is loaded first because the splash window needs its splash image; the
        /// splash then stays up with a wait cursor while the datafile is read. The datafile has to
        /// be in the unpack directory; without it the splash is closed, a message shown and the
        /// process ends with exit code -1. Title and languages come last because they read the data
        /// loaded above.
        /// </summary>
        private void LoadData()
        {
            NPSQLiteData.LoadData(Helper.Helper.unpackDirectory);
            winSplash = new Splash(this.NPSQLiteData.SplashImage);
            Mouse.OverrideCursor = Cursors.Wait;
            winSplash.Show();

            if (System.IO.File.Exists(Helper.Helper.unpackDirectory + "wcpdatafile.mdb"))
            {
                this.NPMDBData = new Datafile();
                this.NPMDBData.LoadData(Helper.Helper.unpackDirectory + "wcpdatafile.mdb");
                // The plate list is fetched once here and kept on the datafile object, which the
                // calculation and output windows receive.
                this.NPMDBData.plates = this.NPMDBData.GetAllPlates();
            }
            else
            {
                winSplash.Close();
                MessageBox.Show("Datafile not found");
                System.Environment.Exit(-1);
            }

            SetProgramTitle("");
            GetLanguages();
        }

        /// <summary>
        /// Restores the state, and the position and size when a size above 0 was saved (the manual
        /// startup location makes WPF place the window at Left and Top); otherwise the window keeps
        /// its markup size, centred.
        /// </summary>
        private void WindowLayout()
        {
            this.WindowState = userSettings.FormState;
            if (userSettings.FormSize.Width > 0 && userSettings.FormSize.Height > 0)
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = userSettings.FormLocation.X;
                this.Top = userSettings.FormLocation.Y;
                this.Width = userSettings.FormSize.Width;
                this.Height = userSettings.FormSize.Height;
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        /// <summary>
        /// Copies the current size, position and state into the settings, truncating WPF's double
        /// values to whole numbers; callers write the settings to disk afterwards.
        /// </summary>
        private void SaveWindowLayout()
        {
            this.userSettings.FormSize = new System.Drawing.Size((int)this.Width, (int)this.Height);
            this.userSettings.FormLocation = new System.Drawing.Point((int)this.Left, (int)this.Top);
            this.userSettings.FormState = this.WindowState;
        }
        /// <summary>
        /// Picks the saved language when the list still contains its ID, otherwise the default
        /// language, then loads the module's texts for it and translates the form. SingleOrDefault
        /// throws when two languages share the ID being looked up.
        /// </summary>
        private void GetLanguages()
        {
            languages = CommonData.Language.GetAll(Helper.Helper.unpackDirectory);
            if (languages.Exists(x => x.ID == userSettings.savedLanguage))
            {
                selectedLanguage = languages.SingleOrDefault(x => x.ID == userSettings.savedLanguage);
            }
            else
            {
                selectedLanguage = languages.SingleOrDefault(x => x.ID == userSettings.defaultLanguage);
            }
            Helper.Helper.UpdateLangSetting(selectedLanguage, CommonData.LanguageText.GetAll(Helper.Helper.unpackDirectory + "\\galdavo_language.mdb", "np"), isDebug);
            TranslateForm();
        }

        /// <summary>
        /// Rebuilds the Languages menu from the languages enabled for this module
        /// (NailingPlates_abilitation equal to 1). Each item is named mnu plus the language name
        /// without spaces, and mnuLanguages_Click and UpdateMnuLanguageBorder find the language
        /// again through that name. availableLanguages gets one entry per item, in menu order.
        /// </summary>
        private void SetLanguagesMenu()
        {
            availableLanguages.Clear();
            mnuLanguages.Items.Clear();
            for (int i = 0; i < languages.Count; i++)
            {
                if (languages[i].NailingPlates_abilitation == 1)
                {
                    int id = languages[i].ID;
                    string name = languages[i].Name;
                    MenuItem mnuItem = new MenuItem();
                    mnuItem.Name = "mnu" + name.Replace(" ", "");
                    mnuItem.Header = name;
                    mnuItem.Foreground = System.Windows.Media.Brushes.Black;
                    mnuItem.Click += new RoutedEventHandler(mnuLanguages_Click);
                    mnuItem.Icon = new System.Windows.Controls.Image { Source = Helper.Helper.byteToBitmapImage(languages[i].Flag) };
                    mnuLanguages.Items.Add(mnuItem);
                    availableLanguages.Add(new LanguageView(id, name));
                }
            }
            UpdateMnuLanguageBorder();
        }

        /// <summary>
        /// Writes the settings as one JSON line to settingsPath plus settingsFileName, creating the
        /// folder first when needed. Any exception from the folder, the writer or the serializer
        /// makes it return false; otherwise it returns true.
        /// </summary>
        private bool SaveSettings()
        {
            try
            {
                if (!Directory.Exists(settingsPath))
                {
                    Directory.CreateDirectory(settingsPath);
                }
                StreamWriter file = new StreamWriter(settingsPath + settingsFileName);
                file.WriteLine(JsonConvert.SerializeObject(this.userSettings));
                file.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Fills the combos with translated texts. Plates and connection type start with no
        /// selection, so the intro state remains until the user or DisableIntroImage picks one;
        /// service class and load duration start at their first entry. Setting those indexes raises
        /// their handlers, which already write into projectData because InitialState creates it
        /// first.
        /// </summary>
        private void InitializeCombos()
        {
            // cmbPlatesType_SelectionChanged casts the selected index straight to PlatesType, so
            // this order has to follow that enum.
            string[] platesTypeList = { Helper.Helper.getWords("0019"), Helper.Helper.getWords("0020"), Helper.Helper.getWords("0021") };
            cmbPlatesType.ItemsSource = platesTypeList;
            cmbPlatesType.SelectedIndex = -1;

            SetConnectionTypeList();
            cmbConnectionType.ItemsSource = connectionTypeListJH;
            cmbConnectionType.SelectedIndex = -1;

            int[] serclassList = { 1, 2, 3 };
            cmbServiceClass.ItemsSource = serclassList;
            cmbServiceClass.SelectedIndex = 0;

            // The load duration handler casts the index to LoadDuration, so this list follows that
            // enum's order: 0074 (permanent) first, 0070 (instantaneous) last.
            string[] loaddurationList = { Helper.Helper.getWords("0074"), Helper.Helper.getWords("0073"), Helper.Helper.getWords("0072"), Helper.Helper.getWords("0071"), Helper.Helper.getWords("0070") };
            cmbLoadDuration.ItemsSource = loaddurationList;
            cmbLoadDuration.SelectedIndex = 0;
        }
        /// <summary>
        /// The joist-hanger and angle-bracket lists share their first three texts in the same
        /// order, and the angle-bracket list adds a fourth; the post-base list holds only the
        /// second and fourth of those texts.
        /// </summary>
        private void SetConnectionTypeList()
        {
            connectionTypeListJH = new string[] { Helper.Helper.getWords("0022"), Helper.Helper.getWords("0023"), Helper.Helper.getWords("0025") };
            connectionTypeListAB = new string[] { Helper.Helper.getWords("0022"), Helper.Helper.getWords("0023"), Helper.Helper.getWords("0025"), Helper.Helper.getWords("0024") };
            connectionTypeListPB = new string[] { Helper.Helper.getWords("0023"), Helper.Helper.getWords("0024") };
        }
        /// <summary>
        /// Shows the one load grid for the current plates type; all three grids sit in row 1 of
        /// grdLoads, so exactly one of them may be visible. A plates type with no case leaves
        /// visibility unchanged.
        /// </summary>
        private void LoadsVisibility()
        {
            switch (projectData.platesType)
            {
                case PlatesType.JOIST_HANGER:
                    grdJoistHangerLoads.Visibility = Visibility.Visible;
                    grdAngleBrackets.Visibility = Visibility.Hidden;
                    grdPostBase.Visibility = Visibility.Hidden;
                    break;
                case PlatesType.ANGLE_BRACKETS:
                    grdJoistHangerLoads.Visibility = Visibility.Hidden;
                    grdAngleBrackets.Visibility = Visibility.Visible;
                    grdPostBase.Visibility = Visibility.Hidden;
                    break;
                case PlatesType.POST_BASE:
                    grdJoistHangerLoads.Visibility = Visibility.Hidden;
                    grdAngleBrackets.Visibility = Visibility.Hidden;
                    grdPostBase.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Sets every translated caption. Each space in the permanent and variable headers becomes
        /// a line break, so every word of those headers gets its own line in their narrow columns.
        /// The help menu is rebuilt at the end because its headers are translated too.
        /// </summary>
        private void TranslateForm()
        {
            mnuFile.Header = Helper.Helper.getWords("0003");
            mnuNew.Header = Helper.Helper.getWords("1037");
            mnuSave.Header = Helper.Helper.getWords("0067");
            mnuOpen.Header = Helper.Helper.getWords("0066");
            mnuExit.Header = Helper.Helper.getWords("0114");
            mnuLanguages.Header = Helper.Helper.getWords("0004");
            mnuHelp.Header = Helper.Helper.getWords("0005");
            mnuProjectData.Header = Helper.Helper.getWords("0006");
            mnuSafetyFactors.Header = Helper.Helper.getWords("0068");
            mnuGammaMc.Header = Helper.Helper.getWords("0075");
            mnuInfo.Header = Helper.Helper.getWords("0069");

            btnCalculate.Content = Helper.Helper.getWords("0008");
            tabMembers.Header = Helper.Helper.getWords("0009");
            tabLoads.Header = Helper.Helper.getWords("0169");
            lblPermanent.Content = Helper.Helper.getWords("0063").Replace(" ", "\r\n");
            lblVariable.Content = Helper.Helper.getWords("0064").Replace(" ", "\r\n");
            lblServiceClass.Content = Helper.Helper.getWords("0042");
            lblLoadDuration.Content = Helper.Helper.getWords("0026");
            lblGeneral.Content = Helper.Helper.getWords("0036");
            lblPlatesType.Content = Helper.Helper.getWords("0012");
            lblConnectionType.Content = Helper.Helper.getWords("0013");
            chkSplitCheck.Content = Helper.Helper.getWords("0015");
            lblCalculationType.Content = Helper.Helper.getWords("0014");

            lblMainMember.Content = Helper.Helper.getWords("0016");
            lblMMwidth.Content = Helper.Helper.getWords("0060");
            lblMMheight.Content = Helper.Helper.getWords("0061");
            lblMMmaterial.Content = Helper.Helper.getWords("0062");
            lblSecondMember.Content = Helper.Helper.getWords("0018");
            lblSMwidth.Content = Helper.Helper.getWords("0060");
            lblSMheight.Content = Helper.Helper.getWords("0061");
            lblSMmaterial.Content = Helper.Helper.getWords("0062");
            chkCircular.Content = Helper.Helper.getWords("0126");

            buildHelpMenu();
        }
        /// <summary>
        /// Resets to a new project: a fresh model with a main member 120 wide and 500 high, enabled
        /// input grids, and the screenshot and Calculate buttons disabled until DisableIntroImage
        /// runs. The model has to exist before InitializeCombos, whose index changes raise handlers
        /// that write into it, and before UpdateGuiInputs, which copies it into the boxes.
        /// </summary>
        private void InitialState()
        {
            projectData = new Base();
            projectData.mainMember.height = 500;
            projectData.mainMember.width = 120;

            grdLoads.IsEnabled = true;
            grdMembers.IsEnabled = true;
            grdGeneral.IsEnabled = true;
            cmbConnectionType.IsEnabled = true;
            btnTakeScreen.IsEnabled = false;
            btnCalculate.IsEnabled = false;

            InitializeCombos();
            UpdateGuiInputs();
        }

        /// <summary>
        /// Colors a button's text white while the pointer is over it and black otherwise, leaving
        /// buttons labelled + or - alone. It reads IsMouseOver rather than the event kind, so the
        /// same handler serves entering and leaving.
        /// </summary>
        private void btn_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Button button = (Button)sender;
            if (!button.Content.Equals("+") && !button.Content.Equals("-"))
            {
                if (button.IsMouseOver)
                {
                    button.Foreground = System.Windows.Media.Brushes.White;
                }
                else
                {
                    button.Foreground = System.Windows.Media.Brushes.Black;
                }
            }
        }
        /// <summary>
        /// Copies the text boxes into the model first, so the check runs on what is on screen.
        /// DoCalc.DoCalculation reports progress on progressBar and returns true on success; the
        /// results are then read from DoCalc.resDataView, the bar is reset to 0 and a new output
        /// window is shown without blocking this one. On false nothing else happens.
        /// </summary>
        private void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            UpdateProjectData();
            if (DoCalc.DoCalculation(projectData, progressBar, NPMDBData))
            {
                winOutputGrid = new OutputGrid(DoCalc.resDataView, projectData, NPMDBData, NPSQLiteData, this, selectedLanguage);
                progressBar.Value = 0;
                winOutputGrid.Show();
            }
        }
        /// <summary>
        /// Saves a picture of the GL view into the save folder from the settings, or, after a
        /// warning, into the user's Documents folder when that folder no longer exists. The file
        /// name is built from the current time down to the second. Any exception is shown in full
        /// in a message box instead of being raised.
        /// </summary>
        private void btnTakeScreen_Click(object sender, RoutedEventArgs e)
        {
            string screenPath = userSettings.savePath;
            if (!Directory.Exists(screenPath))
            {
                System.Windows.Forms.MessageBox.Show(Helper.Helper.getWords("0220") + " " + screenPath, Helper.Helper.getWords("0219"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                screenPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            try
            {
                Helper.HelperGL.TakeScreen(2200, 1800, glControl.Width, glControl.Height, true, screenPath, DateTime.Now.ToString("yyyyMMddHHmmss"));
                MessageBox.Show(Helper.Helper.getWords("0218") + " " + screenPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Serves both Checked and Unchecked and copies the box state into the model; the null
        /// check covers events raised before InitialState creates the model.
        /// </summary>
        private void chkSlipCheck_Checked(object sender, RoutedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.splittingCheck = chkSplitCheck.IsChecked.Value;
            }
        }
        /// <summary>
        /// Serves both Checked and Unchecked. A circular second member has a single dimension: the
        /// width label gets a different caption and the height row is hidden, while txtSMheight
        /// keeps its text, so UpdateMembersData still parses it. The GL control is invalidated so
        /// the member is redrawn in its new shape.
        /// </summary>
        private void chkCircular_Checked(object sender, RoutedEventArgs e)
        {
            if (chkCircular.IsChecked == true)
            {
                projectData.circular = true;
                lblSMwidth.Content = Helper.Helper.getWords("0206");
                lblSMheight.Visibility = Visibility.Hidden;
                txtSMheight.Visibility = Visibility.Hidden;
                lblSMHeghtmm.Visibility = Visibility.Hidden;
            }
            else
            {
                projectData.circular = false;
                lblSMwidth.Content = Helper.Helper.getWords("0060");
                lblSMheight.Visibility = Visibility.Visible;
                txtSMheight.Visibility = Visibility.Visible;
                lblSMHeghtmm.Visibility = Visibility.Visible;
            }
            glControl.Invalidate();
        }
        /// <summary>
        /// Switches the form to another plates type: each type gets its connection list, shows
        /// either the circular or the splitting check box, and gets a camera preset, with angle
        /// brackets using the post-base preset when the current connection type is PostBase.
        /// Outside loading the connection type goes back to the first entry and DefaultValues
        /// resets the dimensions; during loading both are kept so SetInputElements can apply the
        /// file's values.
        /// </summary>
        private void cmbPlatesType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DisableIntroImage();
            if (projectData != null)
            {
                projectData.platesType = (PlatesType)cmbPlatesType.SelectedIndex;
                switch (projectData.platesType)
                {
                    case PlatesType.JOIST_HANGER:
                        cmbConnectionType.ItemsSource = connectionTypeListJH;
                        chkCircular.Visibility = Visibility.Hidden;
                        chkSplitCheck.Visibility = Visibility.Visible;
                        graphics.camera.ResetCamera(0.75, -0.25, 20.0);
                        break;
                    case PlatesType.ANGLE_BRACKETS:
                        cmbConnectionType.ItemsSource = connectionTypeListAB;
                        chkCircular.Visibility = Visibility.Hidden;
                        chkSplitCheck.Visibility = Visibility.Visible;
                        if (projectData.connectionType != ConnectionType.WOOD_TO_GROUND)
                        {
                            graphics.camera.ResetCamera(0.75, -0.25, 20.0);
                        }
                        else
                        {
                            graphics.camera.ResetCamera(0.75, 0.9, 20.0);
                        }
                        break;
                    case PlatesType.POST_BASE:
                        cmbConnectionType.ItemsSource = connectionTypeListPB;
                        chkCircular.Visibility = Visibility.Visible;
                        chkSplitCheck.Visibility = Visibility.Hidden;
                        graphics.camera.ResetCamera(0.75, 0.9, 20.0);
                        break;
                }
                if (!loading)
                {
                    // Puts the connection combo on its first entry, so the connection type and the
                    // material lists follow the list just assigned above before DefaultValues runs
                    // below.
                    cmbConnectionType.SelectedIndex = 0;
                }
                LoadsVisibility();
                if (!loading)
                {
                    DefaultValues();
                }
                // Runs during loading too, so the boxes always match the model after a type
                // change.
                UpdateGuiInputs();
            }
        }
        /// <summary>
        /// Default dimensions per plates type: a main member 120 wide by 500 high with a 200 by 200
        /// second member, or, for post bases and for angle brackets on a post base, a main member
        /// 500 wide by 100 high under a second member 100 wide by 500 high. It only writes the
        /// model; both callers refresh the boxes afterwards.
        /// </summary>
        private void DefaultValues()
        {
            switch (projectData.platesType)
            {
                case PlatesType.JOIST_HANGER:
                    projectData.mainMember.height = 500;
                    projectData.mainMember.width = 120;
                    projectData.secondMember.height = 200;
                    projectData.secondMember.width = 200;
                    chkCircular.IsChecked = false;
                    break;
                case PlatesType.ANGLE_BRACKETS:
                    if (projectData.connectionType != ConnectionType.WOOD_TO_GROUND)
                    {
                        projectData.mainMember.height = 500;
                        projectData.mainMember.width = 120;
                        projectData.secondMember.height = 200;
                        projectData.secondMember.width = 200;
                    }
                    else
                    {
                        projectData.mainMember.height = 100;
                        projectData.mainMember.width = 500;
                        projectData.secondMember.height = 500;
                        projectData.secondMember.width = 100;
                    }
                    chkCircular.IsChecked = false;
                    break;
                case PlatesType.POST_BASE:
                    projectData.mainMember.height = 100;
                    projectData.mainMember.width = 500;
                    projectData.secondMember.height = 500;
                    projectData.secondMember.width = 100;
                    chkCircular.IsChecked = false;
                    chkSplitCheck.IsChecked = false;
                    break;
            }
            // Gamma factors follow the connection type unless the user has edited them: GammaMc1
            // becomes 1.3 for timber, 2.1 for beam and 2.5 for masonry and post base, and GammaMc2
            // becomes 1.3 in every case.
            if (!projectData.loads.gammaFactors.userChanged)
            {
                switch (projectData.connectionType)
                {
                    case ConnectionType.WOOD_TO_WOOD:
                        projectData.loads.gammaFactors.GammaMc1 = 1.3;
                        projectData.loads.gammaFactors.GammaMc2 = 1.3;
                        break;
                    case ConnectionType.WOOD_TO_CONCRETE:
                        projectData.loads.gammaFactors.GammaMc1 = 2.1;
                        projectData.loads.gammaFactors.GammaMc2 = 1.3;
                        break;
                    case ConnectionType.WOOD_TO_MASONRY:
                    case ConnectionType.WOOD_TO_GROUND:
                        projectData.loads.gammaFactors.GammaMc1 = 2.5;
                        projectData.loads.gammaFactors.GammaMc2 = 1.3;
                        break;
                }
            }
        }
        /// <summary>
        /// For joist hangers and angle brackets the index is cast straight to ConnectionType; for
        /// post bases, index 0 maps to Beam and 1 to PostBase, matching their two-entry list, and
        /// any other index, such as -1 while the list is being replaced, leaves the connection type
        /// as it was. The material lists are rebuilt every time, while defaults are applied and
        /// shown only outside loading.
        /// </summary>
        private void cmbConnectionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DisableIntroImage();
            if (projectData != null)
            {
                if (projectData.platesType != PlatesType.POST_BASE)
                {
                    projectData.connectionType = (ConnectionType)cmbConnectionType.SelectedIndex;
                    if (projectData.platesType == PlatesType.ANGLE_BRACKETS && projectData.connectionType == ConnectionType.WOOD_TO_GROUND)
                    {
                        graphics.camera.ResetCamera(0.75, 0.9, 20.0);
                    }
                }
                else if (cmbConnectionType.SelectedIndex == 0)
                {
                    projectData.connectionType = ConnectionType.WOOD_TO_CONCRETE;
                }
                else if (cmbConnectionType.SelectedIndex == 1)
                {
                    projectData.connectionType = ConnectionType.WOOD_TO_GROUND;
                }
                MaterialsListUpdate();
                if (!loading)
                {
                    DefaultValues();
                    UpdateGuiInputs();
                }
            }
        }
        /// <summary>
        /// Main-member materials depend on the connection type: all four timber libraries for
        /// timber, the concrete library for beam, only its first entry for post base, and the
        /// masonry library for masonry. The second member always gets the four timber libraries.
        /// Each Material keeps its library name, which SetInputElements compares along with the ID
        /// to find a saved material again.
        /// </summary>
        private void MaterialsListUpdate()
        {
            materials1.Clear();
            materials2.Clear();
            switch (projectData.connectionType)
            {
                case ConnectionType.WOOD_TO_WOOD:
                    foreach (Lib_W_GL glulam in NPMDBData.materials.Lib_W_GL)
                    {
                        materials1.Add(new Material(glulam.ID, glulam.Mat, glulam.rho_k, "Lib_W_GL"));
                    }
                    foreach (Lib_W_LVL lvl in NPMDBData.materials.Lib_W_LVL)
                    {
                        materials1.Add(new Material(lvl.ID, lvl.Mat, lvl.rho_k, "Lib_W_LVL"));
                    }
                    foreach (Lib_W_PLY plywood in NPMDBData.materials.Lib_W_PLY)
                    {
                        materials1.Add(new Material(plywood.ID, plywood.Mat, plywood.rho_k, "Lib_W_PLY"));
                    }
                    foreach (Lib_W_SO solid in NPMDBData.materials.Lib_W_SO)
                    {
                        materials1.Add(new Material(solid.ID, solid.Mat, solid.rho_k, "Lib_W_SO"));
                    }
                    break;
                case ConnectionType.WOOD_TO_CONCRETE:
                    foreach (Lib_C_C concrete in NPMDBData.materials.Lib_C_C)
                    {
                        materials1.Add(new Material(concrete.ID, concrete.Mat, "Lib_C_C"));
                    }
                    break;
                case ConnectionType.WOOD_TO_GROUND:
                    // Needs at least one concrete entry in the datafile; only entry 0 is offered
                    // for a post base.
                    materials1.Add(new Material(NPMDBData.materials.Lib_C_C[0].ID, NPMDBData.materials.Lib_C_C[0].Mat, "Lib_C_C"));
                    break;
                case ConnectionType.WOOD_TO_MASONRY:
                    foreach (Lib_M_Masonry masonry in NPMDBData.materials.Lib_M_Masonry)
                    {
                        materials1.Add(new Material(masonry.ID, masonry.Mat, "Lib_M_Masonry"));
                    }
                    break;
            }
            cmbMMmaterial.ItemsSource = materials1;
            // The same list instance stays bound as ItemsSource, so the combo is refreshed to show
            // the new contents.
            cmbMMmaterial.Items.Refresh();
            if (!loading)
            {
                // Outside loading the first material is selected, and the combo's handler writes
                // it into the model.
                cmbMMmaterial.SelectedIndex = 0;
            }

            foreach (Lib_W_GL glulam in NPMDBData.materials.Lib_W_GL)
            {
                materials2.Add(new Material(glulam.ID, glulam.Mat, glulam.rho_k, "Lib_W_GL"));
            }
            foreach (Lib_W_LVL lvl in NPMDBData.materials.Lib_W_LVL)
            {
                materials2.Add(new Material(lvl.ID, lvl.Mat, lvl.rho_k, "Lib_W_LVL"));
            }
            foreach (Lib_W_PLY plywood in NPMDBData.materials.Lib_W_PLY)
            {
                materials2.Add(new Material(plywood.ID, plywood.Mat, plywood.rho_k, "Lib_W_PLY"));
            }
            foreach (Lib_W_SO solid in NPMDBData.materials.Lib_W_SO)
            {
                materials2.Add(new Material(solid.ID, solid.Mat, solid.rho_k, "Lib_W_SO"));
            }
            cmbSMmaterial.ItemsSource = materials2;
            cmbSMmaterial.Items.Refresh();
            if (!loading)
            {
                cmbSMmaterial.SelectedIndex = 0;
            }
        }
        private void cmbServiceClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                // Index 0 to 2 stores service class 1 to 3.
                projectData.loads.serviceClass = cmbServiceClass.SelectedIndex + 1;
            }
        }
        private void cmbLoadDuration_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.loads.duration = (LoadDuration)cmbLoadDuration.SelectedIndex;
            }
        }
        private void cmbMMmaterial_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Refilling the items or losing the selection raises this with no selected item; the
            // model then keeps its previous material.
            if (cmbMMmaterial.SelectedItem != null)
            {
                projectData.mainMember.material = (Material)cmbMMmaterial.SelectedItem;
            }
        }
        private void cmbSMmaterial_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbSMmaterial.SelectedItem != null)
            {
                projectData.secondMember.material = (Material)cmbSMmaterial.SelectedItem;
            }
        }

        /// <summary>
        /// Model-to-screen direction: writes dimensions and loads back into the text boxes and asks
        /// the GL control to repaint, whose Paint handler rebuilds the scene from projectData.
        /// </summary>
        private void UpdateGuiInputs()
        {
            UpdateMembersInput();
            UpdateLoadsInputs();
            glControl.Invalidate();
        }
        private void UpdateLoadsInputs()
        {
            UpdatePermanentLoadsInputs();
            UpdateVariableLoadsInputs();
        }
        /// <summary>
        /// Dimensions are written with the default number format, the same current-culture format
        /// that double.Parse reads in UpdateMembersData.
        /// </summary>
        private void UpdateMembersInput()
        {
            txtMMwidth.Text = projectData.mainMember.width.ToString();
            txtMMheight.Text = projectData.mainMember.height.ToString();
            txtSMwidth.Text = projectData.secondMember.width.ToString();
            txtSMheight.Text = projectData.secondMember.height.ToString();
        }
        /// <summary>
        /// Text shown for a load: the empty string when the value equals emptyValue, otherwise the
        /// number. For example LoadText(0, 0) gives an empty box and LoadText(2.5, 0) gives 2.5; F1
        /// of the angle brackets passes 100000, so its box is empty at 100000 and shows 0 at 0.
        /// </summary>
        private static string LoadText(double value, double emptyValue)
        {
            return value == emptyValue ? "" : value.ToString();
        }
        /// <summary>
        /// Only the boxes of the current plates type are rewritten; boxes of the other types keep
        /// their text. The emptyValue of each call equals the one TryReadLoad gets for the same
        /// field, which lets a value pass from box to model and back unchanged.
        /// </summary>
        private void UpdatePermanentLoadsInputs()
        {
            if (projectData.platesType == PlatesType.JOIST_HANGER)
            {
                txtVupPerm.Text = LoadText(projectData.loads.permanentLoads.joistHangerLoads.Vup, 0);
                txtVdownPerm.Text = LoadText(projectData.loads.permanentLoads.joistHangerLoads.Vdown, 0);
            }
            if (projectData.platesType == PlatesType.ANGLE_BRACKETS)
            {
                txtF1Perm.Text = LoadText(projectData.loads.permanentLoads.angleBracketsLoads.F1, 100000);
                txtF2Perm.Text = LoadText(projectData.loads.permanentLoads.angleBracketsLoads.F2, 0);
                txtF3Perm.Text = LoadText(projectData.loads.permanentLoads.angleBracketsLoads.F3, 0);
                txtF4Perm.Text = LoadText(projectData.loads.permanentLoads.angleBracketsLoads.F4, 0);
                txtF5Perm.Text = LoadText(projectData.loads.permanentLoads.angleBracketsLoads.F5, 0);
            }
            if (projectData.platesType == PlatesType.POST_BASE)
            {
                txtF1PBPerm.Text = LoadText(projectData.loads.permanentLoads.postBaseLoads.F1, 0);
                txtF2PBPerm.Text = LoadText(projectData.loads.permanentLoads.postBaseLoads.F2, 0);
                txtH1Perm.Text = LoadText(projectData.loads.permanentLoads.postBaseLoads.H1, 0);
                txtH2Perm.Text = LoadText(projectData.loads.permanentLoads.postBaseLoads.H2, 0);
            }
        }
        private void UpdateVariableLoadsInputs()
        {
            if (projectData.platesType == PlatesType.JOIST_HANGER)
            {
                txtVupVar.Text = LoadText(projectData.loads.variableLoads.joistHangerLoads.Vup, 0);
                txtVdownVar.Text = LoadText(projectData.loads.variableLoads.joistHangerLoads.Vdown, 0);
            }
            if (projectData.platesType == PlatesType.ANGLE_BRACKETS)
            {
                txtF1Var.Text = LoadText(projectData.loads.variableLoads.angleBracketsLoads.F1, 100000);
                txtF2Var.Text = LoadText(projectData.loads.variableLoads.angleBracketsLoads.F2, 0);
                txtF3Var.Text = LoadText(projectData.loads.variableLoads.angleBracketsLoads.F3, 0);
                txtF4Var.Text = LoadText(projectData.loads.variableLoads.angleBracketsLoads.F4, 0);
                txtF5Var.Text = LoadText(projectData.loads.variableLoads.angleBracketsLoads.F5, 0);
            }
            if (projectData.platesType == PlatesType.POST_BASE)
            {
                txtF1PBVar.Text = LoadText(projectData.loads.variableLoads.postBaseLoads.F1, 0);
                txtF2PBVar.Text = LoadText(projectData.loads.variableLoads.postBaseLoads.F2, 0);
                txtH1Var.Text = LoadText(projectData.loads.variableLoads.postBaseLoads.H1, 0);
                txtH2Var.Text = LoadText(projectData.loads.variableLoads.postBaseLoads.H2, 0);
            }
        }
        /// <summary>
        /// Screen-to-model entry point used by edits, label popups, the calculation and the save
        /// dialog; it also marks the project as unsaved.
        /// </summary>
        private void UpdateProjectData()
        {
            UpdateLoadsData();
            isAlreadySaved = false;
        }
        /// <summary>
        /// Reads dimensions and both load sets, then writes the model back into the boxes. That
        /// final UpdateGuiInputs makes a rejected load visible: an out-of-range entry leaves the
        /// model unchanged and its box is overwritten with the stored value. Example: with 5
        /// stored, typing 150 into txtVupPerm and leaving the box shows 5 again.
        /// </summary>
        private void UpdateLoadsData()
        {
            UpdateMembersData();
            UpdatePermanentLoadsData();
            UpdateVariableLoadsData();
            UpdateGuiInputs();
        }
        /// <summary>
        /// Parses the four dimension boxes with double.Parse in the current culture; an empty or
        /// non-numeric text throws, and no range check is applied here. txt_LostFocus and the Enter
        /// handlers put 0 into an empty box before this runs.
        /// </summary>
        private void UpdateMembersData()
        {
            projectData.mainMember.width = double.Parse(txtMMwidth.Text);
            projectData.mainMember.height = double.Parse(txtMMheight.Text);
            projectData.secondMember.width = double.Parse(txtSMwidth.Text);
            projectData.secondMember.height = double.Parse(txtSMheight.Text);
        }
        /// <summary>
        /// Reads a load from a text box: an empty text gives emptyValue,
        /// otherwise only values between 0 and 100 are accepted.
        /// </summary>
        private static bool TryReadLoad(string text, double emptyValue, out double value)
        {
            if (text == "")
            {
                value = emptyValue;
                return true;
            }
            // An out-of-range value is still returned in value, but the false result makes the
            // callers ignore it: 150 returns false, 0 and 100 return true. Text that is not a
            // number makes double.Parse throw.
            value = double.Parse(text);
            return value >= 0 && value <= 100;
        }
        /// <summary>
        /// Reads only the variable load boxes of the current plates type; each field is written
        /// only when TryReadLoad accepts its text, so a rejected entry keeps the previous value. An
        /// empty box stores its empty value, 0 for most fields and 100000 for F1.
        /// </summary>
        private void UpdateVariableLoadsData()
        {
            double value;
            if (projectData.platesType == PlatesType.JOIST_HANGER)
            {
                if (TryReadLoad(txtVupVar.Text, 0, out value))
                    projectData.loads.variableLoads.joistHangerLoads.Vup = value;
                if (TryReadLoad(txtVdownVar.Text, 0, out value))
                    projectData.loads.variableLoads.joistHangerLoads.Vdown = value;
            }
            if (projectData.platesType == PlatesType.ANGLE_BRACKETS)
            {
                if (TryReadLoad(txtF1Var.Text, 100000, out value))
                    projectData.loads.variableLoads.angleBracketsLoads.F1 = value;
                if (TryReadLoad(txtF2Var.Text, 0, out value))
                    projectData.loads.variableLoads.angleBracketsLoads.F2 = value;
                if (TryReadLoad(txtF3Var.Text, 0, out value))
                    projectData.loads.variableLoads.angleBracketsLoads.F3 = value;
                if (TryReadLoad(txtF4Var.Text, 0, out value))
                    projectData.loads.variableLoads.angleBracketsLoads.F4 = value;
                if (TryReadLoad(txtF5Var.Text, 0, out value))
                    projectData.loads.variableLoads.angleBracketsLoads.F5 = value;
            }
            if (projectData.platesType == PlatesType.POST_BASE)
            {
                if (TryReadLoad(txtF1PBVar.Text, 0, out value))
                    projectData.loads.variableLoads.postBaseLoads.F1 = value;
                if (TryReadLoad(txtF2PBVar.Text, 0, out value))
                    projectData.loads.variableLoads.postBaseLoads.F2 = value;
                if (TryReadLoad(txtH1Var.Text, 0, out value))
                    projectData.loads.variableLoads.postBaseLoads.H1 = value;
                if (TryReadLoad(txtH2Var.Text, 0, out value))
                    projectData.loads.variableLoads.postBaseLoads.H2 = value;
            }
        }
        /// <summary>
        /// Same rules as UpdateVariableLoadsData, applied to the permanent loads.
        /// </summary>
        private void UpdatePermanentLoadsData()
        {
            double value;
            if (projectData.platesType == PlatesType.JOIST_HANGER)
            {
                if (TryReadLoad(txtVupPerm.Text, 0, out value))
                    projectData.loads.permanentLoads.joistHangerLoads.Vup = value;
                if (TryReadLoad(txtVdownPerm.Text, 0, out value))
                    projectData.loads.permanentLoads.joistHangerLoads.Vdown = value;
            }
            if (projectData.platesType == PlatesType.ANGLE_BRACKETS)
            {
                if (TryReadLoad(txtF1Perm.Text, 100000, out value))
                    projectData.loads.permanentLoads.angleBracketsLoads.F1 = value;
                if (TryReadLoad(txtF2Perm.Text, 0, out value))
                    projectData.loads.permanentLoads.angleBracketsLoads.F2 = value;
                if (TryReadLoad(txtF3Perm.Text, 0, out value))
                    projectData.loads.permanentLoads.angleBracketsLoads.F3 = value;
                if (TryReadLoad(txtF4Perm.Text, 0, out value))
                    projectData.loads.permanentLoads.angleBracketsLoads.F4 = value;
                if (TryReadLoad(txtF5Perm.Text, 0, out value))
                    projectData.loads.permanentLoads.angleBracketsLoads.F5 = value;
            }
            if (projectData.platesType == PlatesType.POST_BASE)
            {
                if (TryReadLoad(txtF1PBPerm.Text, 0, out value))
                    projectData.loads.permanentLoads.postBaseLoads.F1 = value;
                if (TryReadLoad(txtF2PBPerm.Text, 0, out value))
                    projectData.loads.permanentLoads.postBaseLoads.F2 = value;
                if (TryReadLoad(txtH1Perm.Text, 0, out value))
                    projectData.loads.permanentLoads.postBaseLoads.H1 = value;
                if (TryReadLoad(txtH2Perm.Text, 0, out value))
                    projectData.loads.permanentLoads.postBaseLoads.H2 = value;
            }
        }

        /// <summary>
        /// Attached to the dimension boxes and the two F1 boxes. An empty dimension box becomes 0
        /// so that double.Parse gets a number, while an empty F1 box stays empty so that
        /// TryReadLoad stores 100000 for it. Every exit from one of these boxes then updates the
        /// model.
        /// </summary>
        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (textBox.Text.Equals(""))
            {
                if (textBox.Name.Equals("txtF1Perm") || textBox.Name.Equals("txtF1Var"))
                    textBox.Text = "";
                else
                    textBox.Text = "0";
            }
            UpdateProjectData();
        }
        /// <summary>
        /// Dims disabled text boxes, buttons and combos to opacity 0.2 and restores enabled ones to
        /// 1, walking nested Grids depth first. Only Grid children are entered; controls inside
        /// other kinds of containers are left as they are.
        /// </summary>
        private void SetElementsOpacity(Grid grd)
        {
            foreach (var item in grd.Children)
            {
                if (item is TextBox)
                {
                    TextBox textBoxControl = (TextBox)item;
                    if (!textBoxControl.IsEnabled)
                    {
                        textBoxControl.Opacity = 0.2;
                    }
                    else
                    {
                        textBoxControl.Opacity = 1;
                    }
                }
                else if (item is Button)
                {
                    Button button = (Button)item;
                    if (!button.IsEnabled)
                    {
                        button.Opacity = 0.2;
                    }
                    else
                    {
                        button.Opacity = 1;
                    }
                }
                else if (item is ComboBox)
                {
                    ComboBox comboBox = (ComboBox)item;
                    if (!comboBox.IsEnabled)
                    {
                        comboBox.Opacity = 0.2;
                    }
                    else
                    {
                        comboBox.Opacity = 1;
                    }
                }
                else if (item is Grid)
                {
                    Grid childGrid = (Grid)item;
                    SetElementsOpacity(childGrid);
                }
            }
        }
        /// <summary>
        /// Key filter for the dimension boxes. Enter commits the box (an empty one becomes 0) and
        /// updates the model; Tab passes through untouched so focus can move. Any other key goes
        /// through Helper's IsNumber and IsComma checks, and the length check with limit 5 runs
        /// only when nothing is selected, so a box whose text is selected, as txt_GotFocus leaves
        /// it, can still be typed over.
        /// </summary>
        private void txtInteger_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                TextBox textBox = (TextBox)sender;
                if (textBox.Text.Equals(""))
                    textBox.Text = "0";
                UpdateProjectData();
            }
            else
            {
                if (e.Key == Key.Tab)
                {
                    
                }
                else
                {
                    TextBox textBox = (TextBox)sender;
                    Helper.Helper.IsNumber(e);
                    Helper.Helper.IsComma(e);

                    if (textBox.SelectedText.Length <= 0)
                    {
                        Helper.Helper.CheckStringLength(e, textBox.Text, 5);
                    }
                }
            }
        }
        /// <summary>
        /// Key filter for the load boxes, with the same Enter and Tab handling as
        /// txtInteger_KeyDown. CheckCommas gets the key, the text and the caret position and
        /// returns the text to keep, which is assigned back to the box. Assigning Text can move the
        /// caret, so after a comma, period or keypad decimal key the caret is put one place past
        /// its earlier position.
        /// </summary>
        private void txtDecimal_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                TextBox textBox = (TextBox)sender;
                if (textBox.Text.Equals(""))
                    textBox.Text = "0";
                UpdateProjectData();
            }
            else
            {
                if (e.Key != Key.Tab)
                {
                    if (sender is TextBox)
                    {
                        TextBox textBox = (TextBox)sender;
                        Helper.Helper.IsNumber(e);
                        int carretIndex = textBox.CaretIndex;
                        textBox.Text = Helper.Helper.CheckCommas(e, textBox.Text, carretIndex);
                        if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
                        {
                            textBox.CaretIndex = carretIndex + 1;
                        }
                        if (textBox.SelectedText.Length <= 0)
                        {
                            Helper.Helper.CheckStringLength(e, textBox.Text, 5);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Vup and Vdown are exclusive: once either Vup box holds text, both Vdown boxes are
        /// emptied and dimmed to 0.6 while the Vup boxes return to full opacity, and the emptied
        /// boxes are then read as 0 by UpdateLoadsData. With both Vup boxes empty the Vdown boxes
        /// are left alone.
        /// </summary>
        private void txtVup_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtVupPerm.Text.Equals("") || !txtVupVar.Text.Equals(""))
            {
                txtVdownPerm.Text = "";
                txtVdownVar.Text = "";
                txtVdownPerm.Opacity = 0.6;
                txtVdownVar.Opacity = 0.6;
                txtVupPerm.Opacity = 1;
                txtVupVar.Opacity = 1;
            }

            UpdateLoadsData();
        }
        /// <summary>
        /// Mirror of txtVup_LostFocus: text in either Vdown box empties and dims both Vup boxes.
        /// </summary>
        private void txtVdown_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtVdownPerm.Text.Equals("") || !txtVdownVar.Text.Equals(""))
            {
                txtVupPerm.Text = "";
                txtVupVar.Text = "";
                txtVupPerm.Opacity = 0.6;
                txtVupVar.Opacity = 0.6;
                txtVdownPerm.Opacity = 1;
                txtVdownVar.Opacity = 1;
            }
            UpdateLoadsData();
        }
        /// <summary>
        /// F2 and F3 form an exclusive pair in the same way as Vup and Vdown: text in either F2 box
        /// empties and dims both F3 boxes.
        /// </summary>
        private void txtF2_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtF2Perm.Text.Equals("") || !txtF2Var.Text.Equals(""))
            {
                txtF3Perm.Text = "";
                txtF3Var.Text = "";
                txtF3Var.Opacity = 0.6;
                txtF3Perm.Opacity = 0.6;
                txtF2Var.Opacity = 1;
                txtF2Perm.Opacity = 1;
            }
            UpdateLoadsData();
        }
        /// <summary>
        /// Mirror of txtF2_LostFocus: text in either F3 box empties and dims both F2 boxes.
        /// </summary>
        private void txtF3_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtF3Perm.Text.Equals("") || !txtF3Var.Text.Equals(""))
            {
                txtF2Perm.Text = "";
                txtF2Var.Text = "";
                txtF2Var.Opacity = 0.6;
                txtF2Perm.Opacity = 0.6;
                txtF3Var.Opacity = 1;
                txtF3Perm.Opacity = 1;
            }
            UpdateLoadsData();
        }
        /// <summary>
        /// F4 and F5 are another exclusive pair: text in either F4 box empties and dims both F5
        /// boxes.
        /// </summary>
        private void txtF4_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtF4Perm.Text.Equals("") || !txtF4Var.Text.Equals(""))
            {
                txtF5Perm.Text = "";
                txtF5Var.Text = "";
                txtF5Var.Opacity = 0.6;
                txtF5Perm.Opacity = 0.6;
                txtF4Var.Opacity = 1;
                txtF4Perm.Opacity = 1;
            }
            UpdateLoadsData();
        }
        /// <summary>
        /// Mirror of txtF4_LostFocus: text in either F5 box empties and dims both F4 boxes.
        /// </summary>
        private void txtF5_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtF5Perm.Text.Equals("") || !txtF5Var.Text.Equals(""))
            {
                txtF4Perm.Text = "";
                txtF4Var.Text = "";
                txtF4Var.Opacity = 0.6;
                txtF4Perm.Opacity = 0.6;
                txtF5Var.Opacity = 1;
                txtF5Perm.Opacity = 1;
            }
            UpdateLoadsData();
        }
        /// <summary>
        /// The post-base F1 and F2 loads are exclusive: text in either F1 box empties and dims both
        /// F2 boxes.
        /// </summary>
        private void txtF1PB_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtF1PBPerm.Text.Equals("") || !txtF1PBVar.Text.Equals(""))
            {
                txtF2PBPerm.Text = "";
                txtF2PBVar.Text = "";
                txtF2PBPerm.Opacity = 0.6;
                txtF2PBVar.Opacity = 0.6;
                txtF1PBPerm.Opacity = 1;
                txtF1PBVar.Opacity = 1;
            }

            UpdateLoadsData();
        }
        /// <summary>
        /// Mirror of txtF1PB_LostFocus: text in either post-base F2 box empties and dims both F1
        /// boxes.
        /// </summary>
        private void txtF2PB_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtF2PBPerm.Text.Equals("") || !txtF2PBVar.Text.Equals(""))
            {
                txtF1PBPerm.Text = "";
                txtF1PBVar.Text = "";
                txtF1PBPerm.Opacity = 0.6;
                txtF1PBVar.Opacity = 0.6;
                txtF2PBPerm.Opacity = 1;
                txtF2PBVar.Opacity = 1;
            }
            UpdateLoadsData();
        }
        /// <summary>
        /// H1 and H2 are exclusive as well: text in either H1 box empties and dims both H2 boxes.
        /// </summary>
        private void txtH1_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtH1Perm.Text.Equals("") || !txtH1Var.Text.Equals(""))
            {
                txtH2Perm.Text = "";
                txtH2Var.Text = "";
                txtH2Perm.Opacity = 0.6;
                txtH2Var.Opacity = 0.6;
                txtH1Perm.Opacity = 1;
                txtH1Var.Opacity = 1;
            }
            UpdateLoadsData();
        }
        /// <summary>
        /// Mirror of txtH1_LostFocus: text in either H2 box empties and dims both H1 boxes.
        /// </summary>
        private void txtH2_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!txtH2Perm.Text.Equals("") || !txtH2Var.Text.Equals(""))
            {
                txtH1Perm.Text = "";
                txtH1Var.Text = "";
                txtH1Perm.Opacity = 0.6;
                txtH1Var.Opacity = 0.6;
                txtH2Perm.Opacity = 1;
                txtH2Var.Opacity = 1;
            }
            UpdateLoadsData();
        }
        /// <summary>
        /// Any focus on an input leaves the intro state. The text is selected only when the box
        /// really holds keyboard focus, so the next key replaces the whole value. The second
        /// DisableIntroImage call runs only if the intro image is still visible after the first.
        /// </summary>
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            DisableIntroImage();
            if (sender is TextBox)
            {
                TextBox txt = (TextBox)sender;
                if (txt.IsFocused)
                {
                    txt.SelectAll();
                }
            }
            if (imgIntro.Visibility == Visibility.Visible)
            {
                DisableIntroImage();
            }
        }
        /// <summary>
        /// Clicking the intro image starts work with the first plates type; when no type was
        /// selected DisableIntroImage has already chosen index 0, so the assignment changes nothing
        /// in that case.
        /// </summary>
        private void imgIntro_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DisableIntroImage();
            cmbPlatesType.SelectedIndex = 0;
        }
        /// <summary>
        /// Handles only the first mouse press on the window: it leaves the intro state and then
        /// unsubscribes itself.
        /// </summary>
        private void Np_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DisableIntroImage();
            this.MouseDown -= Np_MouseDown;
        }
        private void Np_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Reuses winFormHost_MouseDown with a made-up left-button event only to repaint the GL
            // control after the window changes size.
            winFormHost_MouseDown(winFormHost, new System.Windows.Input.MouseButtonEventArgs(Mouse.PrimaryDevice, 0, System.Windows.Input.MouseButton.Left));
        }
        private void winFormHost_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Size changes can arrive before Graphics3DInit has created the control, hence the
            // null check.
            if (glControl != null)
            {
                glControl.Invalidate();
            }
        }

        #region 3D Graphics
        /// <summary>
        /// Creates the GL control and attaches its handlers before handing it to the WinForms host,
        /// so glControl_Load is already attached when the control raises Load.
        /// </summary>
        private void Graphics3DInit()
        {
            glControl = new CustomGLControl();
            HandlersManager();
            winFormHost.Child = glControl;
        }
        private void HandlersManager()
        {
            glControl.Load += new EventHandler(glControl_Load);
            glControl.Paint += new System.Windows.Forms.PaintEventHandler(this.glControl_Paint);
            glControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.glControl_MouseMove);
            glControl.Resize += new EventHandler(this.glControl_Resize);
            glControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.glControl_MouseWheel);
            glControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.glControl_MouseDown);
            glControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.glControl_MouseUp);
        }
        /// <summary>
        /// Full redraw on every paint: makes this control's GL context current, clears, sets the
        /// viewport to the control size, lets the scene rebuild itself from projectData and the
        /// camera, draws, and finally swaps the back buffer onto the screen. The scene reads
        /// projectData directly, so the model may never be null when a paint can occur.
        /// </summary>
        private void glControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            glControl.MakeCurrent();
            graphics.clear();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            graphics.scene.Updatescene(projectData, ref graphics.camera);
            graphics.paint();
            glControl.SwapBuffers();
        }
        /// <summary>
        /// One-time GL setup once the context exists. The scene's size is taken from the WPF host
        /// and its corner from the control's location; glControl_Resize later overwrites these with
        /// the control's own size.
        /// </summary>
        private void glControl_Load(object sender, EventArgs e)
        {
            glControl.MakeCurrent();
            graphics.load();
            Console.WriteLine(winFormHost.Width + " " + winFormHost.Height);
            graphics.scene.glHeight = (float)winFormHost.Height;
            graphics.scene.glWidth = (float)winFormHost.Width;
            graphics.scene.glCornerX = glControl.Location.X;
            graphics.scene.glCornerY = glControl.Location.Y;
            graphics.SetupViewport((float)winFormHost.Width, (float)winFormHost.Height);
            glControl.Invalidate();
        }
        /// <summary>
        /// Keeps the viewport and the scene's size and corner in step with the control, so drawing
        /// and label picking use the current dimensions.
        /// </summary>
        private void glControl_Resize(object sender, System.EventArgs e)
        {
            glControl.MakeCurrent();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
            graphics.scene.glCornerX = glControl.Location.X;
            graphics.scene.glCornerY = glControl.Location.Y;
            graphics.scene.glHeight = glControl.Height;
            graphics.scene.glWidth = glControl.Width;
        }
        /// <summary>
        /// Every move first hit-tests the scene's labels, passing y as height minus e.Y because GL
        /// counts from the bottom edge while the mouse counts from the top, and shows a hand cursor
        /// over a label. Rotation follows only with the left button held.
        /// </summary>
        private void glControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pickingLabel = graphics.scene.clickOnLabel(e.X, glControl.Size.Height - e.Y,
                 graphics.camera.cameraMatrix, graphics.projection, glControl.Size.Width, glControl.Size.Height);
            if (pickingLabel != null)
            {
                Mouse.OverrideCursor = Cursors.Hand;
                
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                int amt = 2;

                // No movement or a released button means no rotation; the hover test above has
                // already run either way.
                if (e.X == graphics._mouseStartX && e.Y == graphics._mouseStartY)
                {
                    return;
                }
                if (graphics.mouseup)
                {
                    return;
                }

                // The horizontal step is the distance in pixels capped at 8: moving from x 100 to
                // 115 gives 15, capped to 8, so MoveCamera(3, 8); a move to the left uses code 4.
                amt = Math.Abs(e.X - graphics._mouseStartX);
                if (amt > 8)
                {
                    amt = 8;
                }
                if (e.X > graphics._mouseStartX)
                {
                    graphics.camera.MoveCamera(3, amt);
                }
                if (e.X < graphics._mouseStartX)
                {
                    graphics.camera.MoveCamera(4, amt);
                }
                // Vertical movement always uses a step of 2 whatever the distance: code 2 when the
                // pointer moves up the screen, code 1 when it moves down.
                if (e.Y < graphics._mouseStartY)
                {
                    graphics.camera.MoveCamera(2, 2);
                }
                if (e.Y > graphics._mouseStartY)
                {
                    graphics.camera.MoveCamera(1, 2);
                }
            }
            // The current position becomes the start of the next step, so each move rotates by the
            // distance since the previous event rather than since the press.
            graphics._mouseStartX = e.X;
            graphics._mouseStartY = e.Y;
            graphics.SetupViewport(this.glControl.Width, this.glControl.Height);
            this.glControl.Invalidate();
        }
        /// <summary>
        /// Marks the drag as ended; MouseMove ignores the left button while this flag is set, and
        /// the next MouseDown takes a new start point.
        /// </summary>
        private void glControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            graphics.mouseup = true;
            glControl.Invalidate();
        }
        /// <summary>
        /// The right button resets the camera to the preset of the current layout, post bases and
        /// angle brackets on a post base using the second preset. Every press clears the mouseup
        /// flag, and the start point is taken only when the previous press had been released, so a
        /// drag does not jump.
        /// </summary>
        private void glControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (projectData.platesType == PlatesType.POST_BASE
                    || ((projectData.platesType == PlatesType.ANGLE_BRACKETS) && (projectData.connectionType == ConnectionType.WOOD_TO_GROUND)))
                {
                    graphics.camera.ResetCamera(0.75, 0.9, 20.0);
                }
                else
                {
                    graphics.camera.ResetCamera(0.75, -0.25, 20.0);
                }
            }
            if (graphics.mouseup)
            {
                graphics._mouseStartX = e.X;
                graphics._mouseStartY = e.Y;
            }
            graphics.mouseup = false;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // A left press on a label opens the WinLabel popup modally at the pointer; a
                // non-empty value is written into the matching text boxes of both input tabs, and
                // an empty one changes nothing.
                pickingLabel = graphics.scene.clickOnLabel(e.X, glControl.Size.Height - e.Y,
                    graphics.camera.cameraMatrix, graphics.projection, glControl.Size.Width, glControl.Size.Height);
                if (pickingLabel != null)
                {
                    System.Drawing.Point popupPosition = System.Windows.Forms.Control.MousePosition;
                    pickingPopup = new WinLabel(this, popupPosition.X, popupPosition.Y, pickingLabel.label, false);
                    pickingPopup.ShowDialog();
                    if (pickingPopup.value.Length > 0)
                    {
                        UpdateDataFromLabel(grdMembers, pickingLabel.name, pickingPopup.value);
                        UpdateDataFromLabel(grdLoads, pickingLabel.name, pickingPopup.value);
                    }
                }
            }
        }
        /// <summary>
        /// Searches a grid depth first for a text box whose Name contains name and puts value into
        /// it. The break ends only the loop of the grid where the match was found, so each nested
        /// grid can get a match of its own. Each call, nested ones included, ends with
        /// UpdateProjectData, which reparses all inputs.
        /// </summary>
        private void UpdateDataFromLabel(Grid grd, string name, string value)
        {
            foreach (var item in grd.Children)
            {
                if (item is TextBox)
                {
                    TextBox txtBox = (TextBox)item;
                    if (txtBox.Name.Contains(name))
                    {
                        txtBox.Text = value;
                        break;
                    }
                }
                else if (item is Grid)
                {
                    UpdateDataFromLabel((Grid)item, name, value);
                }
            }
            UpdateProjectData();
        }
        /// <summary>
        /// Each wheel event moves the camera one step, code 5 for a positive delta and 6 for a
        /// negative one; a zero delta only repaints.
        /// </summary>
        private void glControl_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                graphics.camera.MoveCamera(5, 1);
            }

            if (e.Delta < 0)
            {
                graphics.camera.MoveCamera(6, 1);
            }
            graphics.SetupViewport(this.glControl.Width, this.glControl.Height);
            this.glControl.Invalidate();
        }
        #endregion 3D Graphics

        #region Menu_buttons
        #region Menu_File
        /// <summary>
        /// After confirmation, discards the model and rebuilds the start state, then leaves the
        /// intro and selects the first plates type, whose handler applies that type's defaults and
        /// camera preset. Answering No only marks the click as handled.
        /// </summary>
        private void mnuNew_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(Helper.Helper.getWords("0222"), Helper.Helper.getWords("0221"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                projectData = null;
                InitialState();
                DisableIntroImage();
                cmbPlatesType.SelectedIndex = 0;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reads a .wnp file into the model with loading set, so the selection handlers that
        /// SetInputElements triggers keep the loaded values instead of applying defaults.
        /// UpdateGuiInputs then shows the loaded numbers. loading is cleared whether or not a file
        /// was chosen.
        /// </summary>
        private void mnuOpen_Click(object sender, RoutedEventArgs e)
        {
            loading = true;
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.InitialDirectory = userSettings.savePath;
	        openFileDialog.Filter = "Nailing Plates " + Helper.Helper.getWords("851") + " (*.wnp)|*wnp";
            openFileDialog.Title = Helper.Helper.getWords("847");

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.ProjectFilePath = openFileDialog.FileName;
                // The chosen name gets .wnp appended when it ends in anything else.
                if (!ProjectFilePath.EndsWith(".wnp"))
                {
                    ProjectFilePath = ProjectFilePath + ".wnp";
                }
                projectData.Load(ProjectFilePath);
                SetInputElements();
                UpdateGuiInputs();
                DisableIntroImage();
                SetProgramTitle(System.IO.Path.GetFileName(openFileDialog.FileName));
            }
            this.loading = false;
            
        }
        /// <summary>
        /// Moves a loaded model into the selection controls. Plates and connection type are set
        /// first because their handlers replace the connection list and refill the material lists
        /// that the material search below needs. For post bases the connection type is mapped back
        /// to the two-entry list: Beam to 0, any other type to 1.
        /// </summary>
        private void SetInputElements()
        {
            cmbPlatesType.SelectedIndex = (int)projectData.platesType;
            if (projectData.platesType != PlatesType.POST_BASE)
            {
                cmbConnectionType.SelectedIndex = (int)projectData.connectionType;
            }
            else
            {
                if (projectData.connectionType == ConnectionType.WOOD_TO_CONCRETE)
                {
                    cmbConnectionType.SelectedIndex = 0;
                }
                else
                {
                    cmbConnectionType.SelectedIndex = 1;
                }
            }
            chkSplitCheck.IsChecked = projectData.splittingCheck;
            // The service class is stored as 1 to 3, so it is shifted down by one to get the combo
            // index.
            cmbServiceClass.SelectedIndex = projectData.loads.serviceClass - 1;
            if (projectData.loads != null)
            {
                cmbLoadDuration.SelectedIndex = (int)projectData.loads.duration;
            }
            // Materials are found by matching both ID and library, since one list mixes several
            // libraries; when no item matches, the combo keeps its current selection.
            foreach (Material item in cmbMMmaterial.Items)
            {
                if (item.ID == projectData.mainMember.material.ID
                    && item.library == projectData.mainMember.material.library)
                {
                    cmbMMmaterial.SelectedItem = item;
                    break;
                }
            }
            foreach (Material item in cmbSMmaterial.Items)
            {
                if (item.ID == projectData.secondMember.material.ID
                    && item.library == projectData.secondMember.material.library)
                {
                    cmbSMmaterial.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Updates the model, asks for a file name and saves on OK. With a current project path the
        /// dialog opens on that file and its own overwrite prompt is off, so saving again to the
        /// same file asks nothing; choosing another existing file shows a separate OK/Cancel
        /// message instead, and Cancel there ends without saving. Returns the dialog result, or
        /// Cancel from that message.
        /// </summary>
        private System.Windows.Forms.DialogResult OpenSaveFileDialog()
        {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.OK;
            UpdateProjectData();
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.InitialDirectory = userSettings.savePath;
	        saveFileDialog.Filter = "Nailing Plates " + Helper.Helper.getWords("895") + " (*.wnp)|*wnp";
            saveFileDialog.Title = Helper.Helper.getWords("868");
            if (ProjectFilePath != "")
            {
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(ProjectFilePath);
                saveFileDialog.FileName = Path.GetFileName(ProjectFilePath);
                saveFileDialog.OverwritePrompt = false;
            }
            else
            {
                saveFileDialog.OverwritePrompt = true;
            }
            result = saveFileDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen folder becomes the save path, and the settings are written at once,
                // before the project file itself.
                userSettings.savePath = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
                userSettings.SaveSettings(userID, settingsFileName);
                if (ProjectFilePath != "" && saveFileDialog.FileName != ProjectFilePath && System.IO.File.Exists(saveFileDialog.FileName)) 
                {
                    result = System.Windows.Forms.MessageBox.Show("Save", "Save", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    if (result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return result;
                    }
                }
                this.ProjectFilePath = saveFileDialog.FileName;
                // Names without the .wnp ending get it appended, and the model is written to that
                // path.
                if (!ProjectFilePath.EndsWith(".wnp"))
                {
                    ProjectFilePath = ProjectFilePath + ".wnp";
                }
                projectData.Save(ProjectFilePath);
            }
            saveFileDialog.Dispose();
            return result;
        }
        private void mnuSave_Click(object sender, RoutedEventArgs e)
        {
            // The project counts as saved only after a completed save; OpenSaveFileDialog clears
            // the flag through UpdateProjectData before it saves.
            if (OpenSaveFileDialog() == System.Windows.Forms.DialogResult.OK)
            {
                isAlreadySaved = true;
            }
        }
        private void mnuExit_Click(object sender, RoutedEventArgs e)
        {
            // Closing goes through NP_Closing, which asks about unsaved work.
            Close();
        }
        private void mnu_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }
        private void mnu_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }
        #endregion

        #region Menu_Settings
        private void mnuSafetyFactors_Click(object sender, RoutedEventArgs e)
        {
            // Shows the safety factor dialog modally on the current values, then replaces the
            // model's factors with a new object built from the dialog's safetyFactors, however the
            // dialog was closed.
            this.winPartialSafetyFactors = new PartialSafetyFactors(projectData.loads.partialSafetyFactors, this);
            winPartialSafetyFactors.ShowDialog();
            projectData.loads.partialSafetyFactors = new GARVEDOR.Project.PartialSafetyFactors(winPartialSafetyFactors.safetyFactors);
        }

        private void mnuProjectData_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern for the project note: modal dialog on the current note, then a new note
            // built from the dialog's result is stored in the model.
            this.winProjectNote = new ProjectNote(projectData.projectNote, this);
            winProjectNote.ShowDialog();
            projectData.projectNote = new GARVEDOR.Project.ProjectNote(winProjectNote.projectNote);
        }
        /// <summary>
        /// Applies the language of the clicked item, found by matching the item name against the
        /// space-free language names. The texts already held in Helper.Helper.words are passed on
        /// with the new language, the form is translated and the choice is saved in the settings at
        /// once. The final UpdateMnuLanguageBorder recomputes all borders from selectedLanguage,
        /// also when the sender matched no language.
        /// </summary>
        private void mnuLanguages_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem mnu = (MenuItem)sender;
                for (int i = 0; i < availableLanguages.Count; i++)
                {
                    if (mnu.Name.Contains(availableLanguages[i].name.Replace(" ", "")))
                    {
                        // The lambda reads availableLanguages[i] through the loop variable, but
                        // SingleOrDefault runs right here, so it sees the current i.
                        selectedLanguage = languages.SingleOrDefault(x => x.ID == availableLanguages[i].ID);

                        Helper.Helper.UpdateLangSetting(selectedLanguage, Helper.Helper.words, this.isDebug);
                        TranslateForm();
                        userSettings.savedLanguage = availableLanguages[i].ID;
                        userSettings.SaveSettings(userID, settingsFileName);
                        mnu.BorderBrush = System.Windows.Media.Brushes.LightBlue;
                        mnu.BorderThickness = new Thickness(2);
                    }
                }
            }
            UpdateMnuLanguageBorder();
        }
        /// <summary>
        /// Outlines in light blue the menu item whose name contains the selected language's name
        /// without spaces and removes the outline from all others.
        /// </summary>
        private void UpdateMnuLanguageBorder()
        {
            foreach (MenuItem mnu in mnuLanguages.Items)
            {
                if (mnu.Name.Contains(selectedLanguage.Name.Replace(" ", "")))
                {
                    mnu.BorderBrush = System.Windows.Media.Brushes.LightBlue;
                    mnu.BorderThickness = new Thickness(2);
                }
                else
                {
                    mnu.BorderBrush = System.Windows.Media.Brushes.Transparent;
                    mnu.BorderThickness = new Thickness(0);
                }
            }
        }
        #endregion

        #region Menu_Settings
        private void mnuGammaMc_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern for the gamma factors: modal dialog on the current values, then a new
            // object built from the dialog's gammaFactors replaces them in the model.
            this.winGammaFactors = new GammaFactors(projectData.loads.gammaFactors, this);
            winGammaFactors.ShowDialog();
            projectData.loads.gammaFactors = new GARVEDOR.Project.GammaFactors(winGammaFactors.gammaFactors);
        }
        #endregion

        #region Menu_Informations
        /// <summary>
        /// Builds the Info menu: the window title, a separator, the core version of the running
        /// application, the datafile version and one entry per NP.*.dll in the startup folder.
        /// Empty DLL files and those whose derived name contains Project are left out.
        /// </summary>
        private void buildInfoMenu()
        {
            mnuInfo.Items.Clear();
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            MenuItem infoMnu = new MenuItem();
            infoMnu.Header = this.Title;
            mnuInfo.Items.Add(infoMnu);
            mnuInfo.Items.Add(new Separator());

            MenuItem moduleVersionMnu1 = new MenuItem();
            moduleVersionMnu1.Header = "Core engine " + System.Windows.Forms.Application.ProductVersion;
            mnuInfo.Items.Add(moduleVersionMnu1);

            // The datafile zip is looked for first in the folder two GetParent calls above the
            // unpack directory, then in the application base directory; the first name starting
            // with wcpdatafile- and ending in .zip, compared in lower case, is used.
            string[] dirs = Directory.GetFiles(Directory.GetParent(Directory.GetParent(Helper.Helper.unpackDirectory).ToString()).ToString());
            datafilename = Array.Find(dirs, file => Path.GetFileName(file).ToLower().StartsWith("wcpdatafile-") && file.ToLower().EndsWith(".zip"));
            if (datafilename != null)
            {
                // The version text is the zip's file name with wcpdatafile- turned into Database
                // engine, .zip dropped and every dash turned into a dot.
                datafileversion = Path.GetFileName(datafilename.Replace("wcpdatafile-", "Database engine ").Replace(".zip", "").Replace("-", "."));
            }
            else
            {
                dirs = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory);
                datafilename = Array.Find(dirs, file => Path.GetFileName(file).ToLower().StartsWith("wcpdatafile-") && file.ToLower().EndsWith(".zip"));
                datafileversion = Path.GetFileName(datafilename.Replace("wcpdatafile-", "Database engine ").Replace(".zip", "").Replace("-", "."));
            }

            MenuItem moduleVersionMnu2 = new MenuItem();
            moduleVersionMnu2.Header = datafileversion;
            mnuInfo.Items.Add(moduleVersionMnu2);

            DirectoryInfo fi2 = new DirectoryInfo(System.Windows.Forms.Application.StartupPath);
            foreach (var f in fi2.GetFiles("NP.*.dll"))
            {
                if (f.Length != 0)
                {
                    FileVersionInfo version = FileVersionInfo.GetVersionInfo(f.FullName);
                    string vers = version.ProductVersion.ToString();
                    // Each DLL's entry is its name without NP. and .dll, followed by engine and
                    // the file's product version.
                    string dllname = f.Name.Replace("NP.", "").Replace(".dll", "") + " engine " + vers;
                    if (!dllname.Contains("Project"))
                    {
                        MenuItem moduleVersionMI = new MenuItem();
                        moduleVersionMI.Header = dllname;
                        mnuInfo.Items.Add(moduleVersionMI);
                    }
                }
            }
            mnuInfo.IsEnabled = true;
        }

        #endregion

        #region Menu_Help
        /// <summary>
        /// Rebuilds the Help menu from the datafile's help items flagged for this module; each
        /// header is the translated text of the item's WordID padded to four digits, and the raw
        /// WordID is kept in Tag for item_Click. TranslateForm calls this, so the headers follow
        /// the language.
        /// </summary>
        private void buildHelpMenu()
        {
            mnuHelp.Items.Clear();
            foreach (HelpItems item in NPMDBData.helpItems)
            {
                if (item.NP)
                {
                    MenuItem mnu = new MenuItem();
                    mnu.Icon = new Image { Source = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(GARVEDOR.Properties.Resources.question)) } ;
                    mnu.Header = Helper.Helper.getWords(AdaptWordId(item.WordID.ToString()));
                    mnu.Foreground = System.Windows.Media.Brushes.Black;
                    mnu.Click += new RoutedEventHandler(item_Click);
                    mnu.Tag = item.WordID;
                    mnuHelp.Items.Add(mnu);
                }
            }
        }
        /// <summary>
        /// Left-pads with zeros to at least four characters: 42 becomes 0042, while 12345 stays as
        /// it is.
        /// </summary>
        private string AdaptWordId(string p)
        {
            while (p.Length<4)
            {
                p = "0" + p;
            }
            return p;
        }
        private void item_Click(object sender, RoutedEventArgs e)
        {
            // Formatting the Tag with D4 gives the same padding as AdaptWordId, so 42 again
            // becomes 0042 and names the help file.
            int tag = (int)((MenuItem)sender).Tag;
            string menuItem = tag.ToString("D4");
            this.OpenHelpfile(menuItem);
        }
        /// <summary>
        /// Opens a helpfile selected by the user from the Help menu items
        /// with the default viewer
        /// </summary>
        /// <param name="helpfile">name coded for the help file, file extension is .pdf</param>
        public void OpenHelpfile(string helpfile)
        {
            // A language ID of 0 is replaced by the language with ID 1 before the file name is
            // built; First throws when no language has that ID.
            if (Helper.Helper.selectedLanguage.ID == 0)
            {
                Helper.Helper.selectedLanguage = languages.First(x => x.ID == 1);
            }
            // Help files are named by language ID and help code in the unpack directory, so
            // language ID 2 and code 0042 give 2-0042.pdf.
            string filename = Helper.Helper.unpackDirectory + "\\" + string.Format("{0}-{1}", Helper.Helper.selectedLanguage.ID, helpfile) + ".pdf";
            if (File.Exists(filename))
            {
                // Process.Start on a file path opens the file with the program associated with its
                // extension.
                Process.Start(new ProcessStartInfo(filename) { UseShellExecute = true });
            }
            else
            {
                MessageBox.Show("No helpfile for "+ Helper.Helper.selectedLanguage.Name + " exists");
            }
        }
        #endregion
        #endregion Menu
    }
}
