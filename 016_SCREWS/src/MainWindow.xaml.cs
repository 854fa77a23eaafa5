/*
 * The SCREWS main window, built like the GARVEDOR and DORVADEX windows: it loads the settings, the
 * launcher data, the datafile and the texts of the chosen language, keeps one project model
 * (projectData) in step with the inputs, draws it in the OpenGL control and runs the calculation,
 * the dialogs and the file commands. The Launcher opens it with (userID, unpackDirectory,
 * isAutomatic); isAutomatic (SCREWS is the only licensed module and the Launcher stays hidden)
 * makes closing this window end the application.
 */
using CommonData;
using GALDAVO.Data;
using GALDAVO.Splashscreen;
using Screws.Graphics3D;
using SCREWS.Project;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SCREWS
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The one project model that every input, the 3D scene and the calculation read and write.
        /// It is created in InitialState and refilled in place by Load. Handlers that can fire
        /// before InitialState runs check it for null.
        /// </summary>
        private SCREWS.Project.Base projectData;

        /// <summary>
        /// Loaded per userID from settingsFileName at the start of InitForm. It is written back on
        /// closing, on a language change and after a save dialog that ends with OK.
        /// </summary>
        public Settings.Settings userSettings = new Settings.Settings();
        public string settingsFileName = "SCREWSuserSettings.json";

        /// <summary>
        /// Must be loaded before the datafile, because LoadData builds the splash from its
        /// SplashImage. The title and logo also come from it.
        /// </summary>
        public SQLiteData ScrewsSQLiteData = new SQLiteData();
        /// <summary>
        /// Replaced in LoadData. It is the source of the screws (head types), the four material
        /// libraries, the help items and the calculation data.
        /// </summary>
        public Datafile ScrewsMDBData = new Datafile();
        /// <summary>
        /// Filled by buildInfoMenu only when a versioned datafile zip is found, otherwise it stays
        /// empty. It is passed on to each OutputGrid.
        /// </summary>
        private string datafileversion = "";
        /// <summary>
        /// An empty path means the project has no file yet. Open and save set it, New clears it,
        /// and the save dialog uses it to preset its folder and name.
        /// </summary>
        public string ProjectFilePath = "";

        public Language selectedLanguage = new Language();
        public List<Language> languages = new List<Language>();
        public bool isDebug;

        /// <summary>
        /// Set to true only after InitialState, a successful Open or a save from the Save menu.
        /// Every UpdateSelectionData or UpdateProjectData call sets it back to false. Closing asks
        /// for confirmation only while it is false.
        /// </summary>
        public bool isAlreadySaved;
        /// <summary>
        /// While true, the combo and check box handlers ignore events. Code sets it around
        /// programmatic selection changes so that the half-set controls are not written into the
        /// model.
        /// </summary>
        public bool loading;
        private Splash winSplash;
        private ProjectNote winProjectNote;
        private PartialSafetyFactors winPartialSafetyFactors;
        private GammaFactors winGammaFactors;
        private OutputGrid winOutputGrid;

        /// <summary>
        /// Created in Graphics3DInit and hosted in winFormHost. It is null before that, which is
        /// why Screws_SizeChanged checks it.
        /// </summary>
        public CommonGraphics.CustomGLControl glControl;
        /// <summary>
        /// Holds the camera, the scene, the projection and the drag state that the mouse handlers
        /// share between events.
        /// </summary>
        private BaseGraphics graphics = new BaseGraphics();

        /// <summary>
        /// Both member combos use this one list, so a combo index is an index into it. IDs can
        /// repeat across the four libraries, so lookups match on ID and category together.
        /// </summary>
        private List<SCREWS.Project.Material> materials = new List<SCREWS.Project.Material>();
        /// <summary>
        /// Holds distinct head types in the order they are first seen. cmbHeadType lists their
        /// names in the same order, so the combo index is the index into this list.
        /// </summary>
        private List<Screws_Type> headTypes = new List<Screws_Type>();

        private int userID;
        private bool isAutomatic;

        /// <summary>
        /// The static unpackDirectory is set before InitForm because LoadData, the icon, the
        /// languages and the help files all build paths from it.
        /// </summary>
        public MainWindow(int userID, string unpackDirectory, bool isAutomatic)
        {
            this.userID = userID;
            this.isAutomatic = isAutomatic;
            Helper.Helper.unpackDirectory = unpackDirectory;
            InitializeComponent();
            InitForm();
        }

        /// <summary>
        /// Returns null until Graphics3DInit has run inside the constructor.
        /// </summary>
        public CommonGraphics.CustomGLControl getGlControl()
        {
            return glControl;
        }

        private void InitForm()
        {
            // Settings must come first: WindowLayout reads the saved size and state, and
            // GetLanguages reads the saved language.
            userSettings = userSettings.LoadSettings(userID, settingsFileName);

            WindowLayout();
            // LoadData shows the splash, fills materials and headTypes, sets the title and runs
            // GetLanguages. GetLanguages calls TranslateForm, which fills the combos and the help
            // menu from the loaded datafile.
            LoadData();
            SetLanguagesMenu();
            // The GL control must exist before InitialState, because UpdateGuiInputs ends with
            // glControl.Invalidate.
            Graphics3DInit();
            InitializeLogos();
            InitialState();
            // Runs after LoadData so that the first menu entry can show the title it set.
            buildInfoMenu();

            // The splash opened in LoadData stays up through the whole startup and is closed here,
            // together with the wait cursor set there.
            winSplash.Close();
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        private void LoadData()
        {
            ScrewsSQLiteData.LoadData(Helper.Helper.unpackDirectory);
            winSplash = new Splash(this.ScrewsSQLiteData.SplashImage);
            Mouse.OverrideCursor = Cursors.Wait;
            // A missing datafile closes the splash, shows a message and ends the process with exit
            // code -1. No window is shown in that case.
            winSplash.Show();

            // The file name is appended without a separator, so unpackDirectory must already end
            // in one.
            if (File.Exists(Helper.Helper.unpackDirectory + "wcpdatafile.mdb"))
            {
                this.ScrewsMDBData = new Datafile();
                this.ScrewsMDBData.LoadData(Helper.Helper.unpackDirectory + "wcpdatafile.mdb");
            }
            else
            {
                winSplash.Close();
                MessageBox.Show("Datafile not found");
                System.Environment.Exit(-1);
            }

            // Head types of the datafile's screws, and the timber materials of its four libraries
            foreach (Dowel dowel in ScrewsMDBData.dowels)
            {
                // Keeps the first entry for each head ID. For example, screws with head IDs 2, 1,
                // 2, 3 give headTypes [2, 1, 3].
                if (!headTypes.Exists(x => x.ID == dowel.Screws_type_Head.ID))
                {
                    headTypes.Add(dowel.Screws_type_Head);
                }
            }
            // The libraries are appended in the order plywood, solid, glulam, LVL, and that order
            // is the order the material combos show.
            foreach (Lib_W_PLY plywood in ScrewsMDBData.materials.Lib_W_PLY)
            {
                materials.Add(new SCREWS.Project.Material { ID = plywood.ID, category = MaterialCategory.PLYWOOD, name = plywood.Mat, rho_k = plywood.rho_k });
            }
            foreach (Lib_W_SO solid in ScrewsMDBData.materials.Lib_W_SO)
            {
                materials.Add(new SCREWS.Project.Material { ID = solid.ID, category = MaterialCategory.SOLID, name = solid.Mat, rho_k = solid.rho_k });
            }
            foreach (Lib_W_GL glulam in ScrewsMDBData.materials.Lib_W_GL)
            {
                materials.Add(new SCREWS.Project.Material { ID = glulam.ID, category = MaterialCategory.GLULAM, name = glulam.Mat, rho_k = glulam.rho_k });
            }
            foreach (Lib_W_LVL lvl in ScrewsMDBData.materials.Lib_W_LVL)
            {
                materials.Add(new SCREWS.Project.Material { ID = lvl.ID, category = MaterialCategory.LVL, name = lvl.Mat, rho_k = lvl.rho_k });
            }
            // Both combos share the same list instance, so an index found in materials is valid
            // for either combo.
            cmbMMmaterial.ItemsSource = materials;
            cmbSMmaterial.ItemsSource = materials;

            SetProgramTitle("");
            GetLanguages();
        }

        private void SetProgramTitle(string projectName)
        {
            // With no project name, the title is the bare program name. With "beam.screws" it
            // becomes the program name followed by " - beam.screws".
            this.Title = projectName.Length == 0 ? ScrewsSQLiteData.SCREWS_name : ScrewsSQLiteData.SCREWS_name + " - " + projectName;
        }

        private void InitializeLogos()
        {
            // The camera bitmap is put through ImageBackgroundPolish and converted to a WPF
            // BitmapImage before it becomes the button's brush.
            btnTakeScreen.Background = new ImageBrush(Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(SCREWS.Properties.Resources.camera1)));
            imgCompanyLogo.Source = Helper.Helper.byteToBitmapImage(ScrewsSQLiteData.SCREWSlogo);

            // The icon is extracted into the unpack folder only when it is missing, then loaded
            // from there through an absolute URI. This means unpackDirectory must be an absolute
            // path.
            if (!File.Exists(Helper.Helper.unpackDirectory + "SCREWicon.ico"))
            {
                Helper.Helper.ExtractIcon("SCREW");
            }
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "SCREWicon.ico", UriKind.Absolute));
        }

        // A first start has no saved layout (size 0): the window keeps the size of its markup, centred
        private void WindowLayout()
        {
            // The saved window state is applied even on a first start, before the size check.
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

        private void SaveWindowLayout()
        {
            // The double sizes and positions are truncated to whole pixels to fit System.Drawing
            // types.
            this.userSettings.FormSize = new System.Drawing.Size((int)this.Width, (int)this.Height);
            this.userSettings.FormLocation = new System.Drawing.Point((int)this.Left, (int)this.Top);
            this.userSettings.FormState = this.WindowState;
        }

        private void SCREWS_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With unsaved changes, ConfirmExit decides. A false result cancels the close, and
            // nothing is saved or shut down.
            if (!this.isAlreadySaved && !ConfirmExit())
            {
                e.Cancel = true;
                return;
            }
            SaveWindowLayout();
            userSettings.SaveSettings(userID, settingsFileName);
            // In automatic mode the whole application ends. Otherwise only the related windows
            // found by CloseSuite are closed.
            if (isAutomatic)
            {
                Application.Current.Shutdown();
            }
            else
            {
                CloseSuite();
            }
        }

        private void CloseSuite()
        {
            foreach (Window window in Application.Current.Windows)
            {
                // Only windows whose Name contains "SCREWS" are closed, and the one named
                // "SCREWSHome" is kept. Windows with any other name stay open.
                if (window.Name.Contains("SCREWS") && !window.Name.Equals("SCREWSHome"))
                {
                    window.Close();
                }
            }
        }

        private bool ConfirmExit()
        {
            // Yes closes only if the save dialog ends with OK. No closes without saving. Cancel,
            // or dismissing the box, keeps the window open.
            var result = MessageBox.Show(Helper.Helper.getWords("894"), Helper.Helper.getWords("0114"), MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    return OpenSaveFileDialog() == System.Windows.Forms.DialogResult.OK;
                case MessageBoxResult.No:
                    return true;
                default:
                    return false;
            }
        }

        #region Languages
        private void GetLanguages()
        {
            languages = CommonData.Language.GetAll(Helper.Helper.unpackDirectory);
            // The saved language is used when it is still in the list. Otherwise the settings'
            // default language ID is used.
            if (languages.Exists(x => x.ID == userSettings.savedLanguage))
            {
                selectedLanguage = languages.SingleOrDefault(x => x.ID == userSettings.savedLanguage);
            }
            else
            {
                selectedLanguage = languages.SingleOrDefault(x => x.ID == userSettings.defaultLanguage);
            }
            // Loads the texts of the "screw" set from the language database and hands them to
            // Helper, where getWords looks up every caption.
            Helper.Helper.UpdateLangSetting(selectedLanguage, CommonData.LanguageText.GetAll(Helper.Helper.unpackDirectory + "\\galdavo_language.mdb", "screw"), isDebug);
            TranslateForm();
        }

        private void SetLanguagesMenu()
        {
            mnuLanguages.Items.Clear();
            // Only languages with Screws_abilitation equal to 1 get a menu entry. The Language
            // object rides in Tag so the click handler can read it back.
            foreach (Language language in languages.Where(x => x.Screws_abilitation == 1))
            {
                MenuItem mnuItem = new MenuItem();
                mnuItem.Header = language.Name;
                mnuItem.Tag = language;
                mnuItem.Foreground = Brushes.Black;
                mnuItem.Click += new RoutedEventHandler(mnuLanguages_Click);
                mnuItem.Icon = new Image { Source = Helper.Helper.byteToBitmapImage(language.Flag) };
                mnuLanguages.Items.Add(mnuItem);
            }
            UpdateMnuLanguageBorder();
        }

        private void mnuLanguages_Click(object sender, RoutedEventArgs e)
        {
            selectedLanguage = (Language)((MenuItem)sender).Tag;
            // Reuses the text table already held in Helper.words, so switching language does not
            // read the language database again.
            Helper.Helper.UpdateLangSetting(selectedLanguage, Helper.Helper.words, this.isDebug);
            TranslateForm();
            // The choice is saved at once, so the next start opens in this language even if the
            // project is never saved.
            userSettings.savedLanguage = selectedLanguage.ID;
            userSettings.SaveSettings(userID, settingsFileName);
            UpdateMnuLanguageBorder();
        }

        private void UpdateMnuLanguageBorder()
        {
            foreach (MenuItem mnu in mnuLanguages.Items)
            {
                // The selected language gets a 2-pixel light blue border, and all others get a
                // transparent 0-pixel border.
                bool selected = ((Language)mnu.Tag).ID == selectedLanguage.ID;
                mnu.BorderBrush = selected ? Brushes.LightBlue : Brushes.Transparent;
                mnu.BorderThickness = new Thickness(selected ? 2 : 0);
            }
        }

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
            tabScrews.Header = Helper.Helper.getWords("0043");
            tabLoads.Header = Helper.Helper.getWords("0169");

            lblConnectionType.Content = Helper.Helper.getWords("0013");
            lblMainMember.Content = Helper.Helper.getWords("0016");
            lblSecondMember.Content = Helper.Helper.getWords("0018");
            // The main and second member labels share one text each, so the same word is assigned
            // to both.
            lblMMwidth.Content = lblSMwidth.Content = Helper.Helper.getWords("0060");
            lblMMheight.Content = lblSMheight.Content = Helper.Helper.getWords("0080");
            lblMMangle.Content = lblSMangle.Content = Helper.Helper.getWords("0057");
            lblMMmaterial.Content = lblSMmaterial.Content = Helper.Helper.getWords("0062");

            lblHeadType.Content = Helper.Helper.getWords("0140");
            chkWasher.Content = Helper.Helper.getWords("0673");
            chkPredrill.Content = Helper.Helper.getWords("983");
            chkRopeEffect.Content = Helper.Helper.getWords("0183");
            lblNpar.Content = Helper.Helper.getWords("0133");
            lblSpar.Content = Helper.Helper.getWords("0050");
            lblNper.Content = Helper.Helper.getWords("0134");
            lblSper.Content = Helper.Helper.getWords("0049");

            lblPermanent.Content = Helper.Helper.getWords("0063");
            lblVariable.Content = Helper.Helper.getWords("0064");
            lblServiceClass.Content = Helper.Helper.getWords("0042");
            lblLoadDuration.Content = Helper.Helper.getWords("0026");

            // The lists follow the enums' order: the selection handler casts the index
            loading = true;
            // Replacing ItemsSource clears the selection, so each index is saved first and
            // restored afterwards. With loading set, this does not mark the project unsaved or
            // rewrite the model.
            int index = cmbConnectionType.SelectedIndex;
            cmbConnectionType.ItemsSource = new string[] { Helper.Helper.getWords("0044"), Helper.Helper.getWords("0045") };
            cmbConnectionType.SelectedIndex = index;
            index = cmbLoadDuration.SelectedIndex;
            cmbLoadDuration.ItemsSource = new string[] { Helper.Helper.getWords("0074"), Helper.Helper.getWords("0073"), Helper.Helper.getWords("0072"), Helper.Helper.getWords("0071"), Helper.Helper.getWords("0070") };
            cmbLoadDuration.SelectedIndex = index;
            index = cmbHeadType.SelectedIndex;
            // Head type names come from the datafile objects, not from the word table, so the list
            // is rebuilt only to keep its index in step with the other combos.
            cmbHeadType.ItemsSource = headTypes.Select(x => x.GetName()).ToList();
            cmbHeadType.SelectedIndex = index;
            index = cmbServiceClass.SelectedIndex;
            // The service classes are 1, 2 and 3, so the combo index is the class minus 1. For
            // example, class 2 is index 1.
            cmbServiceClass.ItemsSource = new int[] { 1, 2, 3 };
            cmbServiceClass.SelectedIndex = index;
            loading = false;

            // The help menu is rebuilt here so that its entries take the new language.
            buildHelpMenu();
        }
        #endregion

        #region Project data
        private void InitialState()
        {
            // A fresh model replaces the old one entirely, so New discards every earlier input and
            // dialog value.
            projectData = new SCREWS.Project.Base();
            SetInputElements();
            UpdateGuiInputs();
            // Set last, because SetInputElements ends in UpdateSelectionData, which clears the
            // flag.
            isAlreadySaved = true;
        }

        /// <summary>
        /// Model to combos and check boxes; a material or head type the lists do not hold selects the first entry.
        /// </summary>
        private void SetInputElements()
        {
            // Suppresses the handlers while each combo is set. Otherwise every single assignment
            // would write a partly updated selection back into the model.
            loading = true;
            cmbConnectionType.SelectedIndex = (int)projectData.connectionType;
            // For example, service class 3 selects index 2.
            cmbServiceClass.SelectedIndex = projectData.loads.serviceClass - 1;
            cmbLoadDuration.SelectedIndex = (int)projectData.loads.duration;
            cmbHeadType.SelectedIndex = Math.Max(0, headTypes.FindIndex(x => x.ID == projectData.fastener.type_id));
            // Matches on ID and category, because the same ID can appear in two libraries.
            cmbMMmaterial.SelectedIndex = Math.Max(0, materials.FindIndex(x => x.ID == projectData.projectArea.mainMember.material.ID && x.category == projectData.projectArea.mainMember.material.category));
            cmbSMmaterial.SelectedIndex = Math.Max(0, materials.FindIndex(x => x.ID == projectData.projectArea.secondMember.material.ID && x.category == projectData.projectArea.secondMember.material.category));
            chkWasher.IsChecked = projectData.fastener.washer;
            chkPredrill.IsChecked = projectData.fastener.predrill;
            chkRopeEffect.IsChecked = projectData.ropeEffect;
            loading = false;
            // Reads the controls back into the model so that it matches what is shown. For
            // example, a material that was not found and fell back to the first entry is now
            // stored as that first material.
            UpdateSelectionData();
        }

        private void UpdateSelectionData()
        {
            // Each combo is written only when it has a selection (index 0 or more). A combo with
            // no selection leaves the model's value as it is.
            if (cmbConnectionType.SelectedIndex >= 0)
            {
                projectData.connectionType = (ConnectionType)cmbConnectionType.SelectedIndex;
            }
            if (cmbServiceClass.SelectedIndex >= 0)
            {
                projectData.loads.serviceClass = cmbServiceClass.SelectedIndex + 1;
            }
            if (cmbLoadDuration.SelectedIndex >= 0)
            {
                projectData.loads.duration = (LoadDuration)cmbLoadDuration.SelectedIndex;
            }
            if (cmbHeadType.SelectedIndex >= 0)
            {
                // The head type IDs 1-4 of the datafile are the TypeHead values
                projectData.fastener.type_id = headTypes[cmbHeadType.SelectedIndex].ID;
                // A datafile ID outside TypeHead still sets type_id, but it leaves headType at its
                // previous value.
                if (Enum.IsDefined(typeof(TypeHead), projectData.fastener.type_id))
                {
                    projectData.fastener.headType = (TypeHead)projectData.fastener.type_id;
                }
            }
            if (cmbMMmaterial.SelectedItem != null)
            {
                // Stores a new Material built from the selected entry rather than the list item
                // itself.
                projectData.projectArea.mainMember.material = new SCREWS.Project.Material((SCREWS.Project.Material)cmbMMmaterial.SelectedItem);
            }
            if (cmbSMmaterial.SelectedItem != null)
            {
                projectData.projectArea.secondMember.material = new SCREWS.Project.Material((SCREWS.Project.Material)cmbSMmaterial.SelectedItem);
            }
            // An indeterminate (null) check box state counts as false.
            projectData.fastener.washer = chkWasher.IsChecked == true;
            projectData.fastener.predrill = chkPredrill.IsChecked == true;
            projectData.ropeEffect = chkRopeEffect.IsChecked == true;
            isAlreadySaved = false;
        }

        private void UpdateGuiInputs()
        {
            // Values are formatted with the current culture, the same culture that double.Parse in
            // UpdateProjectData uses when reading them back.
            txtMMwidth.Text = projectData.projectArea.mainMember.width.ToString();
            txtMMheight.Text = projectData.projectArea.mainMember.height.ToString();
            txtMMangle.Text = projectData.projectArea.mainMember.loadAngle.ToString();
            txtSMwidth.Text = projectData.projectArea.secondMember.width.ToString();
            txtSMheight.Text = projectData.projectArea.secondMember.height.ToString();
            txtSMangle.Text = projectData.projectArea.secondMember.loadAngle.ToString();
            txtNpar.Text = projectData.projectArea.npar.ToString();
            txtSpar.Text = projectData.projectArea.spar.ToString();
            txtNper.Text = projectData.projectArea.nper.ToString();
            txtSper.Text = projectData.projectArea.sper.ToString();
            txtPermanent.Text = projectData.loads.permanentLoad.ToString();
            txtVariable.Text = projectData.loads.variableLoad.ToString();
            // The paint handler rebuilds the scene from projectData, so invalidating is all that
            // is needed to show the new values.
            glControl.Invalidate();
        }

        /// <summary>
        /// Text boxes to model (the key filters let only numbers through; an empty box is 0), then back to the boxes.
        /// </summary>
        private void UpdateProjectData()
        {
            // Every box is re-read on each call, not just the one that changed. Each box must hold
            // text that parses in the current culture.
            projectData.projectArea.mainMember.width = double.Parse(txtMMwidth.Text);
            projectData.projectArea.mainMember.height = double.Parse(txtMMheight.Text);
            projectData.projectArea.mainMember.loadAngle = double.Parse(txtMMangle.Text);
            projectData.projectArea.secondMember.width = double.Parse(txtSMwidth.Text);
            projectData.projectArea.secondMember.height = double.Parse(txtSMheight.Text);
            projectData.projectArea.secondMember.loadAngle = double.Parse(txtSMangle.Text);
            // The counts are parsed as int, while the spacings are parsed as double.
            projectData.projectArea.npar = int.Parse(txtNpar.Text);
            projectData.projectArea.spar = double.Parse(txtSpar.Text);
            projectData.projectArea.nper = int.Parse(txtNper.Text);
            projectData.projectArea.sper = double.Parse(txtSper.Text);
            projectData.loads.permanentLoad = double.Parse(txtPermanent.Text);
            projectData.loads.variableLoad = double.Parse(txtVariable.Text);
            isAlreadySaved = false;
            // Writing the parsed values back normalises the boxes. For example, "007" is shown as
            // "7".
            UpdateGuiInputs();
        }

        private void cmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null && !loading)
            {
                UpdateSelectionData();
                // A selection change only needs a redraw; the text boxes are not re-read.
                glControl.Invalidate();
            }
        }

        private void chk_Checked(object sender, RoutedEventArgs e)
        {
            if (projectData != null && !loading)
            {
                UpdateSelectionData();
                glControl.Invalidate();
            }
        }

        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // An emptied box is set to "0" before parsing, so an empty box is stored as 0.
            if (textBox.Text.Equals(""))
            {
                textBox.Text = "0";
            }
            UpdateProjectData();
        }

        private void txtInteger_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Enter commits the inputs the same way leaving the box does.
            if (e.Key == Key.Enter)
            {
                if (textBox.Text.Equals(""))
                    textBox.Text = "0";
                UpdateProjectData();
            }
            else if (e.Key != Key.Tab)
            {
                Helper.Helper.IsNumber(e);
                Helper.Helper.IsComma(e);
                // The 5-character limit is checked only when no text is selected, because a typed
                // key then replaces the selection instead of adding to it.
                if (textBox.SelectedText.Length <= 0)
                {
                    Helper.Helper.CheckStringLength(e, textBox.Text, 5);
                }
            }
        }

        private void txtDecimal_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (e.Key == Key.Enter)
            {
                if (textBox.Text.Equals(""))
                    textBox.Text = "0";
                UpdateProjectData();
            }
            else if (e.Key != Key.Tab)
            {
                Helper.Helper.IsNumber(e);
                // The caret is saved first because assigning Text resets it. A separator key then
                // puts it one place further. For example, with the caret at 2 in "12", it goes to
                // 3.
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
        #endregion

        private void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            // The text boxes are committed first, so the calculation uses what is on screen even
            // if the last box never lost focus.
            UpdateProjectData();
            if (DoCalc.DoCalculation(projectData, progressBar, ScrewsMDBData))
            {
                // The results are read from DoCalc.resDataView after a successful run. A false
                // result opens no window and leaves the progress bar as it is.
                winOutputGrid = new OutputGrid(DoCalc.resDataView, projectData, ScrewsMDBData, ScrewsSQLiteData, this, selectedLanguage, datafileversion, graphics);
                progressBar.Value = 0;
                winOutputGrid.Show();
            }
        }

        private void btnTakeScreen_Click(object sender, RoutedEventArgs e)
        {
            string screenPath = userSettings.savePath;
            // A missing save folder is reported, and then the image goes to the user's Personal
            // folder instead.
            if (!Directory.Exists(screenPath))
            {
                System.Windows.Forms.MessageBox.Show(Helper.Helper.getWords("0220") + " " + screenPath, Helper.Helper.getWords("0219"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                screenPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            try
            {
                // The file name is the current time as yyyyMMddHHmmss. The fixed 2200 and 1800 are
                // passed along with the control's current size.
                graphics.TakeScreen(2200, 1800, glControl.Width, glControl.Height, true, screenPath, DateTime.Now.ToString("yyyyMMddHHmmss"), projectData);
                MessageBox.Show(Helper.Helper.getWords("0218") + " " + screenPath);
            }
            catch (Exception ex)
            {
                // Any failure is shown in full as the exception text, and no confirmation message
                // appears.
                MessageBox.Show(ex.ToString());
            }
        }

        private void Screws_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (glControl != null)
            {
                glControl.Invalidate();
            }
        }

        #region 3D Graphics
        private void Graphics3DInit()
        {
            // The handlers are attached before the control is handed to the host, so no event
            // raised once the host creates and shows it is missed.
            glControl = new CommonGraphics.CustomGLControl();
            glControl.Load += glControl_Load;
            glControl.Paint += glControl_Paint;
            glControl.MouseMove += glControl_MouseMove;
            glControl.Resize += glControl_Resize;
            glControl.MouseWheel += glControl_MouseWheel;
            glControl.MouseDown += glControl_MouseDown;
            glControl.MouseUp += glControl_MouseUp;
            winFormHost.Child = glControl;
        }

        private void glControl_Load(object sender, EventArgs e)
        {
            // The control's context must be current before any GL call in graphics.load or
            // SetupViewport.
            glControl.MakeCurrent();
            graphics.load();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            // The info menu is rebuilt after graphics.load, so the OpenGL entry can appear once
            // graphics reports a non-empty version.
            buildInfoMenu();
            glControl.Invalidate();
        }

        private void glControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            glControl.MakeCurrent();
            graphics.clear();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            // The scene is rebuilt from projectData on every paint, with the camera passed by ref,
            // so model changes need only an Invalidate.
            graphics.scene.Updatescene(projectData, ref graphics.camera);
            graphics.paint();
            glControl.SwapBuffers();
        }

        private void glControl_Resize(object sender, EventArgs e)
        {
            glControl.MakeCurrent();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }

        private void glControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Marks the drag as ended. The next MouseDown then takes a fresh start position, and
            // MouseMove ignores movement until then.
            graphics.mouseup = true;
            glControl.Invalidate();
        }

        private void glControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // The right button resets the camera. A left or right press also records the drag
                // start below.
                graphics.camera.ResetCamera();
            }
            if (graphics.mouseup)
            {
                // The start is recorded only when coming from a released state, then mouseup is
                // cleared so that MouseMove starts rotating from here.
                graphics._mouseStartX = e.X;
                graphics._mouseStartY = e.Y;
            }
            graphics.mouseup = false;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // A left press on a value label opens the popup at the pointer; a non-empty value goes
                // into the label's text box and the project is updated and redrawn.
                CommonGraphics.Label pickingLabel = graphics.scene.clickOnLabel(e.X, glControl.Size.Height - e.Y,
                    graphics.camera.cameraMatrix, graphics.projection, glControl.Size.Width, glControl.Size.Height);
                // Null means the press hit no label. The scene was given a Y flipped to a
                // bottom-left origin: for example, a 600-pixel-high control and e.Y 100 give 500.
                if (pickingLabel != null)
                {
                    // The popup is placed at the screen position, unlike e.X and e.Y, which are
                    // relative to the control.
                    System.Drawing.Point point = System.Windows.Forms.Control.MousePosition;
                    CommonGraphics.WinLabel pickingPopup = new CommonGraphics.WinLabel(point.X, point.Y, pickingLabel.label, false);
                    pickingPopup.ShowDialog();
                    if (pickingPopup.value.Length > 0) UpdateDataFromLabel(pickingLabel.name, pickingPopup.value);
                }
            }
        }

        private void UpdateDataFromLabel(string name, string value)
        {
            // The names ending in 1 map to the main member and those ending in 2 to the second
            // member. An unknown name changes no box, but the model is still re-read from all
            // boxes.
            switch (name)
            {
                case "lblWidth1":
                    txtMMwidth.Text = value;
                    break;

                case "lblWidth2":
                    txtSMwidth.Text = value;
                    break;

                case "lblHeight1":
                    txtMMheight.Text = value;
                    break;

                case "lblHeight2":
                    txtSMheight.Text = value;
                    break;

                case "lblFperm":
                    txtPermanent.Text = value;
                    break;

                case "lblFvar":
                    txtVariable.Text = value;
                    break;
            }

            UpdateProjectData();
        }

        private void glControl_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A positive delta moves the camera with code 5 and a negative one with code 6, one
            // step each. A zero delta moves nothing, but the view is still set up and redrawn.
            if (e.Delta > 0) graphics.camera.MoveCamera(5, 1);
            if (e.Delta < 0) graphics.camera.MoveCamera(6, 1);

            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }

        private void glControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Nothing moves when the pointer has not moved or when no drag has started since
                // the last MouseUp.
                if (e.X == graphics._mouseStartX && e.Y == graphics._mouseStartY || graphics.mouseup) return;

                // Horizontal steps follow the distance, capped at 8. For example, 20 pixels to the
                // right gives MoveCamera(3, 8) and 3 pixels gives MoveCamera(3, 3). Vertical moves
                // always use step 2.
                int cameraStep = Math.Min(Math.Abs(e.X - graphics._mouseStartX), 8);
                if (e.X > graphics._mouseStartX) graphics.camera.MoveCamera(3, cameraStep);
                if (e.X < graphics._mouseStartX) graphics.camera.MoveCamera(4, cameraStep);
                if (e.Y < graphics._mouseStartY) graphics.camera.MoveCamera(2, 2);
                if (e.Y > graphics._mouseStartY) graphics.camera.MoveCamera(1, 2);
            }

            // The start is updated on every move, with or without a button held, so each step is
            // measured from the previous event.
            graphics._mouseStartX = e.X;
            graphics._mouseStartY = e.Y;

            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }
        #endregion

        #region Menu
        private void mnuNew_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(Helper.Helper.getWords("0222"), Helper.Helper.getWords("0221"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // The path is cleared before InitialState so that a later save asks for a new file
                // instead of overwriting the old one.
                ProjectFilePath = "";
                InitialState();
                SetProgramTitle("");
            }
        }

        private void mnuOpen_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.InitialDirectory = userSettings.savePath;
            openFileDialog.Filter = "SCREWS " + Helper.Helper.getWords("851") + " (*.screws)|*.screws";
            openFileDialog.Title = Helper.Helper.getWords("847");

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Load fills the existing model. On a false result, the path, controls, title and
                // saved flag all stay unchanged.
                if (projectData.Load(openFileDialog.FileName))
                {
                    ProjectFilePath = openFileDialog.FileName;
                    SetInputElements();
                    UpdateGuiInputs();
                    // Set after SetInputElements, which clears the flag through
                    // UpdateSelectionData.
                    isAlreadySaved = true;
                    SetProgramTitle(Path.GetFileName(ProjectFilePath));
                }
            }
        }

        private System.Windows.Forms.DialogResult OpenSaveFileDialog()
        {
            // Commits the text boxes first, so the saved file matches the screen.
            UpdateProjectData();
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.InitialDirectory = userSettings.savePath;
            saveFileDialog.Filter = "SCREWS " + Helper.Helper.getWords("895") + " (*.screws)|*.screws";
            saveFileDialog.Title = Helper.Helper.getWords("868");
            // A project that already has a file opens the dialog on that file's folder and name
            // instead of savePath.
            if (ProjectFilePath != "")
            {
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(ProjectFilePath);
                saveFileDialog.FileName = Path.GetFileName(ProjectFilePath);
            }
            System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen folder becomes the default for later open and save dialogs and is
                // saved with the settings right away.
                userSettings.savePath = Path.GetDirectoryName(saveFileDialog.FileName);
                userSettings.SaveSettings(userID, settingsFileName);
                ProjectFilePath = saveFileDialog.FileName;
                // The extension is added when missing. For example, "beam" is saved as
                // "beam.screws".
                if (!ProjectFilePath.EndsWith(".screws"))
                {
                    ProjectFilePath = ProjectFilePath + ".screws";
                }
                projectData.Save(ProjectFilePath);
                SetProgramTitle(Path.GetFileName(ProjectFilePath));
            }
            saveFileDialog.Dispose();
            // The result is returned so that ConfirmExit and mnuSave can act on OK. The saved flag
            // itself is set by mnuSave.
            return result;
        }

        private void mnuSave_Click(object sender, RoutedEventArgs e)
        {
            if (OpenSaveFileDialog() == System.Windows.Forms.DialogResult.OK)
            {
                isAlreadySaved = true;
            }
        }

        private void mnuExit_Click(object sender, RoutedEventArgs e)
        {
            // Closing goes through SCREWS_Closing, so unsaved changes are confirmed there as well.
            Close();
        }

        private void mnuProjectData_Click(object sender, RoutedEventArgs e)
        {
            winProjectNote = new ProjectNote(projectData.projectNote, this);
            winProjectNote.ShowDialog();
            // After the dialog closes, the model receives a new ProjectNote built from the
            // dialog's projectNote.
            projectData.projectNote = new SCREWS.Project.ProjectNote(winProjectNote.projectNote);
        }

        private void mnuSafetyFactors_Click(object sender, RoutedEventArgs e)
        {
            winPartialSafetyFactors = new PartialSafetyFactors(projectData.loads.partialSafetyFactors, this);
            winPartialSafetyFactors.ShowDialog();
            // After the dialog closes, the model takes new factors built from the dialog's
            // safetyFactors field.
            projectData.loads.partialSafetyFactors = new SCREWS.Project.PartialSafetyFactors(winPartialSafetyFactors.safetyFactors);
        }

        private void mnuGammaMc_Click(object sender, RoutedEventArgs e)
        {
            winGammaFactors = new GammaFactors(projectData.loads.gammaFactors, this);
            winGammaFactors.ShowDialog();
            // After the dialog closes, the model takes new gamma factors built from the dialog's
            // gammaFactors field.
            projectData.loads.gammaFactors = new SCREWS.Project.GammaFactors(winGammaFactors.gammaFactors);
        }

        private void buildInfoMenu()
        {
            // The menu is cleared first because it is built at startup and again when the GL
            // control loads.
            mnuInfo.Items.Clear();
            mnuInfo.Items.Add(new MenuItem { Header = this.Title });
            mnuInfo.Items.Add(new Separator());
            mnuInfo.Items.Add(new MenuItem { Header = "Core engine " + System.Windows.Forms.Application.ProductVersion });

            // The datafile version is the name of the wcpdatafile-<a>-<b>-<c>.zip beside the unpack folder or the program
            string[] dirs = Directory.GetFiles(Directory.GetParent(Directory.GetParent(Helper.Helper.unpackDirectory).ToString()).ToString());
            string datafilename = Array.Find(dirs, file => Path.GetFileName(file).ToLower().StartsWith("wcpdatafile-") && file.ToLower().EndsWith(".zip"));
            if (datafilename == null)
            {
                dirs = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory);
                datafilename = Array.Find(dirs, file => Path.GetFileName(file).ToLower().StartsWith("wcpdatafile-") && file.ToLower().EndsWith(".zip"));
            }
            if (datafilename != null)
            {
                // For example, a file named wcpdatafile-4-1-0.zip gives the entry "Database engine
                // 4.1.0".
                datafileversion = Path.GetFileName(datafilename.Replace("wcpdatafile-", "Database engine ").Replace(".zip", "").Replace("-", "."));
                mnuInfo.Items.Add(new MenuItem { Header = datafileversion });
            }

            foreach (FileInfo f in new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).GetFiles("SCREWS.*.dll"))
            {
                // For example, SCREWS.Calc.dll becomes "Calc engine" followed by its product
                // version.
                string dllname = f.Name.Substring("SCREWS.".Length).Replace(".dll", "") + " engine " + FileVersionInfo.GetVersionInfo(f.FullName).ProductVersion;
                // Empty files and names containing "Project" get no entry.
                if (f.Length != 0 && !dllname.Contains("Project"))
                {
                    mnuInfo.Items.Add(new MenuItem { Header = dllname });
                }
            }
            if (graphics.openGLversion.Length > 0)
            {
                mnuInfo.Items.Add(new MenuItem { Header = "OpenGL " + graphics.openGLversion });
            }
        }

        private void buildHelpMenu()
        {
            mnuHelp.Items.Clear();
            // Only help items flagged for Screws are listed. Each caption is the word whose ID is
            // the item's WordID padded to four digits, so 42 gives "0042".
            foreach (HelpItems item in ScrewsMDBData.helpItems.Where(x => x.Screws))
            {
                MenuItem mnu = new MenuItem();
                mnu.Header = Helper.Helper.getWords(item.WordID.ToString("D4"));
                mnu.Foreground = Brushes.Black;
                mnu.Tag = item.WordID;
                // The handler reads the code back from Tag, so each entry opens the file for its
                // own WordID in the current language.
                mnu.Click += (s, e) => OpenHelpfile(((int)((MenuItem)s).Tag).ToString("D4"));
                mnuHelp.Items.Add(mnu);
            }
        }

        /// <summary>
        /// Help files are named by language ID and help code in the unpack folder: language 2 and code 0042 give 2-0042.pdf.
        /// </summary>
        public void OpenHelpfile(string helpfile)
        {
            string filename = Helper.Helper.unpackDirectory + "\\" + string.Format("{0}-{1}", selectedLanguage.ID, helpfile) + ".pdf";
            if (File.Exists(filename))
            {
                // Shell execute opens the PDF in whichever program the system associates with it.
                Process.Start(new ProcessStartInfo(filename) { UseShellExecute = true });
            }
            else
            {
                // A missing file only shows a message that names the current language.
                MessageBox.Show("No helpfile for " + selectedLanguage.Name + " exists");
            }
        }
        #endregion
    }
}
