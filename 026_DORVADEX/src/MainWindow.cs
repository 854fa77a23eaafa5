/*
 * Hosts the main window of a calculator that checks screw products against a project's members,
 * loads and screw layout, in one of three modes given by the program string MRC, RES or SLS.
 * StartProgram loads the SQLiteData store, the material and product data from wcpdatafile.mdb and
 * the language texts, then builds the form for the mode and runs a first calculation. Every edit
 * follows one path: text boxes and combos are parsed and range-checked into projectData,
 * UpdateGuiInputs writes the accepted values back, StartCalc runs DoCalc over the product list,
 * and UpdateGuiOuput sorts the results into three grids. Picking a result row passes its product
 * and screw positions to the OpenGL view, and can open a document or build a PDF report through
 * PdfEngine.exe. The loading flag must be set while a saved project is pushed into the combos, so
 * the chained selection handlers restore saved items instead of picking first items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CalculatorHelper;
using CommonData;
using CommonGraphics;
using Helper;
using MRC.Pdf;
using Newtonsoft.Json;
using OpenTK.Graphics.OpenGL;
using OutputManager;
using RES.Pdf;
using Settings;
using SLS.Pdf;
using GALDAVO.Data;
using GALDAVO.Splashscreen;
using DORVADEX.CalcClasses;
using DORVADEX.Graphics3D;
using DORVADEX.Project;
using Application = System.Windows.Forms.Application;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Size = System.Drawing.Size;

namespace DORVADEX
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, ICalculable
    {
        // Project objects ---------------------------
        private CustomGLControl glControl;

        /// <summary>
        /// Shared OpenGL state: camera, projection and scene, plus the drag bookkeeping
        /// (_mouseStartX, _mouseStartY and mouseup) that the glControl handlers read and update
        /// from one mouse event to the next.
        /// </summary>
        private BaseGraphics graphics = new BaseGraphics();

        /// <summary>
        /// Modal popup opened by a left press over a picked 3D label; when it returns a non-empty
        /// value, UpdateDataFromLabel routes that value into the matching text box.
        /// </summary>
        private CommonGraphics.WinLabel pickingPopup;
        /// <summary>
        /// Label under the cursor as found by scene.clickOnLabel; recomputed on every mouse move to
        /// choose the cursor shape and on every left press to decide whether to open the popup.
        /// </summary>
        private CommonGraphics.Label pickingLabel;

        /// <summary>
        /// Result rows sorted by UpdateGuiOuput; the three lists are rebuilt on every output
        /// refresh, and the grid selection handlers scan them to clear the previous row's selector
        /// arrow.
        /// </summary>
        private List<ResultDataViewDORVADEX> approvedList;
        private List<ResultDataViewDORVADEX> rejectedList;
        private List<ResultDataViewDORVADEX> unsuitableList;

        /// <summary>
        /// Set by a mouse press on a result-grid image and read by the grid selection handlers,
        /// which open a document for the clicked column only while it is true and then clear it, so
        /// each image click opens at most one document.
        /// </summary>
        private bool isPdf;

        /// <summary>
        /// True until the first Window_SizeChanged has run InputElementsPositions; the flag keeps
        /// the fixed pixel shifts from being applied again on later resizes.
        /// </summary>
        private bool starting = true;
        public string datafilename = "";
        /// <summary>
        /// Text shown in the info menu and copied into every PDF report; BuildInfoMenu derives it
        /// from the name of a datafile zip it finds, and it stays empty when none is found.
        /// </summary>
        private string datafileversion = "";

        public string ProjectFilePath = "";
        public string loadedProject = "";
        public bool precheckPassed = true;

        private int userID;
        /// <summary>
        /// Copied into Helper.Helper.unpackDirectory by LoadData; the datafile, language database,
        /// icons, document files and the report JSON are all located relative to that shared path.
        /// </summary>
        private string unpackDirectory;

        public string program;
        public bool isDebug;

        public Settings.Settings userSettings = new Settings.Settings();
        public string settingsFileName = "userSettings.json";
        public string launcherSettingsFileName = "GALDAVO_Launcher_Settings";

        public string txtChanged = "";
        /// <summary>
        /// True only while mnuNew_Click reruns StartProgram; it skips creating the splash, applying
        /// the saved window layout and wiring the handlers, all of which already exist from the
        /// first start.
        /// </summary>
        private bool restart = false;

        /// <summary>
        /// Set by StartProgram; StartCalc asks GetCalcDefiner for a new definer on every run rather
        /// than reading this field.
        /// </summary>
        public CalcDefiner calcDefiner;
        /// <summary>
        /// Every dowel, diameter and length combination in the datafile, built by
        /// GenerateProductList during LoadData and handed unchanged to each calculation.
        /// </summary>
        public List<Product> productList;

        public Language selectedLanguage = new Language();
        public List<Language> languages = new List<Language>();
        private List<LanguageView> availableLanguages = new List<LanguageView>();
        public List<LanguageText> languageText = new List<LanguageText>();

        /// <summary>
        /// Store for program names, logos, the splash image, the print logo and the modCont value
        /// read when the window closes.
        /// </summary>
        private SQLiteData sqliteDORVADEX;
        /// <summary>
        /// Material libraries and dowel catalogue loaded from wcpdatafile.mdb; the material combos
        /// bind straight to its lists, so their selected items are these library row objects.
        /// </summary>
        private Datafile mdbDORVADEX;

        /// <summary>
        /// Cleared by every UpdateProjectData and set by a successful Save; while it is true the
        /// close handler saves settings without asking to save the project.
        /// </summary>
        public bool isAlreadySaved;

        // Windows & preferences ---------------------
        public string settingsPath;

        public Splash winSplash;
        public LoadsPartialSafetyFactors winLoadsPartialSafetyFactors;
        public MaterialPartialSafetyFactors winMaterialPartialSafetyFactors;
        public ProjectNote winProjectNote;

        /// <summary>
        /// The one model the window edits; its program string decides which ProjectArea subclass
        /// the handlers cast projectArea to (ProjectAreaMRC, ProjectAreaRES or ProjectAreaSLS), so
        /// each cast holds only in its own mode.
        /// </summary>
        public BaseDORVADEX projectData = null;

        // 3D Coordinates -----------------------------
        private List<System.Drawing.Point> screwCoordinates, screwCoordinates2;
        /// <summary>
        /// Set by mnuOpen_Click around SetCombosAndChecks; while it is true the material and
        /// application-type handlers keep the loaded values instead of selecting first items or
        /// replacing member 1.
        /// </summary>
        public bool loading;
        /// <summary>
        /// Product of the last picked result row, drawn by the 3D scene; null until a row is picked
        /// and again after StartProgram.
        /// </summary>
        private ProductDORVADEX selectedProduct = null;
        /// <summary>
        /// Penetration length taken from the last SLS result that had result data; a row shown
        /// without a result leaves the previous value in place.
        /// </summary>
        private double installationDistance;

        /// <summary>
        /// Stores the user, unpack folder and mode before InitializeComponent, then lets
        /// StartProgram build everything else; StartProgram needs the named controls from
        /// InitializeComponent and every later step branches on the program string.
        /// </summary>
        public MainWindow(int user, string unpackDir, string prog)
        {
            userID = user;
            unpackDirectory = unpackDir;
            program = prog;

            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            StartProgram();
            
        }

        /// <summary>
        /// Creates a new GL control for the host each time the intro is dismissed. Handlers are
        /// attached before the control becomes the host's child, so the Load event that sets up the
        /// viewport is not missed. RES resets the camera to (0, 0, 18) here; the other modes keep
        /// the current camera.
        /// </summary>
        private void Initialize3DGraphics()
        {
            if (projectData.program == "RES")
            {
                graphics.camera.ResetCamera(0, 0, 18);
            }

            btnScreenshot.IsEnabled = true;

            glControl = new CustomGLControl();

            HandlersManager();

            winFormHost.Child = glControl;
        }

        /// <summary>
        /// Wires load, paint, resize and every mouse event of the current glControl; it runs once
        /// per new control, since a replaced control carries no handlers of its own.
        /// </summary>
        private void HandlersManager()
        {
            glControl.Load += glControl_Load;
            glControl.Paint += glControl_Paint;
            glControl.MouseMove += glControl_MouseMove;
            glControl.Resize += glControl_Resize;
            glControl.MouseWheel += glControl_MouseWheel;
            glControl.MouseDown += glControl_MouseDown;
            glControl.MouseUp += glControl_MouseUp;
        }

        /// <summary>
        /// Runs once the GL control exists: its context is made current before any GL call,
        /// graphics resources are loaded, the viewport is sized to the control and a first paint is
        /// requested.
        /// </summary>
        private void glControl_Load(object sender, EventArgs e)
        {
            glControl.MakeCurrent();

            graphics.load();

            graphics.SetupViewport(glControl.Width, glControl.Height);

            glControl.Invalidate();
        }

        /// <summary>
        /// Redraws everything on each paint. The scene is rebuilt from projectData, the selected
        /// product, both screw coordinate lists and the installation distance every time, so
        /// changing any of them needs only an Invalidate. The context is made current first because
        /// more than one GL control may have been created, and the buffers are swapped last to show
        /// the finished frame.
        /// </summary>
        private void glControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            glControl.MakeCurrent();

            graphics.clear();

            graphics.SetupViewport(glControl.Width, glControl.Height);

            graphics.scene.UpdateScene(projectData, ref graphics.camera, selectedProduct, screwCoordinates, screwCoordinates2, installationDistance);

            graphics.paint();

            glControl.SwapBuffers();
        }

        /// <summary>
        /// Marks the drag as over, so the next press records a fresh start point instead of
        /// continuing from the last move position.
        /// </summary>
        private void glControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            graphics.mouseup = true;
            glControl.Invalidate();
        }

        /// <summary>
        /// A right press resets the view: RES calls ResetCamera(0, 0, 18), other modes call
        /// MoveCamera with code 7 and step 1. For any button the press point becomes the drag
        /// origin only if the mouse was up, which gives MouseMove a fresh reference for the new
        /// drag.
        /// </summary>
        private void glControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (projectData.program == "RES")
                {
                    graphics.camera.ResetCamera(0, 0, 18);
                }
                else
                {
                    graphics.camera.MoveCamera(7, 1);
                }
            }

            if (graphics.mouseup)
            {
                graphics._mouseStartX = e.X;
                graphics._mouseStartY = e.Y;
            }

            graphics.mouseup = false;

            // A left press also tests for a label under the cursor. Y is flipped because WinForms
            // counts rows from the top while the picking call takes a bottom-origin Y: a
            // 600-pixel-high control pressed at Y 100 is tested at 500.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                pickingLabel = graphics.scene.clickOnLabel(e.X, glControl.Size.Height - e.Y,
                    graphics.camera.cameraMatrix, graphics.projection, glControl.Size.Width, glControl.Size.Height);

                if (pickingLabel != null)
                {
                    System.Drawing.Point point = System.Windows.Forms.Control.MousePosition;
                    // The popup opens at the screen cursor position and ShowDialog blocks until it
                    // closes, so its value is final when read below.
                    pickingPopup = new CommonGraphics.WinLabel(point.X, point.Y, pickingLabel.label, false);
                    pickingPopup.ShowDialog();

                    // Only a non-empty value is applied; an empty one leaves every input and the
                    // model untouched.
                    if (pickingPopup.value.Length > 0) UpdateDataFromLabel(pickingLabel.name, pickingPopup.value);
                }
            }
        }

        /// <summary>
        /// Copies a value typed in the 3D label popup into the text box mapped to that label name,
        /// then calls UpdateProjectData so the value goes through the same parsing and range checks
        /// as typed input; a rejected value is replaced in the box by the stored one. A name with
        /// no case changes no box but still runs a full update and calculation.
        /// </summary>
        private void UpdateDataFromLabel(string name, string value)
        {
            switch (name)
            {
                case "lblSLSWidth1":
                    txtSLSBase1.Text = value;
                    break;

                case "lblSLSHeight1":
                    txtSLSHeight1.Text = value;
                    break;

                case "lblSLSWidth2":
                    txtSLSBase2.Text = value;
                    break;

                case "lblSLSHeight2":
                    txtSLSHeight2.Text = value;
                    break;

                case "lblMRCWidth1":
                    txtMRCWidth1.Text = value;
                    break;

                case "lblMRCHeight1":
                    txtMRCWidth1.Text = value;
                    break;

                case "lblMRCDepth1":
                    txtMRCThickness1.Text = value;
                    break;

                case "lblMRCWidth3":
                    txtMRCWidth3.Text = value;
                    break;

                case "lblMRCHeight3":
                    txtMRCWidth3.Text = value;
                    break;

                case "lblMRCDepth3":
                    txtMRCThickness3.Text = value;
                    break;

                case "lblMRCHeight2":
                    txtMRCWidth2.Text = value;
                    break;

                case "lblMRCDepth2":
                    txtMRCThickness2.Text = value;
                    break;

                case "lblMRCwidth2":
                    txtMRCWidth2.Text = value;
                    break;

                case "lblRESHeight1":
                    txtRESBase1.Text = value;
                    break;

                case "lblRESDepth1":
                    txtRESHeight1.Text = value;
                    break;

                case "lblRESWidth2":
                    txtRESOverhangLength.Text = value;
                    break;

                case "lblRESHeight2":
                    txtRESBase1.Text = value;
                    break;

                case "lblRESsupportWidth":
                    txtSupportLength.Text = value;
                    break;

                case "lblRESsupportHeight":
                    txtSupportBase.Text = value;
                    break;

                case "lblRESsupportDepth":
                    txtSupportHeight.Text = value;
                    break;
            }

            UpdateProjectData();
        }

        /// <summary>
        /// The sign of the wheel delta picks camera code 5 for positive and 6 for negative, each
        /// with step 1; a zero delta moves nothing but still resets the viewport and repaints.
        /// </summary>
        private void glControl_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Delta > 0) graphics.camera.MoveCamera(5, 1);
            if (e.Delta < 0) graphics.camera.MoveCamera(6, 1);

            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }

        /// <summary>
        /// The viewport follows the control's new size with the context current, then a repaint is
        /// requested so the scene is drawn at the new size.
        /// </summary>
        private void glControl_Resize(object sender, EventArgs e)
        {
            glControl.MakeCurrent();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }

        /// <summary>
        /// Hover feedback runs on every move, whatever button is held: the cursor becomes a hand
        /// over a pickable label and an arrow elsewhere.
        /// </summary>
        private void glControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pickingLabel = graphics.scene.clickOnLabel(e.X, glControl.Size.Height - e.Y, graphics.camera.cameraMatrix,
                graphics.projection, glControl.Size.Width, glControl.Size.Height);

            if (pickingLabel != null)
                Mouse.OverrideCursor = Cursors.Hand;
            else
                Mouse.OverrideCursor = Cursors.Arrow;

            // A left drag steps the camera. Horizontal movement uses the pixel distance from the
            // previous event capped at 8, code 3 rightward and 4 leftward; vertical movement
            // always uses step 2, code 2 upward and 1 downward. A move from X 100 to 113 gives
            // MoveCamera(3, 8); from 100 to 97 gives MoveCamera(4, 3).
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                var cameraStep = 2;

                // Returning here also skips updating the origin and the repaint, so an unmoved
                // point or a drag whose press was never recorded (mouseup still true) has no
                // effect.
                if (e.X == graphics._mouseStartX && e.Y == graphics._mouseStartY || graphics.mouseup) return;

                cameraStep = Math.Abs(e.X - graphics._mouseStartX);
                if (cameraStep > 8) cameraStep = 8;
                if (e.X > graphics._mouseStartX) graphics.camera.MoveCamera(3, cameraStep);
                if (e.X < graphics._mouseStartX) graphics.camera.MoveCamera(4, cameraStep);
                if (e.Y < graphics._mouseStartY) graphics.camera.MoveCamera(2, 2);
                if (e.Y > graphics._mouseStartY) graphics.camera.MoveCamera(1, 2);
            }

            // The origin follows every event, so each step measures movement since the previous
            // event rather than since the press.
            graphics._mouseStartX = e.X;
            graphics._mouseStartY = e.Y;

            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }

        /// <summary>
        /// Acts only on user changes: the first selection made when the items are filled removes
        /// nothing, so RemovedItems is empty and the handler does nothing. The index is cast
        /// straight to SupportType, so item order must match the enum. Inputs are refreshed
        /// afterwards because an intermediate support blanks and disables the overhang box.
        /// </summary>
        private void cmbSupportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbSupportType.SelectedItem != null && e.RemovedItems.Count > 0)
            {
                ((ProjectAreaRES) projectData.projectArea).support.type = (SupportType) cmbSupportType.SelectedIndex;
                StartCalc();
                if (glControl != null) glControl.Invalidate();
                UpdateGuiInputs();
            }
        }

        /// <summary>
        /// The items are the integers 1 to 3 (1 and 2 in SLS), so SelectedItem unboxes straight
        /// into serviceClass.
        /// </summary>
        private void cmbServiceClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbServiceClass.SelectedItem != null && e.RemovedItems.Count > 0)
            {
                projectData.loads.serviceClass = (int) cmbServiceClass.SelectedItem;
                StartCalc();
            }
        }

        /// <summary>
        /// The index is cast to ScrewArrangement, so the two items built in InitCombos must follow
        /// the enum order; the view is repainted because a crossed pair draws a second row of
        /// screws.
        /// </summary>
        private void cmbScrewArrangement_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbScrewArrangement.SelectedItem != null && e.RemovedItems.Count > 0)
            {
                ((ProjectAreaSLS) projectData.projectArea).screwArrangement =
                    (ScrewArrangement) cmbScrewArrangement.SelectedIndex;
                StartCalc();
                if (glControl != null) glControl.Invalidate();
            }
        }

        /// <summary>
        /// The index maps to LoadsDuration by position, so the five translated items in InitCombos
        /// must stay in enum order.
        /// </summary>
        private void cmbLoadsDuration_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbLoadsDuration.SelectedItem != null && e.RemovedItems.Count > 0)
            {
                projectData.loads.loadsDuration = (LoadsDuration) cmbLoadsDuration.SelectedIndex;
                StartCalc();
            }
        }

        /// <summary>
        /// Switches MRC between one and two side members. SINGLE gives member 2 only the group of
        /// text key 931 and hides member 3. Any other type offers both groups for member 2 and
        /// shows member 3 with member 1's group, category, material and thickness copied in and
        /// those controls disabled, since member 1's handlers keep member 3 in step for a DOUBLE
        /// connection.
        /// </summary>
        private void cmbConnectionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbConnectionType.SelectedItem != null && e.RemovedItems.Count > 0)
            {
                ProjectAreaMRC projArea = (ProjectAreaMRC) projectData.projectArea;
                projArea.connectionType = (ConnectionType) cmbConnectionType.SelectedIndex;

                if (program.ToUpper().Equals("MRC"))
                {
                    if (projArea.connectionType == ConnectionType.SINGLE)
                    {
                        string[] item = {Helper.Helper.getWords("931")};
                        cmbMRCMaterialGroup2.ItemsSource = item;
                        grdMRCMember3.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        string[] item = {Helper.Helper.getWords("931"), Helper.Helper.getWords("932")};
                        cmbMRCMaterialGroup2.ItemsSource = item;
                        grdMRCMember3.Visibility = Visibility.Visible;

                        cmbMRCMaterialGroup3.SelectedIndex = cmbMRCMaterialGroup1.SelectedIndex;
                        cmbMRCMaterialCategory3.SelectedIndex = cmbMRCMaterialCategory1.SelectedIndex;
                        cmbMRCMaterial3.SelectedIndex = cmbMRCMaterial1.SelectedIndex;
                        txtMRCThickness3.Text = txtMRCThickness1.Text;

                        cmbMRCMaterialGroup3.IsEnabled = false;
                        cmbMRCMaterialCategory3.IsEnabled = false;
                        cmbMRCMaterial3.IsEnabled = false;
                        txtMRCThickness3.IsEnabled = false;
                    }

                    cmbMRCMaterialGroup2.Items.Refresh();
                    // While a project is loading member 2's group is left alone, so the saved
                    // group set by SetCombosAndChecks is not replaced by the first item.
                    if (!loading) cmbMRCMaterialGroup2.SelectedIndex = 0;
                }

                // Text inputs are pushed into the model only for user changes; during loading the
                // model already holds the saved values and parsing the boxes would overwrite them.
                if (!loading) UpdateProjectData();
                StartCalc();

                if (glControl != null) glControl.Invalidate();
            }
        }

        /// <summary>
        /// In RES, changing the type replaces member 1 with a NotchedBeam or ReinforcementBeam that
        /// keeps the old material, except while loading, when the loaded member already has the
        /// right type. The layout inputs are enabled only for a reinforcement beam in VERIFICATION.
        /// The calculation runs, the boxes are rewritten from the model, and UpdateProjectData then
        /// parses them into the new member and calculates again.
        /// </summary>
        private void cmbApplicationType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbApplicationType.SelectedItem != null && e.RemovedItems.Count > 0)
            {
                if (program.ToUpper().Equals("MRC"))
                {
                    ((ProjectAreaMRC) projectData.projectArea).applicationType =
                        (ApplicationTypeMRC) cmbApplicationType.SelectedIndex;
                }
                else if (program.ToUpper().Equals("RES"))
                {
                    ProjectAreaRES projArea = (ProjectAreaRES) projectData.projectArea;
                    projArea.applicationType = (ApplicationTypeRES) cmbApplicationType.SelectedIndex;

                    if (projArea.applicationType == ApplicationTypeRES.NOTCHED_BEAM)
                    {
                        if (!loading) projArea.member1 = new NotchedBeam(projArea.member1.material);
                        DisableTextBox(grdConnectionLayout);
                    }
                    else
                    {
                        if (!loading) projArea.member1 = new ReinforcementBeam(projArea.member1.material);
                        if (projArea.calculationType == CalculationType.VERIFICATION)
                            EnableTextBox(grdConnectionLayout);
                        else
                            DisableTextBox(grdConnectionLayout);
                    }
                }

                StartCalc();
                UpdateGuiInputs();
                UpdateProjectData();

                if (glControl != null) glControl.Invalidate();
            }
        }

        /// <summary>
        /// Whatever item is picked, RES and SLS store DESIGN and hide the layout inputs, while MRC
        /// stores VERIFICATION and enables them; InitCombos gives each mode's list a single item.
        /// </summary>
        private void cmbCalculationType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbCalculationType.SelectedItem != null && e.RemovedItems.Count > 0)
            {
                if (program.ToUpper().Equals("RES"))
                {
                    ((ProjectAreaRES) projectData.projectArea).calculationType = CalculationType.DESIGN;
                    DisableTextBox(grdConnectionLayout);
                }
                else if (program.ToUpper().Equals("MRC"))
                {
                    ((ProjectAreaMRC) projectData.projectArea).calculationType = CalculationType.VERIFICATION;
                    EnableTextBox(grdConnectionLayout);
                }
                else
                {
                    ((ProjectAreaSLS) projectData.projectArea).calculationType = CalculationType.DESIGN;
                    DisableTextBox(grdConnectionLayout);
                }

                StartCalc();
            }
        }

        /// <summary>
        /// Wired to both Checked and Unchecked so either state reaches the model; the cast assumes
        /// a two-state box whose IsChecked is never null.
        /// </summary>
        private void chkWasher_Checked(object sender, RoutedEventArgs e)
        {
            ((ProjectAreaMRC) projectData.projectArea).washer = (bool) chkWasher.IsChecked;
            StartCalc();
        }

        /// <summary>
        /// Handles both Checked and Unchecked; predrill lives on the common project area, so it is
        /// valid in every mode.
        /// </summary>
        private void chkPredrill_Checked(object sender, RoutedEventArgs e)
        {
            projectData.projectArea.predrill = (bool) chkPredrill.IsChecked;
            StartCalc();
        }

        /// <summary>
        /// Handles both states of the box; the cast to ProjectAreaSLS holds because this box is
        /// only visible in SLS.
        /// </summary>
        private void chkRopeEffect_Checked(object sender, RoutedEventArgs e)
        {
            ((ProjectAreaSLS) projectData.projectArea).ropeEffect = (bool) chkRopeEffect.IsChecked;
            StartCalc();
        }

        /// <summary>
        /// MRC only: fills the category list of the member whose combo name holds 1, 2 or 3. The
        /// group equal to text key 931 gets the categories of keys 933 and 934; any other group
        /// gets three fixed steel names, which PopulateSteelMaterialsList tells apart by the words
        /// Carbon and Coated. With a DOUBLE connection a member 1 change is copied to member 3's
        /// combo, whose handler then repeats the chain for member 3.
        /// </summary>
        private void cmbMaterialGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null && projectData.program.Equals("MRC"))
            {
                ComboBox cmb = (ComboBox) sender;
                if (cmb.SelectedItem != null)
                {
                    List<string> list = new List<string>();
                    string selected = (string) cmb.SelectedItem;

                    if (selected.Equals(Helper.Helper.getWords("931")))
                    {
                        list.Add(Helper.Helper.getWords("933"));
                        list.Add(Helper.Helper.getWords("934"));
                    }
                    else
                    {
                        list.Add("Carbon Steel");
                        list.Add("Coated Steel");
                        list.Add("Stainless");
                    }

                    // The digit in the control's name selects the member, testing 1 before 2 and
                    // 3, so each combo name must hold only its own member digit.
                    if (cmb.Name.Contains("1"))
                    {
                        projectData.projectArea.member1.material.group = selected;
                        if (((ProjectAreaMRC) projectData.projectArea).connectionType.Equals(ConnectionType.DOUBLE))
                            cmbMRCMaterialGroup3.SelectedItem = cmb.SelectedItem;
                    }
                    else if (cmb.Name.Contains("2")) projectData.projectArea.member2.material.group = selected;
                    else if (cmb.Name.Contains("3")) projectData.projectArea.member3.material.group = selected;

                    PopulateCategoryList(cmb.Name, list);
                }
            }

            if (glControl != null) glControl.Invalidate();
        }

        /// <summary>
        /// Binds the member's category combo to the new list. For user changes the first category
        /// is selected, which cascades into the material list. While loading, the index is cleared
        /// before the saved category is chosen, so SelectionChanged fires even when the saved index
        /// equals the current one; a saved category not in the list gives IndexOf -1 and leaves
        /// nothing selected.
        /// </summary>
        private void PopulateCategoryList(string selectedCmb, List<string> str)
        {
            if (selectedCmb.Contains("1"))
            {
                cmbMRCMaterialCategory1.ItemsSource = str;

                if (!loading) cmbMRCMaterialCategory1.SelectedIndex = 0;
                else
                {
                    cmbMRCMaterialCategory1.SelectedIndex = -1;
                    cmbMRCMaterialCategory1.SelectedIndex = str.IndexOf(projectData.projectArea.member1.material.category);
                }

                cmbMRCMaterialCategory1.Items.Refresh();
            }
            else if (selectedCmb.Contains("2"))
            {
                cmbMRCMaterialCategory2.ItemsSource = str;

                if (!loading) cmbMRCMaterialCategory2.SelectedIndex = 0;
                else
                {
                    cmbMRCMaterialCategory2.SelectedIndex = -1;
                    cmbMRCMaterialCategory2.SelectedIndex = str.IndexOf(projectData.projectArea.member2.material.category);
                }

                cmbMRCMaterialCategory2.Items.Refresh();
            }
            else if (selectedCmb.Contains("3"))
            {
                cmbMRCMaterialCategory3.ItemsSource = str;

                if (!loading) cmbMRCMaterialCategory3.SelectedIndex = 0;
                else
                {
                    cmbMRCMaterialCategory3.SelectedIndex = -1;
                    cmbMRCMaterialCategory3.SelectedIndex = str.IndexOf(projectData.projectArea.member3.material.category);
                }

                cmbMRCMaterialCategory3.Items.Refresh();
            }
        }

        /// <summary>
        /// Stores the chosen category on the member named by the combo's digit and refills its
        /// material list: a group whose text contains key 932 selects the steel libraries, any
        /// other group the wood libraries. In MRC with a DOUBLE connection, member 1's choice is
        /// also selected in member 3's combo so member 3 follows.
        /// </summary>
        private void cmbMaterialCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                ComboBox cmb = (ComboBox) sender;
                if (cmb.SelectedItem != null)
                {
                    var cat = (string) cmb.SelectedItem;
                    string materialGroup = "";
                    if (cmb.Name.Contains("1"))
                    {
                        materialGroup = projectData.projectArea.member1.material.group;
                        projectData.projectArea.member1.material.category = cat;
                        if (program.ToUpper().Equals("MRC") &&
                            ((ProjectAreaMRC) projectData.projectArea).connectionType.Equals(ConnectionType.DOUBLE))
                            cmbMRCMaterialCategory3.SelectedItem = cmb.SelectedItem;
                    }
                    else if (cmb.Name.Contains("2"))
                    {
                        materialGroup = projectData.projectArea.member2.material.group;
                        projectData.projectArea.member2.material.category = cat;
                    }
                    else if (cmb.Name.Contains("3"))
                    {
                        materialGroup = projectData.projectArea.member3.material.group;
                        projectData.projectArea.member3.material.category = cat;
                    }

                    if (materialGroup.Contains(Helper.Helper.getWords("932"))) PopulateSteelMaterialsList(cmb.Name, cat);
                    else PopulateWoodMaterialsList(cmb.Name, cat);
                }
            }
        }

        /// <summary>
        /// Chooses Lib_W_GL when the category equals text key 933 and Lib_W_SO otherwise, for the
        /// combos each mode has: members 1 to 3 in MRC, member 1 in RES, members 1 and 2 in SLS.
        /// The switch compares the program string exactly, without upper-casing. Outside loading
        /// the first material is selected; while loading the saved material is looked up by ID, and
        /// an ID not in the list gives a null selection.
        /// </summary>
        private void PopulateWoodMaterialsList(string selectedCmb, string category)
        {
            switch (program)
            {
                case "MRC":
                {
                    if (selectedCmb.Contains("1"))
                    {
                        if (category.Equals(Helper.Helper.getWords("933")))
                        {
                            cmbMRCMaterial1.ItemsSource = mdbDORVADEX.materials.Lib_W_GL;

                            if (!loading) cmbMRCMaterial1.SelectedIndex = 0;
                            else
                            {
                                cmbMRCMaterial1.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_GL.Find(x => x.ID == projectData.projectArea.member1.material.id);
                            }
                        }
                        else
                        {
                            cmbMRCMaterial1.ItemsSource = mdbDORVADEX.materials.Lib_W_SO;

                            if (!loading) cmbMRCMaterial1.SelectedIndex = 0;
                            else
                            {
                                cmbMRCMaterial1.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_SO.Find(x => x.ID == projectData.projectArea.member1.material.id);
                            }
                        }

                        cmbMRCMaterial1.Items.Refresh();
                    }
                    else if (selectedCmb.Contains("2"))
                    {
                        if (category.Equals(Helper.Helper.getWords("933")))
                        {
                            cmbMRCMaterial2.ItemsSource = mdbDORVADEX.materials.Lib_W_GL;

                            if (!loading) cmbMRCMaterial2.SelectedIndex = 0;
                            else
                            {
                                cmbMRCMaterial2.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_GL.Find(x => x.ID == projectData.projectArea.member2.material.id);
                            }
                        }
                        else
                        {
                            cmbMRCMaterial2.ItemsSource = mdbDORVADEX.materials.Lib_W_SO;

                            if (!loading) cmbMRCMaterial2.SelectedIndex = 0;
                            else
                            {
                                cmbMRCMaterial2.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_SO.Find(x => x.ID == projectData.projectArea.member2.material.id);
                            }

                        }

                        cmbMRCMaterial2.Items.Refresh();
                    }
                    else if (selectedCmb.Contains("3"))
                    {
                        if (category.Equals(Helper.Helper.getWords("933")))
                        {
                            cmbMRCMaterial3.ItemsSource = mdbDORVADEX.materials.Lib_W_GL;

                            if (!loading) cmbMRCMaterial3.SelectedIndex = 0;
                            else
                            {
                                cmbMRCMaterial3.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_GL.Find(x => x.ID == projectData.projectArea.member3.material.id);
                            }

                        }
                        else
                        {
                            cmbMRCMaterial3.ItemsSource = mdbDORVADEX.materials.Lib_W_SO;

                            if (!loading) cmbMRCMaterial3.SelectedIndex = 0;
                            else
                            {
                                cmbMRCMaterial3.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_SO.Find(x => x.ID == projectData.projectArea.member3.material.id);
                            }

                        }

                        cmbMRCMaterial3.Items.Refresh();
                    }
                }
                    break;

                case "RES":
                {
                    if (selectedCmb.Contains("1"))
                    {
                        if (category.Equals(Helper.Helper.getWords("933")))
                        {
                            cmbRESMaterial1.ItemsSource = mdbDORVADEX.materials.Lib_W_GL;

                            if (!loading) cmbRESMaterial1.SelectedIndex = 0;
                            else
                            {
                                cmbRESMaterial1.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_GL.Find(x => x.ID == projectData.projectArea.member1.material.id);
                            }


                        }
                        else
                        {
                            cmbRESMaterial1.ItemsSource = mdbDORVADEX.materials.Lib_W_SO;

                            if (!loading) cmbRESMaterial1.SelectedIndex = 0;
                            else
                            {
                                cmbRESMaterial1.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_SO.Find(x => x.ID == projectData.projectArea.member1.material.id);
                            }

                        }

                        cmbRESMaterial1.Items.Refresh();
                    }
                }
                    break;

                case "SLS":
                {
                    if (selectedCmb.Contains("1"))
                    {
                        if (category.Equals(Helper.Helper.getWords("933")))
                        {
                            cmbSLSMaterial1.ItemsSource = mdbDORVADEX.materials.Lib_W_GL;

                            if (!loading) cmbSLSMaterial1.SelectedIndex = 0;
                            else
                            {
                                cmbSLSMaterial1.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_GL.Find(x => x.ID == projectData.projectArea.member1.material.id);
                            }


                        }
                        else
                        {
                            cmbSLSMaterial1.ItemsSource = mdbDORVADEX.materials.Lib_W_SO;

                            if (!loading) cmbSLSMaterial1.SelectedIndex = 0;
                            else
                            {
                                cmbSLSMaterial1.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_SO.Find(x => x.ID == projectData.projectArea.member1.material.id);
                            }


                        }

                        cmbSLSMaterial1.Items.Refresh();
                    }
                    else if (selectedCmb.Contains("2"))
                    {
                        if (category.Equals(Helper.Helper.getWords("933")))
                        {
                            cmbSLSMaterial2.ItemsSource = mdbDORVADEX.materials.Lib_W_GL;

                            if (!loading) cmbSLSMaterial2.SelectedIndex = 0;
                            else
                            {
                                cmbSLSMaterial2.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_GL.Find(x => x.ID == projectData.projectArea.member2.material.id);
                            }


                        }
                        else
                        {
                            cmbSLSMaterial2.ItemsSource = mdbDORVADEX.materials.Lib_W_SO;

                            if (!loading) cmbSLSMaterial2.SelectedIndex = 0;
                            else
                            {
                                cmbSLSMaterial2.SelectedItem =
                                    mdbDORVADEX.materials.Lib_W_SO.Find(x => x.ID == projectData.projectArea.member2.material.id);
                            }


                        }

                        cmbSLSMaterial2.Items.Refresh();
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Chooses a steel library by category text: containing Carbon gives Lib_S_Car, containing
        /// Coated gives Lib_S_Coa, anything else Lib_S_Stai. Only MRC combos are touched, as MRC is
        /// the mode whose group list offers a second group. Selection follows the same loading rule
        /// as the wood lists: first item for user changes, saved ID while loading.
        /// </summary>
        private void PopulateSteelMaterialsList(string selectedCmb, string category)
        {
            if (selectedCmb.Contains("1"))
            {
                if (category.Contains("Carbon"))
                {
                    cmbMRCMaterial1.ItemsSource = mdbDORVADEX.materials.Lib_S_Car;

                    if (!loading) cmbMRCMaterial1.SelectedIndex = 0;
                    else
                    {
                        cmbMRCMaterial1.SelectedItem =
                            mdbDORVADEX.materials.Lib_S_Car.Find(x => x.ID == projectData.projectArea.member1.material.id);
                    }


                }
                else if (category.Contains("Coated"))
                {
                    cmbMRCMaterial1.ItemsSource = mdbDORVADEX.materials.Lib_S_Coa;

                    if (!loading) cmbMRCMaterial1.SelectedIndex = 0;
                    else
                    {
                        cmbMRCMaterial1.SelectedItem =
                            mdbDORVADEX.materials.Lib_S_Coa.Find(x => x.ID == projectData.projectArea.member1.material.id);

                    }
                }
                else
                {
                    cmbMRCMaterial1.ItemsSource = mdbDORVADEX.materials.Lib_S_Stai;

                    if (!loading) cmbMRCMaterial1.SelectedIndex = 0;
                    else
                    {
                        cmbMRCMaterial1.SelectedItem =
                            mdbDORVADEX.materials.Lib_S_Stai.Find(x => x.ID == projectData.projectArea.member1.material.id);
                    }

                }

                cmbMRCMaterial1.Items.Refresh();
            }
            else if (selectedCmb.Contains("2"))
            {
                if (category.Contains("Carbon"))
                {
                    cmbMRCMaterial2.ItemsSource = mdbDORVADEX.materials.Lib_S_Car;

                    if (!loading) cmbMRCMaterial2.SelectedIndex = 0;
                    else
                    {
                        cmbMRCMaterial2.SelectedItem =
                            mdbDORVADEX.materials.Lib_S_Car.Find(x => x.ID == projectData.projectArea.member2.material.id);
                    }


                }
                else if (category.Contains("Coated"))
                {
                    cmbMRCMaterial2.ItemsSource = mdbDORVADEX.materials.Lib_S_Coa;

                    if (!loading) cmbMRCMaterial2.SelectedIndex = 0;
                    else
                    {
                        cmbMRCMaterial2.SelectedItem =
                            mdbDORVADEX.materials.Lib_S_Coa.Find(x => x.ID == projectData.projectArea.member2.material.id);
                    }


                }
                else
                {
                    cmbMRCMaterial2.ItemsSource = mdbDORVADEX.materials.Lib_S_Stai;

                    if (!loading) cmbMRCMaterial2.SelectedIndex = 0;
                    else
                    {
                        cmbMRCMaterial2.SelectedItem =
                            mdbDORVADEX.materials.Lib_S_Stai.Find(x => x.ID == projectData.projectArea.member2.material.id);
                    }


                }

                cmbMRCMaterial2.Items.Refresh();
            }
            else if (selectedCmb.Contains("3"))
            {
                if (category.Contains("Carbon"))
                {
                    cmbMRCMaterial3.ItemsSource = mdbDORVADEX.materials.Lib_S_Car;

                    if (!loading) cmbMRCMaterial3.SelectedIndex = 0;
                    else
                    {
                        cmbMRCMaterial3.SelectedItem =
                            mdbDORVADEX.materials.Lib_S_Car.Find(x => x.ID == projectData.projectArea.member3.material.id);
                    }


                }
                else if (category.Contains("Coated"))
                {
                    cmbMRCMaterial3.ItemsSource = mdbDORVADEX.materials.Lib_S_Coa;

                    if (!loading) cmbMRCMaterial3.SelectedIndex = 0;
                    else
                    {
                        cmbMRCMaterial3.SelectedItem =
                            mdbDORVADEX.materials.Lib_S_Coa.Find(x => x.ID == projectData.projectArea.member3.material.id);
                    }


                }
                else
                {
                    cmbMRCMaterial3.ItemsSource = mdbDORVADEX.materials.Lib_S_Stai;

                    if (!loading) cmbMRCMaterial3.SelectedIndex = 0;
                    else
                    {
                        cmbMRCMaterial3.SelectedItem =
                            mdbDORVADEX.materials.Lib_S_Stai.Find(x => x.ID == projectData.projectArea.member3.material.id);
                    }


                }

                cmbMRCMaterial3.Items.Refresh();
            }
        }

        /// <summary>
        /// Copies the selected library row into the member named by the combo's digit. Every
        /// library type sets id and name; the two wood types also copy fc_90_k, fv_k and rho_k;
        /// carbon steel sets rho_k to 0; coated and stainless steel leave the strength values as
        /// stored. Member digits are tested with separate ifs, and the calculation reruns even when
        /// nothing is selected.
        /// </summary>
        private void cmbMaterial_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                ComboBox cmb = (ComboBox) sender;
                if (cmb.SelectedItem != null)
                {
                    if (cmb.SelectedItem is Lib_S_Car)
                    {
                        Lib_S_Car material = (Lib_S_Car) cmb.SelectedItem;
                        if (cmb.Name.Contains("1"))
                        {
                            projectData.projectArea.member1.material.id = material.ID;
                            projectData.projectArea.member1.material.name = material.Mat;
                            projectData.projectArea.member1.material.rho_k = 0d;
                        }

                        if (cmb.Name.Contains("2"))
                        {
                            projectData.projectArea.member2.material.id = material.ID;
                            projectData.projectArea.member2.material.name = material.Mat;
                            projectData.projectArea.member2.material.rho_k = 0d;
                        }

                        if (cmb.Name.Contains("3"))
                        {
                            projectData.projectArea.member3.material.id = material.ID;
                            projectData.projectArea.member3.material.name = material.Mat;
                            projectData.projectArea.member3.material.rho_k = 0d;
                        }
                    }
                    else if (cmb.SelectedItem is Lib_S_Coa)
                    {
                        Lib_S_Coa material = (Lib_S_Coa) cmb.SelectedItem;
                        if (cmb.Name.Contains("1"))
                        {
                            projectData.projectArea.member1.material.id = material.ID;
                            projectData.projectArea.member1.material.name = material.Mat;
                        }

                        if (cmb.Name.Contains("2"))
                        {
                            projectData.projectArea.member2.material.id = material.ID;
                            projectData.projectArea.member2.material.name = material.Mat;
                        }

                        if (cmb.Name.Contains("3"))
                        {
                            projectData.projectArea.member3.material.id = material.ID;
                            projectData.projectArea.member3.material.name = material.Mat;
                        }
                    }
                    else if (cmb.SelectedItem is Lib_S_Stai)
                    {
                        Lib_S_Stai material = (Lib_S_Stai) cmb.SelectedItem;
                        if (cmb.Name.Contains("1"))
                        {
                            projectData.projectArea.member1.material.id = material.ID;
                            projectData.projectArea.member1.material.name = material.Mat;
                        }

                        if (cmb.Name.Contains("2"))
                        {
                            projectData.projectArea.member2.material.id = material.ID;
                            projectData.projectArea.member2.material.name = material.Mat;
                        }

                        if (cmb.Name.Contains("3"))
                        {
                            projectData.projectArea.member3.material.id = material.ID;
                            projectData.projectArea.member3.material.name = material.Mat;
                        }
                    }
                    else if (cmb.SelectedItem is Lib_W_GL)
                    {
                        Lib_W_GL material = (Lib_W_GL) cmb.SelectedItem;
                        if (cmb.Name.Contains("1"))
                        {
                            projectData.projectArea.member1.material.id = material.ID;
                            projectData.projectArea.member1.material.name = material.Mat;
                            projectData.projectArea.member1.material.fc_90k = material.fc_90_k;
                            projectData.projectArea.member1.material.fvk = material.fv_k;
                            projectData.projectArea.member1.material.rho_k = material.rho_k;
                        }

                        if (cmb.Name.Contains("2"))
                        {
                            projectData.projectArea.member2.material.id = material.ID;
                            projectData.projectArea.member2.material.name = material.Mat;
                            projectData.projectArea.member2.material.fc_90k = material.fc_90_k;
                            projectData.projectArea.member2.material.fvk = material.fv_k;
                            projectData.projectArea.member2.material.rho_k = material.rho_k;
                        }

                        if (cmb.Name.Contains("3"))
                        {
                            projectData.projectArea.member3.material.id = material.ID;
                            projectData.projectArea.member3.material.name = material.Mat;
                            projectData.projectArea.member3.material.fc_90k = material.fc_90_k;
                            projectData.projectArea.member3.material.fvk = material.fv_k;
                            projectData.projectArea.member3.material.rho_k = material.rho_k;
                        }
                    }
                    else if (cmb.SelectedItem is Lib_W_SO)
                    {
                        Lib_W_SO material = (Lib_W_SO) cmb.SelectedItem;
                        if (cmb.Name.Contains("1"))
                        {
                            projectData.projectArea.member1.material.id = material.ID;
                            projectData.projectArea.member1.material.name = material.Mat;
                            projectData.projectArea.member1.material.fc_90k = material.fc_90_k;
                            projectData.projectArea.member1.material.fvk = material.fv_k;
                            projectData.projectArea.member1.material.rho_k = material.rho_k;
                        }

                        if (cmb.Name.Contains("2"))
                        {
                            projectData.projectArea.member2.material.id = material.ID;
                            projectData.projectArea.member2.material.name = material.Mat;
                            projectData.projectArea.member2.material.fc_90k = material.fc_90_k;
                            projectData.projectArea.member2.material.fvk = material.fv_k;
                            projectData.projectArea.member2.material.rho_k = material.rho_k;
                        }

                        if (cmb.Name.Contains("3")) 
						{
						    projectData.projectArea.member3.material.id = material.ID;
						    projectData.projectArea.member3.material.name = material.Mat;
						    projectData.projectArea.member3.material.fc_90k = material.fc_90_k;
						    projectData.projectArea.member3.material.fvk = material.fv_k;
						    projectData.projectArea.member3.material.rho_k = material.rho_k;
						}
                    }

                    // For a DOUBLE MRC connection the same row is selected in member 3's combo,
                    // which runs this handler again and copies the values into member 3.
                    if (program.ToUpper().Equals("MRC") && ((ProjectAreaMRC) projectData.projectArea).connectionType.Equals(ConnectionType.DOUBLE))
                        cmbMRCMaterial3.SelectedItem = cmb.SelectedItem;
                }

                StartCalc();
            }
        }

        /// <summary>
        /// Writes the model back into the text boxes: the shared layout first, then the mode's own
        /// members and loads. UpdateProjectData ends with this call, so a typed value that failed
        /// its range check is replaced by the stored one and the user sees it revert.
        /// </summary>
        public void UpdateGuiInputs()
        {
            UpdateLayoutInputs();

            switch (program.ToUpper())
            {
                case "MRC":
                    UpdateMRCinputs();
                    break;

                case "RES":
                    UpdateRESinputs();
                    break;

                case "SLS":
                    UpdateSLSinputs();
                    break;
            }
        }

        /// <summary>
        /// Fills the four shared layout boxes from the model; these are the boxes UpdateLayoutData
        /// parses back.
        /// </summary>
        private void UpdateLayoutInputs()
        {
            txtNpar.Text = projectData.projectArea.layout.nPar.ToString();
            txtNperp.Text = projectData.projectArea.layout.nPerp.ToString();
            txtSSpar.Text = projectData.projectArea.layout.sPar.ToString();
            txtSSperp.Text = projectData.projectArea.layout.sPerp.ToString();
        }

        /// <summary>
        /// Fills predrilling depth and both SLS members' heights and bases, then the shared
        /// single-force loads.
        /// </summary>
        private void UpdateSLSinputs()
        {
            ProjectAreaSLS projArea = (ProjectAreaSLS) projectData.projectArea;
            txtPredrillingDepth.Text = projArea.predrillingDepth.ToString();

            MemberSLS m1 = (MemberSLS) projectData.projectArea.member1;
            txtSLSHeight1.Text = m1.height.ToString();
            txtSLSBase1.Text = m1._base.ToString();

            MemberSLS m2 = (MemberSLS) projectData.projectArea.member2;
            txtSLSHeight2.Text = m2.height.ToString();
            txtSLSBase2.Text = m2._base.ToString();

            UpdateRES_SLS_loadsInput();
        }

        /// <summary>
        /// One box, txtRESNotchDepth, shows the notch depth for a NotchedBeam and the load span for
        /// a ReinforcementBeam; DisableTextBox swaps its label to match. For a reinforcement beam
        /// on an intermediate support the overhang box is blanked and disabled, and UpdateRESData
        /// reads it back only for an end support.
        /// </summary>
        private void UpdateRESinputs()
        {
            MemberRES m1 = (MemberRES) projectData.projectArea.member1;
            txtRESHeight1.Text = m1.height.ToString();
            txtRESBase1.Text = m1._base.ToString();
            txtRESOverhangLength.Text = m1.overhangLength.ToString();

            if (m1 is NotchedBeam)
            {
                NotchedBeam beam = (NotchedBeam) m1;
                txtRESNotchDepth.Text = beam.notchedDepth.ToString();
            }
            else if (m1 is ReinforcementBeam)
            {
                ReinforcementBeam beam = (ReinforcementBeam) m1;
                txtRESNotchDepth.Text = beam.loadSpan.ToString();

                if (((ProjectAreaRES) projectData.projectArea).support.type == SupportType.INTERMEDIATE_SUPPORT)
                {
                    txtRESOverhangLength.Text = "";
                    txtRESOverhangLength.IsEnabled = false;
                }
                else txtRESOverhangLength.IsEnabled = true;
            }

            ProjectAreaRES projArea = (ProjectAreaRES) projectData.projectArea;
            txtSupportBase.Text = projArea.support._base.ToString();
            txtSupportHeight.Text = projArea.support.height.ToString();
            txtSupportLength.Text = projArea.support.length.ToString();

            // The layout grid is usable only for a reinforcement beam in VERIFICATION; a notched
            // beam always hides it.
            if (projArea.applicationType == ApplicationTypeRES.NOTCHED_BEAM) DisableTextBox(grdConnectionLayout);
            else
            {
                if (projArea.calculationType == CalculationType.VERIFICATION) EnableTextBox(grdConnectionLayout);
                else DisableTextBox(grdConnectionLayout);
            }

            txtPredrillingDepth.Text = projArea.predrillingDepth.ToString();

            UpdateRES_SLS_loadsInput();
        }

        /// <summary>
        /// RES and SLS share one permanent and one variable load value; the casts hold only outside
        /// MRC.
        /// </summary>
        private void UpdateRES_SLS_loadsInput()
        {
            PermanentLoadsRES_SLS permanentLoads = (PermanentLoadsRES_SLS) projectData.loads.permanent;
            txtFg.Text = permanentLoads.fg.ToString();

            VariableLoadsRES_SLS variableLoads = (VariableLoadsRES_SLS) projectData.loads.variable;
            txtFq.Text = variableLoads.fq.ToString();
        }

        /// <summary>
        /// Fills overlap length and the layout (already written by UpdateLayoutInputs), each of the
        /// three members' thickness and width, member 3's visibility from the connection type, and
        /// the six MRC load values.
        /// </summary>
        private void UpdateMRCinputs()
        {
            ConnectionLayoutMRC cl = (ConnectionLayoutMRC) projectData.projectArea.layout;
            txtLover.Text = cl.overlapLength.ToString();
            txtNpar.Text = cl.nPar.ToString();
            txtSSpar.Text = cl.sPar.ToString();
            txtNperp.Text = cl.nPerp.ToString();
            txtSSperp.Text = cl.sPerp.ToString();

            MemberMRC m1 = (MemberMRC) projectData.projectArea.member1;
            txtMRCThickness1.Text = m1.thickness.ToString();
            txtMRCWidth1.Text = m1.width.ToString();

            MemberMRC m2 = (MemberMRC) projectData.projectArea.member2;
            txtMRCThickness2.Text = m2.thickness.ToString();
            txtMRCWidth2.Text = m2.width.ToString();

            MemberMRC m3 = (MemberMRC) projectData.projectArea.member3;
            txtMRCThickness3.Text = m3.thickness.ToString();
            txtMRCWidth3.Text = m3.width.ToString();

            if (((ProjectAreaMRC) projectData.projectArea).connectionType == ConnectionType.SINGLE)
                grdMRCMember3.Visibility = Visibility.Hidden;
            else grdMRCMember3.Visibility = Visibility.Visible;

            PermanentLoadsMRC permanentLoads = (PermanentLoadsMRC) projectData.loads.permanent;
            txtMg.Text = permanentLoads.mg.ToString();
            txtHg.Text = permanentLoads.hg.ToString();
            txtVg.Text = permanentLoads.vg.ToString();

            VariableLoadsMRC variableLoads = (VariableLoadsMRC) projectData.loads.variable;
            txtMq.Text = variableLoads.mq.ToString();
            txtHq.Text = variableLoads.hq.ToString();
            txtVq.Text = variableLoads.vq.ToString();
        }

        /// <summary>
        /// Rebuilds the three result grids from DoCalc.resultDataViewList. A row with any error
        /// text is unsuitable whatever its verdict; otherwise verdict 1 is approved, 0 rejected and
        /// -1 unsuitable, and other verdicts are not listed. A row with no errors and verdict 0
        /// goes to rejected; one with an error and verdict 1 goes to unsuitable. The grid area is
        /// shown again only after a passed precheck.
        /// </summary>
        private void UpdateGuiOuput()
        {
            if (precheckPassed)
            {
                gridOutput.Visibility = Visibility.Visible;
                lblErrors.Visibility = Visibility.Hidden;
            }

            approvedList = new List<ResultDataViewDORVADEX>();
            rejectedList = new List<ResultDataViewDORVADEX>();
            unsuitableList = new List<ResultDataViewDORVADEX>();

            // Columns come from the grids' own column definitions, so generated columns would only
            // add unwanted copies.
            dataVerified.AutoGenerateColumns = false;
            dataNonVerified.AutoGenerateColumns = false;
            dataNonValidated.AutoGenerateColumns = false;

            foreach (ResultDataViewDORVADEX rdv in DoCalc.resultDataViewList)
            {
                if (rdv.errors.Length > 0) unsuitableList.Add(rdv);
                else if (rdv.verdict == 0) rejectedList.Add(rdv);
                else if (rdv.verdict == 1) approvedList.Add(rdv);
                else if (rdv.verdict == -1) unsuitableList.Add(rdv);
            }

            dataVerified.ItemsSource = approvedList;
            dataNonVerified.ItemsSource = rejectedList;
            dataNonValidated.ItemsSource = unsuitableList;

            // The first non-empty list has its tab opened and its first row selected; setting -1
            // before 0 makes SelectionChanged fire even if the index was already 0, which sends
            // that product to the 3D view. Tab indexes 0, 1 and 2 match approved, rejected and
            // unsuitable.
            if (dataVerified.Items.Count > 0)
            {
                dataVerified.SelectedIndex = -1;
                dataVerified.SelectedIndex = 0;
                gridOutput.SelectedIndex = 0;
            }
            else if (dataNonVerified.Items.Count > 0)
            {
                dataNonVerified.SelectedIndex = -1;
                dataNonVerified.SelectedIndex = 0;
                gridOutput.SelectedIndex = 1;
            }
            else if (dataNonValidated.Items.Count > 0)
            {
                dataNonValidated.SelectedIndex = -1;
                dataNonValidated.SelectedIndex = 0;
                gridOutput.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Decides what a result cell opens from its column header: a header containing PDF builds
        /// the long report; ETA, the text of key 928 or DoP picks a document ID from the dowel's
        /// per-language info. The entry for language 1 gives the fallback ID and must exist; the
        /// selected language's entry replaces it when present. Any other header leaves the ID at 0,
        /// which showPDF answers with a message.
        /// </summary>
        private void SelectPdf(ResultDataViewDORVADEX result, string column)
        {
            int pdfID = 0;
            if (column.Contains("PDF")) BuildPdf(result, "long");
            else
            {
                if (column.Contains("ETA"))
                {
                    int ID = result.product.dowel.dowel_type_infos.FirstOrDefault(x => x.language_ID == 1).approval_pdf_ID;
                    Dowel_type_info selectedLangInfo = result.product.dowel.dowel_type_infos.FirstOrDefault(x => x.language_ID == selectedLanguage.ID);
                    if (selectedLangInfo != null) ID = selectedLangInfo.approval_pdf_ID;

                    pdfID = ID;
                }
                else if (column.Contains(Helper.Helper.getWords("928")))
                {
                    int ID = result.product.dowel.dowel_type_infos.FirstOrDefault(x => x.language_ID == 1).datsheet_pdf_ID;
                    Dowel_type_info selectedLangInfo = result.product.dowel.dowel_type_infos.FirstOrDefault(x => x.language_ID == selectedLanguage.ID);
                    if (selectedLangInfo != null) ID = selectedLangInfo.datsheet_pdf_ID;

                    pdfID = ID;
                }
                else if (column.Contains("DoP"))
                {
                    int ID = result.product.dowel.dowel_type_infos.FirstOrDefault(x => x.language_ID == 1).dop_pdf_ID;
                    Dowel_type_info selectedLangInfo = result.product.dowel.dowel_type_infos.FirstOrDefault(x => x.language_ID == selectedLanguage.ID);
                    if (selectedLangInfo != null) ID = selectedLangInfo.dop_pdf_ID;

                    pdfID = ID;
                }

                showPDF(pdfID);
            }
        }

        /// <summary>
        /// IDs below 1 mean no document and show a message. Otherwise the file named after the ID
        /// in the unpack folder is copied to the temp folder under a new GUID name with a .pdf
        /// extension and opened with the shell's default handler. A fresh name each time keeps
        /// File.Copy from failing on a copy that already exists. Only IOException is caught here.
        /// </summary>
        private void showPDF(int pdfid)
        {
            if (pdfid < 1)
            {
                MessageBox.Show(Helper.Helper.getWords("927"));
                return;
            }

            try
            {
                string mypath = System.IO.Path.GetTempPath();
                Guid name = Guid.NewGuid();
                System.IO.File.Copy(Helper.Helper.unpackDirectory + "\\" + pdfid, mypath + name + ".pdf");
                Process.Start(new ProcessStartInfo(mypath + name + ".pdf") { UseShellExecute = true });
            }
            catch (System.IO.IOException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sets the flag the grid selection handlers read before deciding whether to open a
        /// document for the clicked column.
        /// </summary>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            isPdf = true;
        }


        #region pdf

        /// <summary>
        /// Builds the mode's report object from the project, the chosen product and result, and
        /// data from DoCalc.calculate, which is cast to the mode's calculator class and so must
        /// still hold a calculation of the same mode. Any mode besides MRC and RES is treated as
        /// SLS. Names and versions are filled in, the images are written, the object is serialized
        /// to newpdfoutput.json and PdfEngine.exe is run on it.
        /// </summary>
        private void BuildPdf(ResultDataViewDORVADEX result, string p)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            Pdf pdf;
            bool pdfDebug = false;
            switch (projectData.program)
            {
                case "MRC":
                    pdf = new PdfMRC(projectData,
                        result.product,
                        result.resultData,
                        ((MRC.Calculate.CalculateMRC) DoCalc.calculate).layout,
                        ((MRC.Calculate.CalculateMRC) DoCalc.calculate).designActions,
                        pdfDebug);
                    break;

                case "RES":
                    pdf = new PdfRES(projectData,
                        result.product,
                        result.resultData,
                        ((RES.Calculate.CalculateRES) DoCalc.calculate).beamCalculation,
                        pdfDebug);
                    break;

                default:
                    pdf = new PdfSLS(projectData,
                        result.product,
                        result.resultData,
                        ((SLS.Calculate.CalculateSLS) DoCalc.calculate).designFactors,
                        ((SLS.Calculate.CalculateSLS) DoCalc.calculate).designLoads,
                        pdfDebug);
                    break;
            }

            // The output file name is the current local time as fourteen digits, year down to
            // second, followed by .pdf.
            pdf.pdfInfo.fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
            switch (projectData.program)
            {
                case "MRC":
                    pdf.pdfInfo.companyName = sqliteDORVADEX.MRC_name;
                    break;

                case "RES":
                    pdf.pdfInfo.companyName = sqliteDORVADEX.RES_name;
                    break;

                default:
                    pdf.pdfInfo.companyName = sqliteDORVADEX.SLS_name;
                    break;
            }

            // Version of the running assembly, printed in the report next to the datafile version
            // found by BuildInfoMenu.
            pdf.pdfInfo.programVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            pdf.pdfInfo.datafileVersion = datafileversion;

            // The logo and the 3D render are written into the mode's img folder before the engine
            // starts reading the JSON.
            BuildPdfStaticImages();

            // The engine receives this path as its first argument, so the name must match the one
            // built in StartProcess.
            File.WriteAllText(Helper.Helper.unpackDirectory + "\\newpdfoutput.json", JsonConvert.SerializeObject(pdf));

            StartProcess(pdf);

            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Makes sure pdfreport\&lt;MODE&gt;\img exists under the unpack folder, writes the print
        /// logo there as logo.jpg and renders the current scene at 2200 by 1800 under the name
        /// &lt;MODE&gt;Struct with the same product, coordinates and installation distance as the
        /// live view.
        /// </summary>
        private void BuildPdfStaticImages()
        {
            string path = Helper.Helper.unpackDirectory + "pdfreport\\" + projectData.program.ToUpper() + "\\img\\";
            if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);

            WriteFile(path, "logo.jpg", sqliteDORVADEX.printLogo);
            graphics.TakeScreen(2200, 1800, glControl.Width, glControl.Height, true, path,
                projectData.program.ToUpper() + "Struct", projectData, selectedProduct, screwCoordinates, screwCoordinates2, installationDistance);
        }

        /// <summary>
        /// Writes the byte array to path plus filename, creating or truncating the file; path and
        /// name are joined as plain strings, so path must end with a separator.
        /// </summary>
        private void WriteFile(string path, string filename, byte[] fileToSave)
        {
            MemoryStream ms = new MemoryStream(fileToSave);
            FileStream fs = new FileStream(path + filename, FileMode.Create, FileAccess.ReadWrite);
            fs.Write(fileToSave, 0, fileToSave.Length);
            ms.Dispose();
            fs.Dispose();
        }

        /// <summary>
        /// Runs PdfEngine.exe from the application folder with no window, passing the quoted JSON
        /// path and the lower-case mode. exitCode starts at -1, so when starting the engine throws,
        /// the catch shows the message and the PDF is then reported as failed. The report is opened
        /// only if an exit code of 0 or more was read and the file at resourcesPath plus fileName
        /// exists.
        /// </summary>
        private void StartProcess(Pdf pdf)
        {
            int exitCode = -1;

            var startInfo = new ProcessStartInfo();
            startInfo.FileName = (AppDomain.CurrentDomain.BaseDirectory + "\\PdfEngine.exe");
            startInfo.Arguments = " \"" + Helper.Helper.unpackDirectory + "\\newpdfoutput.json\" " + projectData.program.ToLower();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.CreateNoWindow = true;

            Mouse.OverrideCursor = Cursors.Wait;
            Process pr = new Process();
            try
            {
                pr = Process.Start(startInfo);
                
                pr.WaitForExit(30000); // Timeout de 30 segundos
                exitCode = pr.ExitCode;
                if (!pr.HasExited)
                {
                    pr.Kill();
                }
            }
            catch (Exception e)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show(e.Message);
            }

            Mouse.OverrideCursor = Cursors.Arrow;

            if (exitCode >= 0 && File.Exists(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName))
            {
                // Polls every 750 ms until the file exists and the engine process has exited, then
                // opens the PDF with the shell's default handler.
                bool condition = false;
                while (!condition || !pr.HasExited)
                {
                    condition = File.Exists(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName);
                    System.Threading.Thread.Sleep(750);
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
        /// Only one row carries the selector arrow: the loop clears the first row found with one,
        /// the new row gets it and the grid is refreshed to show it. After an image click the
        /// column header decides what SelectPdf opens. The product and result go to the 3D view,
        /// and the selection is reset to -1 so clicking the same row again still raises
        /// SelectionChanged; that reset re-enters this handler, which the index check turns into a
        /// repaint only.
        /// </summary>
        private void dataVerified_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dataVerified.SelectedIndex >= 0)
            {
                foreach (ResultDataViewDORVADEX rdv in approvedList)
                {
                    if (rdv.selector != null)
                    {
                        rdv.selector = null;
                        break;
                    }
                }
                ((ResultDataViewDORVADEX)dataVerified.SelectedItem).selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources._1419175657_arrow_right_01_24));
                dataVerified.Items.Refresh();

                if (dataVerified.SelectedItem != null)
                {
                    if (dataVerified.CurrentCell.Column != null && isPdf)
                    {
                        SelectPdf((ResultDataViewDORVADEX)dataVerified.SelectedItem, dataVerified.CurrentCell.Column.Header.ToString());
                        isPdf = false;
                    }

                    SelectProductFor3D(((ResultDataViewDORVADEX)dataVerified.SelectedItem).product,
                        ((ResultDataViewDORVADEX)dataVerified.SelectedItem).resultData);
                }
                dataVerified.SelectedIndex = -1;
            }

            if (glControl != null) glControl.Invalidate();
        }

        /// <summary>
        /// Turns a chosen product and result into the screw positions the scene draws. MRC reads
        /// member 1's coordinates from the last calculation, or member 2's when member 1 has none,
        /// and does not use the result. RES reads the layout coordinates from the result, or one
        /// point at (0, 0) without a result. SLS draws nftot screws spaced by geometry.iz, plus a
        /// second row only for a crossed pair. Coordinates are truncated to int.
        /// </summary>
        private void SelectProductFor3D(ProductDORVADEX prod, ResultData result)
        {
            selectedProduct = prod;
            // The second row is cleared up front, so only an SLS crossed pair sets it again and
            // every other case draws one row.
            screwCoordinates2 = null;
            if (projectData.program.Equals("MRC"))
            {
                screwCoordinates = new List<System.Drawing.Point>();
                MRC.Calculate.Coordinate[] coords = null;
                if (((MRC.Calculate.CalculateMRC)DoCalc.calculate).layout.member1.coordinates != null)
                    coords = ((MRC.Calculate.CalculateMRC)DoCalc.calculate).layout.member1.coordinates;
                else if (((MRC.Calculate.CalculateMRC)DoCalc.calculate).layout.member2.coordinates != null)
                    coords = ((MRC.Calculate.CalculateMRC)DoCalc.calculate).layout.member2.coordinates;

                if (coords != null)
                {
                    foreach (MRC.Calculate.Coordinate c in coords)
                    {
                        screwCoordinates.Add(new System.Drawing.Point((int)c.X,(int)c.Y));
                    }
                }
            }
            else if (projectData.program.Equals("RES"))
            {
                screwCoordinates = new List<System.Drawing.Point>();
                RES.Calculate.ResultDataRES res = (RES.Calculate.ResultDataRES) result;
                if (res != null)
                {
                    foreach (RES.Calculate.Point p in res.designProcedure.layout.screwsCoordinates)
                    {
                        screwCoordinates.Add(new System.Drawing.Point((int)p.X,(int)p.Y));
                    }
                }
                else
                {
                    screwCoordinates.Add(new System.Drawing.Point(0,0));
                }
            }
            else
            {
                screwCoordinates = new List<System.Drawing.Point>();
                SLS.Calculate.ResultDataSLS res = (SLS.Calculate.ResultDataSLS) result;

                // Without a result SLS draws one screw at X = 0.75 d at half member 1's height,
                // mirrored to -0.75 d for a crossed pair: d 8 and height 200 give (6, 100) and
                // (-6, 100).
                if (res == null)
                {
                    System.Drawing.Point screw = new System.Drawing.Point();
                    System.Drawing.Point screw2 = new System.Drawing.Point();
                    
                    screw.X = (int)(0.75 * (double) prod.screw_diam.d);
                    double y = ((MemberSLS) projectData.projectArea.member1).height / 2;
                    
                    screwCoordinates.Add(new System.Drawing.Point(screw.X, (int) y));

                    if (((ProjectAreaSLS)projectData.projectArea).screwArrangement == ScrewArrangement.CROSSED_SCREW_PAIR)
                    {
                        screwCoordinates2 = new List<System.Drawing.Point>();
                        screw2.X = (int)(-(0.75 * (double) prod.screw_diam.d));
                        screwCoordinates2.Add(new System.Drawing.Point(screw2.X, (int) y));
                    }
                }
                else
                {
                    // With a result the first X is half of member 2's base minus a2cg, shifted by
                    // +0.75 d for the first row of a crossed pair and -0.75 d for the second, and
                    // each next screw moves by -iz. Base 120, a2cg 30, d 8, iz 50 and nftot 2 give
                    // X 36 and -14 in one row, 24 and -26 in the other.
                    int nScrews = res.nftot;
                    double distBetweenScrews = res.geometry.iz;
                    // Stored for the scene and the screenshots; only this branch updates it.
                    installationDistance = ((SLS.Calculate.ProductDependantDataSLS)res.productDependantData).penetrationLength.id;
                    double y = ((MemberSLS) projectData.projectArea.member1).height / 2;

                    System.Drawing.Point screw = new System.Drawing.Point();
                    System.Drawing.Point screw2 = new System.Drawing.Point();
                    
                    if (((ProjectAreaSLS)projectData.projectArea).screwArrangement == ScrewArrangement.SINGLE_SLANTED_SCREW)
                    {
                        screw.X = (int) ((((MemberSLS) projectData.projectArea.member2)._base / 2) -
                                         res.geometry.a2cg);
                    }
                    else
                    {
                        screw.X = (int) ((((MemberSLS) projectData.projectArea.member2)._base / 2) -
                                         res.geometry.a2cg + (double)prod.screw_diam.d * 0.75);
                        screw2.X = (int) ((((MemberSLS) projectData.projectArea.member2)._base / 2) -
                                          res.geometry.a2cg - (double)prod.screw_diam.d * 0.75);

                    }

                    if (((ProjectAreaSLS)projectData.projectArea).screwArrangement == ScrewArrangement.CROSSED_SCREW_PAIR) 
                        screwCoordinates2 = new List<System.Drawing.Point>();
                    for (int i = 0; i < nScrews; i++)
                    {
                        screwCoordinates.Add(new System.Drawing.Point((int) (screw.X - distBetweenScrews * i), (int) y));
                        if (((ProjectAreaSLS)projectData.projectArea).screwArrangement == ScrewArrangement.CROSSED_SCREW_PAIR) 
                            screwCoordinates2.Add(new System.Drawing.Point((int) (screw2.X - distBetweenScrews * i), (int) y));
                    }
                }
            }
            
            if (glControl != null) glControl.Invalidate();
        }

        /// <summary>
        /// Unsuitable rows have no usable result, so the product is passed with a null result: RES
        /// then draws one screw at (0, 0) and SLS its default position, while MRC still uses the
        /// last calculation's layout. This grid opens no documents.
        /// </summary>
        private void dataNonValidated_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData.program.Equals("RES")) screwCoordinates = null;
            if (dataNonValidated.SelectedIndex >= 0)
            {
                foreach (ResultDataViewDORVADEX rdv in unsuitableList)
                {
                    if (rdv.selector != null)
                    {
                        rdv.selector = null;
                        break;
                    }
                }
                ((ResultDataViewDORVADEX)dataNonValidated.SelectedItem).selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources._1419175657_arrow_right_01_24));
                dataNonValidated.Items.Refresh();

                if (dataNonValidated.SelectedItem != null)
                {
                    SelectProductFor3D(((ResultDataViewDORVADEX)dataNonValidated.SelectedItem).product, null);
                }
                dataNonValidated.SelectedIndex = -1;
            }

            if (glControl != null) glControl.Invalidate();
        }

        /// <summary>
        /// Same flow as the approved grid over the rejected list, including document opening after
        /// an image click and the -1 reset that lets the same row be picked again.
        /// </summary>
        private void dataNonVerified_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dataNonVerified.SelectedIndex >= 0)
            {
                foreach (ResultDataViewDORVADEX rdv in rejectedList)
                {
                    if (rdv.selector != null)
                    {
                        rdv.selector = null;
                        break;
                    }
                }
                ((ResultDataViewDORVADEX)dataNonVerified.SelectedItem).selector = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources._1419175657_arrow_right_01_24));
                dataNonVerified.Items.Refresh();

                if (dataNonVerified.SelectedItem != null)
                {
                    if (dataNonVerified.CurrentCell.Column != null && isPdf)
                    {
                        SelectPdf((ResultDataViewDORVADEX)dataNonVerified.SelectedItem, dataNonVerified.CurrentCell.Column.Header.ToString());
                        isPdf = false;
                    }

                    SelectProductFor3D(((ResultDataViewDORVADEX)dataNonVerified.SelectedItem).product,
                        ((ResultDataViewDORVADEX)dataNonVerified.SelectedItem).resultData);
                }
                dataNonVerified.SelectedIndex = -1;
            }

            if (glControl != null) glControl.Invalidate();
        }

        /// <summary>
        /// Hand cursor while the pointer is over the image, arrow otherwise; the override applies
        /// to the whole window until changed.
        /// </summary>
        private void Image_MouseEnter(object sender, MouseEventArgs e)
        {
            if (((Image) sender).IsMouseOver) Mouse.OverrideCursor = Cursors.Hand;
            else Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Commit step for every edited input: parses the layout and the mode's text boxes into
        /// projectData, keeping only values inside each range, rewrites the boxes from the model,
        /// recalculates, refreshes the grids, marks the project unsaved and repaints. The boxes
        /// must hold parsable text; the focus and key handlers replace empty text with 0 before
        /// calling here, since Parse throws on an empty string.
        /// </summary>
        public void UpdateProjectData()
        {
            UpdateLayoutData();

            switch (program.ToUpper())
            {
                case "MRC":
                    UpdateMRCData();
                    break;

                case "RES":
                    UpdateRESData();
                    break;

                case "SLS":
                    UpdateSLSData();
                    break;
            }

            UpdateGuiInputs();
            StartCalc();
            UpdateGuiOuput();

            isAlreadySaved = false;

            if (glControl != null) glControl.Invalidate();
        }

        /// <summary>
        /// Clears OutputManager first so only messages from this run are listed. A passing
        /// DoCalculation refreshes the grids; a failing one hides them and lists every error, then
        /// every warning, each as a line starting with "- ", so one error and one warning give two
        /// lines. A new CalcDefiner is made per run, and any exception is shown in a message box
        /// instead of reaching the caller.
        /// </summary>
        private void StartCalc()
        {
            try
            {
                OutputManager.OutputManager.Reset();
                if (DoCalc.DoCalculation(projectData, productList, GetCalcDefiner()))
                {
                    this.precheckPassed = true;
                    UpdateGuiOuput();
                }
                else
                {
                    this.precheckPassed = false;
                    string strErrors = "";
                    foreach (string str in OutputManager.OutputManager.GetAllOfLevel(Level.ERROR, false))
                    {
                        strErrors += "- " + str + "\n";
                    }
                    foreach (string str in OutputManager.OutputManager.GetAllOfLevel(Level.WARNING, false))
                    {
                        strErrors += "- " + str + "\n";
                    }
                    gridOutput.Visibility = Visibility.Hidden;
                    lblErrors.Visibility = Visibility.Visible;
                    lblErrors.Content = strErrors;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void UpdateLayoutData()
        {
            if (program.ToUpper().Equals("MRC"))
            { 
                // MRC keeps each spacing only when it lies from 5 to 500 inclusive; a value
                // outside is dropped and the box reverts when UpdateGuiInputs runs.
                if (Double.Parse(txtSSperp.Text) >= 5d && Double.Parse(txtSSperp.Text) <=500d)
                    projectData.projectArea.layout.sPerp = Double.Parse(txtSSperp.Text);

                if (Double.Parse(txtSSpar.Text) >= 5d && Double.Parse(txtSSpar.Text) <= 500d)
                    projectData.projectArea.layout.sPar = Double.Parse(txtSSpar.Text);

                // A count is kept only when it lies from 1 to 30 and the two typed counts multiply
                // to at least 2, so a single screw is never stored. Counts 1 and 1 give product 1
                // and neither is stored; 1 and 2 store both.
                if (int.Parse(txtNperp.Text) >= 1 && int.Parse(txtNperp.Text) <= 30 && (int.Parse(txtNperp.Text) * int.Parse(txtNpar.Text) >= 2))
                    projectData.projectArea.layout.nPerp = int.Parse(txtNperp.Text);

                if (int.Parse(txtNpar.Text) >= 1 && int.Parse(txtNpar.Text) <= 30 && (int.Parse(txtNperp.Text) * int.Parse(txtNpar.Text) >= 2))
                    projectData.projectArea.layout.nPar = int.Parse(txtNpar.Text);
            }
            else
            {
                // Outside MRC all four layout values are stored without range checks.
                projectData.projectArea.layout.nPar = int.Parse(txtNpar.Text);
                projectData.projectArea.layout.nPerp = int.Parse(txtNperp.Text);
                projectData.projectArea.layout.sPar = double.Parse(txtSSpar.Text);
                projectData.projectArea.layout.sPerp = double.Parse(txtSSperp.Text);
            }
        }

        /// <summary>
        /// Predrilling depth is stored unchecked; heights and bases must lie from 60 to 1000,
        /// except member 2's height, from 60 to 500. CheckValue bounds are inclusive, so 60 is
        /// accepted and 59.9 is not.
        /// </summary>
        private void UpdateSLSData()
        {
            ProjectAreaSLS projArea = (ProjectAreaSLS) projectData.projectArea;
            projArea.predrillingDepth = double.Parse(txtPredrillingDepth.Text);

            MemberSLS m1 = (MemberSLS) projectData.projectArea.member1;
            if (CheckValue(double.Parse(txtSLSHeight1.Text), 60, 1000)) m1.height = double.Parse(txtSLSHeight1.Text);
            if (CheckValue(double.Parse(txtSLSBase1.Text), 60, 1000)) m1._base = double.Parse(txtSLSBase1.Text);

            MemberSLS m2 = (MemberSLS) projectData.projectArea.member2;
            if (CheckValue(double.Parse(txtSLSHeight2.Text), 60, 500)) m2.height = double.Parse(txtSLSHeight2.Text);
            if (CheckValue(double.Parse(txtSLSBase2.Text), 60, 1000)) m2._base = double.Parse(txtSLSBase2.Text);

            UpdateRES_SLS_loadsData();
        }

        /// <summary>
        /// Both single load values must lie from 0 to 400 inclusive; values outside keep the stored
        /// load.
        /// </summary>
        private void UpdateRES_SLS_loadsData()
        {
            PermanentLoadsRES_SLS permanentLoads = (PermanentLoadsRES_SLS) projectData.loads.permanent;
            if (CheckValue(double.Parse(txtFg.Text), 0, 400)) permanentLoads.fg = double.Parse(txtFg.Text);

            VariableLoadsRES_SLS variableLoads = (VariableLoadsRES_SLS) projectData.loads.variable;
            if (CheckValue(double.Parse(txtFq.Text), 0, 400)) variableLoads.fq = double.Parse(txtFq.Text);
        }

        /// <summary>
        /// Checks depend on the member type and on values stored earlier in this method, so the
        /// order matters. For a notched beam the notch depth must be below the beam height, the
        /// support height at most the notch depth just stored, and the support length at most the
        /// overhang stored before this call, since the overhang is read last. For a reinforcement
        /// beam the load span must exceed the height.
        /// </summary>
        private void UpdateRESData()
        {
            ProjectAreaRES projArea = (ProjectAreaRES) projectData.projectArea;

            MemberRES m1 = (MemberRES) projectData.projectArea.member1;
            if (CheckValue(double.Parse(txtRESHeight1.Text), 60, 1000)) m1.height = double.Parse(txtRESHeight1.Text);
            if (CheckValue(double.Parse(txtRESBase1.Text), 60, 1000)) m1._base = double.Parse(txtRESBase1.Text);

            if (m1 is NotchedBeam)
            {
                NotchedBeam beam = (NotchedBeam) m1;
                if (double.Parse(txtRESNotchDepth.Text) < m1.height &&
                    CheckValue(double.Parse(txtRESNotchDepth.Text), 20, 500))
                    beam.notchedDepth = double.Parse(txtRESNotchDepth.Text);

                if (double.Parse(txtSupportHeight.Text) <= beam.notchedDepth &&
                    CheckValue(double.Parse(txtSupportHeight.Text), 60, 500))
                    projArea.support.height = double.Parse(txtSupportHeight.Text);

                if (double.Parse(txtSupportLength.Text) <= m1.overhangLength &&
                    CheckValue(double.Parse(txtSupportLength.Text), 60, 500))
                    projArea.support.length = double.Parse(txtSupportLength.Text);

                if (CheckValue(double.Parse(txtRESOverhangLength.Text), 60, 1000))
                    m1.overhangLength = double.Parse(txtRESOverhangLength.Text);
            }
            else if (m1 is ReinforcementBeam)
            {
                ReinforcementBeam beam = (ReinforcementBeam) m1;

                if (double.Parse(txtRESNotchDepth.Text) > m1.height &&
                    CheckValue(double.Parse(txtRESNotchDepth.Text), 60, 500))
                    beam.loadSpan = double.Parse(txtRESNotchDepth.Text);

                if (CheckValue(double.Parse(txtSupportHeight.Text), 60, 500))
                    projArea.support.height = double.Parse(txtSupportHeight.Text);

                if (CheckValue(double.Parse(txtSupportLength.Text), 60, 500))
                    projArea.support.length = double.Parse(txtSupportLength.Text);

                // The overhang of a reinforcement beam is read only for an end support, so the box
                // blanked for an intermediate support is never parsed.
                if (projArea.support.type == SupportType.END_SUPPORT &&
                    CheckValue(double.Parse(txtRESOverhangLength.Text), 60, 1000))
                    m1.overhangLength = double.Parse(txtRESOverhangLength.Text);
            }

            // The support base must not exceed member 1's base as just stored, and must lie from
            // 60 to 500.
            if (double.Parse(txtSupportBase.Text) <= m1._base && CheckValue(double.Parse(txtSupportBase.Text), 60, 500))
                projArea.support._base = double.Parse(txtSupportBase.Text);

            projArea.predrillingDepth = double.Parse(txtPredrillingDepth.Text);

            UpdateRES_SLS_loadsData();
        }

        /// <summary>
        /// Inclusive range test: true when min &lt;= value &lt;= max.
        /// </summary>
        private bool CheckValue(double value, double min, double max)
        {
            if (value >= min && value <= max) return true;

            return false;
        }

        /// <summary>
        /// Overlap length must lie from 10 to 1000; for RELATIVE_ANGLE_90 it must also be at least
        /// member 2's typed width, otherwise at least the typed spacing times (count - 1) plus 20.
        /// With spacing 40 and count 4 the minimum is 40 * 3 + 20 = 140, so 130 is dropped and 150
        /// is kept.
        /// </summary>
        private void UpdateMRCData()
        {
            ConnectionLayoutMRC cl = (ConnectionLayoutMRC) projectData.projectArea.layout;
            if (Double.Parse(txtLover.Text) >= 10 && Double.Parse(txtLover.Text) <= 1000)
            {
                if (((ProjectAreaMRC) projectData.projectArea).applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90)
                {
                    if (Double.Parse(txtLover.Text) >= Double.Parse(txtMRCWidth2.Text)) 
                        cl.overlapLength = Double.Parse(txtLover.Text);
                }
                else 
                { 
                    double minOverlapLength = Double.Parse(txtSSpar.Text) * (int.Parse(txtNpar.Text) - 1) + 20;
                    if (Double.Parse(txtLover.Text) >= minOverlapLength) 
                        cl.overlapLength = Double.Parse(txtLover.Text);
                }
            }

            MemberMRC m1 = (MemberMRC) projectData.projectArea.member1;
            // The thickness range depends on the member's group: the group equal to text key 932
            // accepts 5 to 75, any other 10 to 1000.
            if (m1.material.group.Equals(Helper.Helper.getWords("932")))
            {
                if (Double.Parse(txtMRCThickness1.Text) >= 5 && Double.Parse(txtMRCThickness1.Text) <= 75)
                    m1.thickness = Double.Parse(txtMRCThickness1.Text);
            }
            else
            {
                if (Double.Parse(txtMRCThickness1.Text) >= 10 && Double.Parse(txtMRCThickness1.Text) <= 1000)
                    m1.thickness = Double.Parse(txtMRCThickness1.Text);
            }

            if (Double.Parse(txtMRCWidth1.Text) >= 10 && Double.Parse(txtMRCWidth1.Text) <= 1000)
                m1.width = Double.Parse(txtMRCWidth1.Text);

            MemberMRC m2 = (MemberMRC) projectData.projectArea.member2;
            if (m2.material.group.Equals(Helper.Helper.getWords("932")))
            {
                if (Double.Parse(txtMRCThickness2.Text) >= 5 && Double.Parse(txtMRCThickness2.Text) <= 75)
                    m2.thickness = Double.Parse(txtMRCThickness2.Text);
            }
            else
            {
                if (Double.Parse(txtMRCThickness2.Text) >= 10 && Double.Parse(txtMRCThickness2.Text) <= 1000)
                    m2.thickness = Double.Parse(txtMRCThickness2.Text);
            }

            if (Double.Parse(txtMRCWidth2.Text) >= 10 && Double.Parse(txtMRCWidth2.Text) <= 1000)
                m2.width = Double.Parse(txtMRCWidth2.Text);

            MemberMRC m3 = (MemberMRC) projectData.projectArea.member3;
            // Member 3's thickness always follows member 1, matching the locked member 3 inputs of
            // a DOUBLE connection.
            m3.thickness = m1.thickness;
            if (Double.Parse(txtMRCWidth3.Text) >= 10 && Double.Parse(txtMRCWidth3.Text) <= 1000)
                m3.width = Double.Parse(txtMRCWidth3.Text);

            // mg and mq accept 0 to 50, while hg, vg, hq and vq accept 0 to 150; each value is
            // checked alone and one outside its range keeps the stored value.
            PermanentLoadsMRC permanentLoads = (PermanentLoadsMRC) projectData.loads.permanent;
            if (Double.Parse(txtMg.Text) >= 0 && Double.Parse(txtMg.Text) <= 50)
                permanentLoads.mg = Double.Parse(txtMg.Text);
            if (Double.Parse(txtHg.Text) >= 0 && Double.Parse(txtHg.Text) <= 150)
                permanentLoads.hg = Double.Parse(txtHg.Text);
            if (Double.Parse(txtVg.Text) >= 0 && Double.Parse(txtVg.Text) <= 150)
                permanentLoads.vg = Double.Parse(txtVg.Text);

            VariableLoadsMRC variableLoads = (VariableLoadsMRC) projectData.loads.variable;
            if (Double.Parse(txtMq.Text) >= 0 && Double.Parse(txtMq.Text) <= 50)
                variableLoads.mq = Double.Parse(txtMq.Text);
            if (Double.Parse(txtHq.Text) >= 0 && Double.Parse(txtHq.Text) <= 150)
                variableLoads.hq = Double.Parse(txtHq.Text);
            if (Double.Parse(txtVq.Text) >= 0 && Double.Parse(txtVq.Text) <= 150)
                variableLoads.vq = Double.Parse(txtVq.Text);
        }

        /// <summary>
        /// Saves a 2200 by 1800 render of the scene, named by the current time to the second, into
        /// the saved folder; when that folder no longer exists it warns and uses the user's
        /// Personal folder instead. Errors from rendering or writing are shown in a message box.
        /// </summary>
        private void btnScreenshot_Click(object sender, RoutedEventArgs e)
        {
            string outputPath = userSettings.savePath;

            if (!Directory.Exists(outputPath))
            {
                System.Windows.Forms.MessageBox.Show(Helper.Helper.getWords("0220") + " " + outputPath,
                    Helper.Helper.getWords("0219"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                outputPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            try
            {
                graphics.TakeScreen(2200, 1800, glControl.Width, glControl.Height, true, outputPath,
                    DateTime.Now.ToString("yyyyMMddHHmmss"),
                    projectData, selectedProduct, screwCoordinates, screwCoordinates2, installationDistance);

                MessageBox.Show(Helper.Helper.getWords("0218") + " " + outputPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region Inicio

        /// <summary>
        /// Builds or rebuilds the whole window for the mode. A new model and a cleared 3D selection
        /// come first, since every later step reads projectData. LoadData loads data and texts
        /// before the menus and branding use them. Handlers are wired only on the first start,
        /// since mnuNew reuses the same controls and wiring again would run every handler twice.
        /// After InitCombos, a restart sets each material combo to 0 so the group, category and
        /// material chain runs again for the new model.
        /// </summary>
        private void StartProgram()
        {
            projectData = new BaseDORVADEX(program);
            calcDefiner = GetCalcDefiner();
            settingsFileName = program + "userSettings.json";
            screwCoordinates = screwCoordinates2 = null;
            selectedProduct = null;

            gridOutput.IsEnabled = false;
            InitForm();
            InitChecks();

            LoadData();
            SetLanguagesMenu();
            BuildInfoMenu();
            CustomizeForm();

            if (!restart)
            {
                ManageHandlers(grdGenericInput);
                ManageHandlers(grdLoadsInput);
                ManageHandlers(grdGeneralMembers);

                ComboBoxHandlers();
            }

            InitCombos();
            if (restart)
            {
                switch (projectData.program)
                {
                    case "MRC":
                        cmbMRCMaterialGroup1.SelectedIndex = 0;
                        cmbMRCMaterialGroup2.SelectedIndex = 0;
                        cmbMRCMaterialGroup3.SelectedIndex = 0;
                        cmbMRCMaterialCategory1.SelectedIndex = 0;
                        cmbMRCMaterialCategory2.SelectedIndex = 0;
                        cmbMRCMaterialCategory3.SelectedIndex = 0;
                        cmbMRCMaterial1.SelectedIndex = 0;
                        cmbMRCMaterial2.SelectedIndex = 0;
                        cmbMRCMaterial3.SelectedIndex = 0;
                        break;

                    case "RES":
                        cmbRESMaterialCategory1.SelectedIndex = 0;
                        cmbRESMaterial1.SelectedIndex = 0;
                        break;

                    case "SLS":
                        cmbSLSMaterialCategory1.SelectedIndex = 0;
                        cmbSLSMaterialCategory2.SelectedIndex = 0;
                        cmbSLSMaterial1.SelectedIndex = 0;
                        cmbSLSMaterial2.SelectedIndex = 0;
                        break;
                }
            }

            // Inputs are filled from the new model and a first calculation runs before the splash
            // is closed.
            UpdateGuiInputs();
            StartCalc();

            if (!restart)
            {
                while (winSplash.IsActive)
                {
                    winSplash.Close();
                }

                if (winSplash.IsActive)
                {
                    winSplash.Close();
                }
            }

            if (projectData.program == "RES") graphics.camera.ResetCamera(0, 0, 18);
            else graphics.camera.ResetCamera(0.75, 0.45, 18);

            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Rebuilds the language menu from the loaded languages, keeping those whose
        /// NailingPlates_abilitation is 1. Each item is named mnu plus the language name without
        /// spaces, and availableLanguages keeps the matching ID and name, so the click handler and
        /// UpdateMnuLanguageBorder can map an item back to its language by that name.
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

                    MenuItem menuItem = new MenuItem();
                    menuItem.Name = "mnu" + name.Replace(" ", "");
                    menuItem.Header = name;
                    menuItem.Foreground = Brushes.Black;
                    menuItem.Click += mnuLanguages_Click;
                    menuItem.Icon = new Image {Source = Helper.Helper.byteToBitmapImage(languages[i].Flag)};

                    mnuLanguages.Items.Add(menuItem);
                    availableLanguages.Add(new LanguageView(id, name));
                }
            }

            UpdateMnuLanguageBorder();
        }

        /// <summary>
        /// Finds the clicked item's language by name, applies its texts, retranslates the form,
        /// saves the choice to both the program and the launcher settings files and recalculates;
        /// the border pass afterwards highlights only the selected language.
        /// </summary>
        private void mnuLanguages_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem mnu = (MenuItem) sender;
                {
                    for (int i = 0; i < availableLanguages.Count; i++)
                    {
                        if (mnu.Name.Contains(availableLanguages[i].name.Replace(" ", "")))
                        {
                            selectedLanguage = languages.SingleOrDefault(x => x.ID == availableLanguages[i].ID);
                            Helper.Helper.UpdateLangSetting(selectedLanguage, Helper.Helper.words, isDebug);
                            TranslateForm();

                            userSettings.savedLanguage = availableLanguages[i].ID;
                            userSettings.SaveSettings(userID, settingsFileName);
                            userSettings.SaveSettings(userID, launcherSettingsFileName);
                            
                            mnu.BorderBrush = Brushes.LightBlue;
                            mnu.BorderThickness = new Thickness(2);

                            StartCalc();
                        }
                    }
                }
            }

            UpdateMnuLanguageBorder();
        }

        /// <summary>
        /// Highlights with a 2-pixel light blue border the item whose name contains the selected
        /// language's name without spaces and clears the border on every other item.
        /// </summary>
        private void UpdateMnuLanguageBorder()
        {
            foreach (MenuItem mnu in mnuLanguages.Items)
            {
                if (mnu.Name.Contains(selectedLanguage.Name.Replace(" ", "")))
                {
                    mnu.BorderBrush = Brushes.LightBlue;
                    mnu.BorderThickness = new Thickness(2);
                }
                else
                {
                    mnu.BorderBrush = Brushes.Transparent;
                    mnu.BorderThickness = new Thickness(0);
                }
            }
        }

        /// <summary>
        /// Three handlers serve many combos and tell them apart by the digit in the control name.
        /// Check boxes get the same handler for Checked and Unchecked so both states reach the
        /// model. This runs before InitCombos, so the first fill of the combos already reaches the
        /// handlers, where the RemovedItems guards skip it.
        /// </summary>
        private void ComboBoxHandlers()
        {
            cmbApplicationType.SelectionChanged += cmbApplicationType_SelectionChanged;
            cmbConnectionType.SelectionChanged += cmbConnectionType_SelectionChanged;
            cmbLoadsDuration.SelectionChanged += cmbLoadsDuration_SelectionChanged;
            cmbMRCMaterialGroup1.SelectionChanged += cmbMaterialGroup_SelectionChanged;
            cmbMRCMaterialGroup2.SelectionChanged += cmbMaterialGroup_SelectionChanged;
            cmbMRCMaterialGroup3.SelectionChanged += cmbMaterialGroup_SelectionChanged;
            cmbMRCMaterialCategory1.SelectionChanged += cmbMaterialCategory_SelectionChanged;
            cmbMRCMaterialCategory2.SelectionChanged += cmbMaterialCategory_SelectionChanged;
            cmbMRCMaterialCategory3.SelectionChanged += cmbMaterialCategory_SelectionChanged;
            cmbRESMaterialCategory1.SelectionChanged += cmbMaterialCategory_SelectionChanged;
            cmbSLSMaterialCategory1.SelectionChanged += cmbMaterialCategory_SelectionChanged;
            cmbSLSMaterialCategory2.SelectionChanged += cmbMaterialCategory_SelectionChanged;
            cmbMRCMaterial1.SelectionChanged += cmbMaterial_SelectionChanged;
            cmbMRCMaterial2.SelectionChanged += cmbMaterial_SelectionChanged;
            cmbMRCMaterial3.SelectionChanged += cmbMaterial_SelectionChanged;
            cmbRESMaterial1.SelectionChanged += cmbMaterial_SelectionChanged;
            cmbSLSMaterial1.SelectionChanged += cmbMaterial_SelectionChanged;
            cmbSLSMaterial2.SelectionChanged += cmbMaterial_SelectionChanged;
            cmbScrewArrangement.SelectionChanged += cmbScrewArrangement_SelectionChanged;
            cmbServiceClass.SelectionChanged += cmbServiceClass_SelectionChanged;
            cmbSupportType.SelectionChanged += cmbSupportType_SelectionChanged;
            cmbCalculationType.SelectionChanged += cmbCalculationType_SelectionChanged;
            chkPredrill.Checked += chkPredrill_Checked;
            chkPredrill.Unchecked += chkPredrill_Checked;
            chkWasher.Checked += chkWasher_Checked;
            chkWasher.Unchecked += chkWasher_Checked;
            chkRopeEffect.Checked += chkRopeEffect_Checked;
            chkRopeEffect.Unchecked += chkRopeEffect_Checked;
        }

        /// <summary>
        /// Applies mode branding: the window icon is extracted to the unpack folder when missing,
        /// the menu icons are saved once to the temp folder as PNG files and loaded from there, and
        /// the intro and company logos come from the SQLiteData store with background colours taken
        /// from each image by the helper.
        /// </summary>
        private void CustomizeForm()
        {
            if (!File.Exists(Helper.Helper.unpackDirectory + program + "icon.ico")) Helper.Helper.ExtractIcon(program);

            Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + program + "icon.ico", UriKind.Absolute));

            string mnuNewIcon = Path.GetTempPath() + "mnuNew.png";
            string mnuSaveIcon = Path.GetTempPath() + "mnuSave.png";
            string mnuOpenIcon = Path.GetTempPath() + "mnuOpen.png";
            string mnuExitIcon = Path.GetTempPath() + "mnuExit.png";

            if (!File.Exists(mnuNewIcon)) Properties.Resources.erase.Save(mnuNewIcon);
            if (!File.Exists(mnuSaveIcon)) Properties.Resources.disk.Save(mnuSaveIcon);
            if (!File.Exists(mnuOpenIcon)) Properties.Resources.open_file.Save(mnuOpenIcon);
            if (!File.Exists(mnuExitIcon)) Properties.Resources.Exit.Save(mnuExitIcon);

            mnuNew.Icon = new Image {Source = new BitmapImage(new Uri(mnuNewIcon, UriKind.Absolute)), Height = 16, Width = 16};
            mnuOpen.Icon = new Image {Source = new BitmapImage(new Uri(mnuOpenIcon, UriKind.Absolute)), Height = 16, Width = 16};
            mnuSave.Icon = new Image {Source = new BitmapImage(new Uri(mnuSaveIcon, UriKind.Absolute)), Height = 16, Width = 16};
            mnuExit.Icon = new Image {Source = new BitmapImage(new Uri(mnuExitIcon, UriKind.Absolute)), Height = 16, Width = 16};

            btnScreenshot.Background = new ImageBrush(Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources.camera1)));

            System.Drawing.Color companyLogoColor = new System.Drawing.Color();
            System.Drawing.Color introBigLogoColor = new System.Drawing.Color();

            switch (program.ToUpper())
            {
                case "MRC":
                    imgIntro.Source = Helper.Helper.byteToBitmapImage(sqliteDORVADEX.MRCintroLogo);
                    imgCompanyLogo.Source = Helper.Helper.byteToBitmapImage(sqliteDORVADEX.MRClogo);
                    companyLogoColor = Helper.Helper.GetLogoColor(sqliteDORVADEX.MRClogo);
                    introBigLogoColor = Helper.Helper.GetIntroColor(sqliteDORVADEX.MRCintroLogo);
                    break;

                case "RES":
                    imgIntro.Source = Helper.Helper.byteToBitmapImage(sqliteDORVADEX.RESintroLogo);
                    imgCompanyLogo.Source = Helper.Helper.byteToBitmapImage(sqliteDORVADEX.RESlogo);
                    companyLogoColor = Helper.Helper.GetLogoColor(sqliteDORVADEX.RESlogo);
                    grdCompanyLogo.Background = new SolidColorBrush(
                        Color.FromArgb(companyLogoColor.A, companyLogoColor.R, companyLogoColor.G, companyLogoColor.B));
                    introBigLogoColor = Helper.Helper.GetIntroColor(sqliteDORVADEX.RESintroLogo);
                    break;

                case "SLS":
                    imgIntro.Source = Helper.Helper.byteToBitmapImage(sqliteDORVADEX.SLSintroLogo);
                    imgCompanyLogo.Source = Helper.Helper.byteToBitmapImage(sqliteDORVADEX.SLSlogo);
                    companyLogoColor = Helper.Helper.GetLogoColor(sqliteDORVADEX.SLSlogo);
                    grdCompanyLogo.Background = new SolidColorBrush(
                        Color.FromArgb(companyLogoColor.A, companyLogoColor.R, companyLogoColor.G, companyLogoColor.B));
                    introBigLogoColor = Helper.Helper.GetIntroColor(sqliteDORVADEX.SLSintroLogo);
                    break;
            }

            // Applied after the switch for every mode, so MRC also gets the company logo colour as
            // its background.
            grdCompanyLogo.Background = new SolidColorBrush(
                Color.FromArgb(companyLogoColor.A, companyLogoColor.R, companyLogoColor.G, companyLogoColor.B));
            grdIntroImage.Background = new SolidColorBrush(Color.FromArgb(introBigLogoColor.A, introBigLogoColor.R,
                introBigLogoColor.G, introBigLogoColor.B));
        }

        /// <summary>
        /// Sets the check boxes from the new model; washer exists only on ProjectAreaMRC and rope
        /// effect only on ProjectAreaSLS, so each is read only in its mode.
        /// </summary>
        private void InitChecks()
        {
            chkPredrill.IsChecked = projectData.projectArea.predrill;

            if (program.ToUpper().Equals("MRC"))
                chkWasher.IsChecked = ((ProjectAreaMRC) projectData.projectArea).washer;
            if (program.ToUpper().Equals("SLS"))
                chkRopeEffect.IsChecked = ((ProjectAreaSLS) projectData.projectArea).ropeEffect;
        }

        /// <summary>
        /// Fills every combo whose items are translated text, so it runs again after each language
        /// change. Each combo's index is read before its items are replaced and restored
        /// afterwards, keeping the user's choices across a language switch; with no prior selection
        /// the first item is used, or the model's value for the load duration. MRC members 1 and 3
        /// get both groups and member 2 only the first; RES and SLS get the categories of keys 933
        /// and 934.
        /// </summary>
        private void InitCombos()
        {
            List<string> list = new List<string>();
            List<string> list2 = new List<string>();
            List<string> list3 = new List<string>();

            if (projectData.program.Equals("MRC"))
            {
                list.Add(Helper.Helper.getWords("931"));
                list.Add(Helper.Helper.getWords("932")); // Steel
                list2.Add(Helper.Helper.getWords("931"));
            }
            else
            {
                list3.Add(Helper.Helper.getWords("933"));
                list3.Add(Helper.Helper.getWords("934"));
            }

            int index = cmbServiceClass.SelectedIndex;
            // SLS offers two service classes; a restored index is reused as is, and the program
            // string does not change within one window.
            int[] item = {1, 2, 3};
            int[] item2 = {1, 2};
            if (projectData.program.Equals("SLS"))
                cmbServiceClass.ItemsSource = item2;
            else
                cmbServiceClass.ItemsSource = item;
            cmbServiceClass.SelectedIndex = (index != -1) ? index : 0;

            index = cmbLoadsDuration.SelectedIndex;
            string[] item3 =
            {
                Helper.Helper.getWords("0074"), Helper.Helper.getWords("0073"), Helper.Helper.getWords("0072"),
                Helper.Helper.getWords("0071"), Helper.Helper.getWords("0070")
            };
            cmbLoadsDuration.ItemsSource = item3;
            cmbLoadsDuration.SelectedIndex = (index != -1) ? index : (int) projectData.loads.loadsDuration;

            List<string> item4 = new List<string>();

            switch (program.ToUpper())
            {
                case "MRC":
                    index = cmbConnectionType.SelectedIndex;
                    string[] item11 = {Helper.Helper.getWords("929"), Helper.Helper.getWords("930")};
                    cmbConnectionType.ItemsSource = item11;
                    cmbConnectionType.SelectedIndex = (index != -1) ? index : 0;

                    index = cmbApplicationType.SelectedIndex;
                    string[] item41 = {Helper.Helper.getWords("858"), Helper.Helper.getWords("859")};
                    cmbApplicationType.ItemsSource = item41;
                    cmbApplicationType.SelectedIndex = (index != -1) ? index : 0;

                    index = cmbCalculationType.SelectedIndex;
                    item4.Add(Helper.Helper.getWords("0014").ToUpper());
                    cmbCalculationType.ItemsSource = item4;
                    cmbCalculationType.SelectedIndex = (index != -1) ? index : 0;

                    index = cmbMRCMaterialGroup1.SelectedIndex;
                    cmbMRCMaterialGroup1.ItemsSource = list;
                    // A combo already at 0 is cleared first, so setting it again raises
                    // SelectionChanged and rebuilds the category and material lists from the newly
                    // translated group text.
                    if (cmbMRCMaterialGroup1.SelectedIndex == 0) cmbMRCMaterialGroup1.SelectedIndex = -1;
                    cmbMRCMaterialGroup1.SelectedIndex = (index != -1) ? index : 0;

                    index = cmbMRCMaterialGroup2.SelectedIndex;
                    cmbMRCMaterialGroup2.ItemsSource = list2;
                    if (cmbMRCMaterialGroup2.SelectedIndex == 0) cmbMRCMaterialGroup2.SelectedIndex = -1;
                    cmbMRCMaterialGroup2.SelectedIndex = (index != -1) ? index : 0;

                    index = cmbMRCMaterialGroup3.SelectedIndex;
                    cmbMRCMaterialGroup3.ItemsSource = list;
                    if (cmbMRCMaterialGroup3.SelectedIndex == 0) cmbMRCMaterialGroup3.SelectedIndex = -1;
                    cmbMRCMaterialGroup3.SelectedIndex = (index != -1) ? index : 0;

                    cmbMRCMaterialGroup1.Items.Refresh();
                    cmbMRCMaterialGroup2.Items.Refresh();
                    cmbMRCMaterialGroup3.Items.Refresh();

                    break;

                case "RES":
                    index = cmbRESMaterialCategory1.SelectedIndex;
                    cmbRESMaterialCategory1.ItemsSource = list3;
                    if (cmbRESMaterialCategory1.SelectedIndex == 0) cmbRESMaterialCategory1.SelectedIndex = -1;
                    cmbRESMaterialCategory1.SelectedIndex = (index != -1) ? index : 0;
                    cmbRESMaterialCategory1.Items.Refresh();

                    index = cmbApplicationType.SelectedIndex;
                    string[] item5 = {Helper.Helper.getWords("860"), Helper.Helper.getWords("861")};
                    cmbApplicationType.ItemsSource = item5;
                    cmbApplicationType.SelectedIndex = (index != -1) ? index : 0;

                    index = cmbSupportType.SelectedIndex;
                    string[] item6 = {Helper.Helper.getWords("862"), Helper.Helper.getWords("863")};
                    cmbSupportType.ItemsSource = item6;
                    cmbSupportType.SelectedIndex = (index != -1) ? index : 0;

                    index = cmbCalculationType.SelectedIndex;
                    item4.Add(Helper.Helper.getWords("864").ToUpper());
                    cmbCalculationType.ItemsSource = item4;
                    cmbCalculationType.SelectedIndex = (index != -1) ? index : 0;

                    break;

                case "SLS":
                    index = cmbSLSMaterialCategory1.SelectedIndex;
                    cmbSLSMaterialCategory1.ItemsSource = list3;
                    if (cmbSLSMaterialCategory1.SelectedIndex == 0) cmbSLSMaterialCategory1.SelectedIndex = -1;
                    cmbSLSMaterialCategory1.SelectedIndex = (index != -1) ? index : 0;

                    index = cmbSLSMaterialCategory2.SelectedIndex;
                    cmbSLSMaterialCategory2.ItemsSource = list3;
                    if (cmbSLSMaterialCategory2.SelectedIndex == 0) cmbSLSMaterialCategory2.SelectedIndex = -1;
                    cmbSLSMaterialCategory2.SelectedIndex = (index != -1) ? index : 0;

                    cmbSLSMaterialCategory1.Items.Refresh();
                    cmbSLSMaterialCategory2.Items.Refresh();

                    index = cmbScrewArrangement.SelectedIndex;
                    string[] item7 = {Helper.Helper.getWords("865"), Helper.Helper.getWords("867")};
                    cmbScrewArrangement.ItemsSource = item7;
                    cmbScrewArrangement.SelectedIndex = (index != -1) ? index : 0;

                    index = cmbCalculationType.SelectedIndex;
                    item4.Add(Helper.Helper.getWords("864").ToUpper());
                    cmbCalculationType.ItemsSource = item4;
                    cmbCalculationType.SelectedIndex = (index != -1) ? index : 0;

                    break;
            }
        }

        /// <summary>
        /// Attaches focus and key handlers to every TextBox in the grid and in nested Grids,
        /// recursively; txtNpar and txtNperp get the integer key filter and all other boxes the
        /// decimal one. Only Grid children are searched, so a box inside another kind of panel gets
        /// no handlers.
        /// </summary>
        private void ManageHandlers(Grid grd)
        {
            foreach (var c in grd.Children)
            {
                if (c is TextBox)
                {
                    TextBox child = (TextBox) c;

                    child.LostFocus += txt_LostFocus;
                    child.GotFocus += txt_GotFocus;

                    if (child.Name.Equals("txtNpar") || child.Name.Equals("txtNperp")) child.KeyDown += txtInteger_KeyDown;
                    else child.KeyDown += txtDecimal_KeyDown;
                }
                else if (c is Grid)
                {
                    Grid child = (Grid) c;
                    ManageHandlers(child);
                }
            }
        }

        /// <summary>
        /// Remembers the text on entry so leaving the box commits only a real change, selects all
        /// so typing replaces the value, and dismisses the intro on first use.
        /// </summary>
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox) sender;
            txtChanged = tb.Text;
            tb.SelectAll();

            if (imgIntro.Visibility == Visibility.Visible) DisableIntroImage();
        }

        /// <summary>
        /// Empty text becomes "0" before the compare, because UpdateProjectData parses every box.
        /// Entering with "120" and leaving with "120" does nothing; leaving with "" writes "0",
        /// which differs, and commits.
        /// </summary>
        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox) sender;
            if (tb.Text.Equals("")) tb.Text = "0";

            if (!((TextBox) sender).Text.Equals(txtChanged)) UpdateProjectData();
        }

        /// <summary>
        /// Return commits the box, after replacing empty text with 0. Other keys go through the
        /// helper's number and comma filters, and the length limit of 5 is applied only when no
        /// text is selected, so typing over a selection is not limited.
        /// </summary>
        private void txtInteger_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                TextBox tb = (TextBox) sender;
                if (tb.Text.Equals("")) tb.Text = "0";
                UpdateProjectData();
            }
            else
            {
                if (e.Key != System.Windows.Input.Key.Tab || e.Key != System.Windows.Input.Key.Return)
                {
                    TextBox tb = (TextBox) sender;

                    Helper.Helper.IsNumber(e);
                    Helper.Helper.IsComma(e);

                    if (tb.SelectedText.Length <= 0) Helper.Helper.CheckStringLength(e, tb.Text, 5);
                }
            }
        }


        /// <summary>
        /// Return commits as in the integer handler. Other keys pass the number filter, then the
        /// helper rewrites the text for decimal separators; assigning Text moves the caret, so the
        /// saved position is restored and advanced by one after a comma, period or keypad decimal
        /// key, leaving the caret after the new separator.
        /// </summary>
        private void txtDecimal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                TextBox tb = (TextBox) sender;
                if (tb.Text.Equals("")) tb.Text = "0";

                UpdateProjectData();
            }
            else
            {
                if (e.Key != System.Windows.Input.Key.Tab || e.Key != System.Windows.Input.Key.Return)
                {
                    if (sender is TextBox)
                    {
                        TextBox tb = (TextBox) sender;

                        Helper.Helper.IsNumber(e);
                        int carretPos = tb.CaretIndex;
                        tb.Text = Helper.Helper.CheckCommas(e, tb.Text, carretPos);

                        if (e.Key == System.Windows.Input.Key.OemComma || e.Key == System.Windows.Input.Key.OemPeriod ||
                            e.Key == System.Windows.Input.Key.Decimal)
                            tb.CaretIndex = carretPos + 1;

                        if (tb.SelectedText.Length <= 0) Helper.Helper.CheckStringLength(e, tb.Text, 5);
                    }
                }
            }
        }

        /// <summary>
        /// Shifts controls up once to close gaps left by controls hidden for the mode. It runs from
        /// the first SizeChanged because the RES and SLS branches use ActualHeight, which is only
        /// known after layout. MRC shrinks the layout grid by 60 and moves three grids up by 60;
        /// RES moves the application type and predrilling rows up by 30; SLS moves the screw
        /// arrangement row up by 90 and the checks up by the hidden grids' heights plus 90.
        /// </summary>
        private void InputElementsPositions()
        {
            switch (program.ToUpper())
            {
                case "MRC":
                    grdConnectionLayout.Height -= 60;

                    grdScrewNumberSpacing.Margin =
                        new Thickness(0, grdScrewNumberSpacing.Margin.Top - 60, 0,
                            0);
                    grdEdges.Margin =
                        new Thickness(0, grdEdges.Margin.Top - 60, 0, 0);
                    grdChecks.Margin =
                        new Thickness(0, grdChecks.Margin.Top - 60, 0, 0);
                    break;

                case "RES":
                    lblApplicationType.Margin = new Thickness(lblApplicationType.Margin.Left,
                        lblApplicationType.Margin.Top - 30, 0, 0);
                    cmbApplicationType.Margin = new Thickness(cmbApplicationType.Margin.Left,
                        cmbApplicationType.Margin.Top - 30, 0, 0);

                    lblMMpredrillingDepth.Margin = new Thickness(lblMMpredrillingDepth.Margin.Left,
                        lblMMpredrillingDepth.Margin.Top - 30, 0, 0);
                    lblPredrillingDepth.Margin = new Thickness(lblPredrillingDepth.Margin.Left,
                        lblPredrillingDepth.Margin.Top - 30, 0, 0);
                    txtPredrillingDepth.Margin = new Thickness(txtPredrillingDepth.Margin.Left,
                        txtPredrillingDepth.Margin.Top - 30, 0, 0);

                    grdChecks.Margin = new Thickness(0,
                        grdChecks.Margin.Top - grdEdges.ActualHeight - 60 -
                        grdScrewNumberSpacing.ActualHeight, 0, 0);
                    break;

                case "SLS":
                    cmbScrewArrangement.Margin = new Thickness(cmbScrewArrangement.Margin.Left,
                        cmbScrewArrangement.Margin.Top - 90, 0, 0);
                    lblScrewArrangement.Margin = new Thickness(lblScrewArrangement.Margin.Left,
                        lblScrewArrangement.Margin.Top - 90, 0, 0);

                    grdChecks.Margin = new Thickness(0,
                        grdChecks.Margin.Top - grdEdges.ActualHeight - 90 -
                        grdScrewNumberSpacing.ActualHeight, 0, 0);

                    chkRopeEffect.Margin = new Thickness(chkRopeEffect.Margin.Left,
                        chkRopeEffect.Margin.Top - chkRopeEffect.Height, chkRopeEffect.Margin.Right,
                        chkRopeEffect.Margin.Bottom);
                    break;
            }

            starting = false;
        }

        /// <summary>
        /// Shows the input groups of the mode and hides the others; screenshots stay disabled until
        /// the 3D view exists. Only SLS hides grdSupport and disables the layout inputs here.
        /// </summary>
        private void InitForm()
        {
            btnScreenshot.IsEnabled = false;
            grdGenericInput.Visibility = Visibility.Visible;
            grdLoadsInput.Visibility = Visibility.Visible;
            grdConnectionLayout.Visibility = Visibility.Visible;

            switch (program.ToUpper())
            {
                case "MRC":
                    grdEdges.Visibility = Visibility.Visible;
                    grdMembersMRC.Visibility = Visibility.Visible;
                    grdMembersRES.Visibility = Visibility.Hidden;
                    grdMembersSLS.Visibility = Visibility.Hidden;
                    grdLoadsMRC.Visibility = Visibility.Visible;
                    grdLoadsOthers.Visibility = Visibility.Hidden;
                    chkWasher.Visibility = Visibility.Visible;
                    chkRopeEffect.Visibility = Visibility.Hidden;
                    cmbConnectionType.Visibility = Visibility.Visible;
                    lblConnectionType.Visibility = Visibility.Visible;
                    cmbScrewArrangement.Visibility = Visibility.Hidden;
                    lblScrewArrangement.Visibility = Visibility.Hidden;
                    cmbApplicationType.Visibility = Visibility.Visible;
                    lblApplicationType.Visibility = Visibility.Visible;
                    break;

                case "RES":
                    grdEdges.Visibility = Visibility.Hidden;
                    grdMembersMRC.Visibility = Visibility.Hidden;
                    grdMembersRES.Visibility = Visibility.Visible;
                    grdMembersSLS.Visibility = Visibility.Hidden;
                    grdLoadsMRC.Visibility = Visibility.Hidden;
                    grdLoadsOthers.Visibility = Visibility.Visible;
                    chkWasher.Visibility = Visibility.Hidden;
                    chkRopeEffect.Visibility = Visibility.Hidden;
                    cmbConnectionType.Visibility = Visibility.Hidden;
                    lblConnectionType.Visibility = Visibility.Hidden;
                    cmbScrewArrangement.Visibility = Visibility.Hidden;
                    lblScrewArrangement.Visibility = Visibility.Hidden;
                    cmbApplicationType.Visibility = Visibility.Visible;
                    lblApplicationType.Visibility = Visibility.Visible;
                    break;

                case "SLS":
                    grdEdges.Visibility = Visibility.Hidden;
                    grdSupport.Visibility = Visibility.Hidden;
                    grdMembersMRC.Visibility = Visibility.Hidden;
                    grdMembersRES.Visibility = Visibility.Hidden;
                    grdMembersSLS.Visibility = Visibility.Visible;
                    grdLoadsMRC.Visibility = Visibility.Hidden;
                    grdLoadsOthers.Visibility = Visibility.Visible;
                    chkWasher.Visibility = Visibility.Hidden;
                    chkRopeEffect.Visibility = Visibility.Visible;
                    cmbConnectionType.Visibility = Visibility.Hidden;
                    lblConnectionType.Visibility = Visibility.Hidden;
                    cmbScrewArrangement.Visibility = Visibility.Visible;
                    lblScrewArrangement.Visibility = Visibility.Visible;
                    cmbApplicationType.Visibility = Visibility.Hidden;
                    lblApplicationType.Visibility = Visibility.Hidden;
                    DisableTextBox(grdConnectionLayout);
                    break;
            }
        }

        /// <summary>
        /// Hides the screw number and spacing grid; in SLS it also hides the predrilling depth row,
        /// and in RES it relabels the shared depth box for the beam type and enables the support
        /// type only for a reinforcement beam.
        /// </summary>
        private void DisableTextBox(Grid grd)
        {
            grdScrewNumberSpacing.Visibility = Visibility.Hidden;

            if (projectData.program.Equals("SLS"))
            {
                txtPredrillingDepth.Visibility = Visibility.Hidden;
                lblPredrillingDepth.Visibility = Visibility.Hidden;
                lblMMpredrillingDepth.Visibility = Visibility.Hidden;
            }
            else if (projectData.program.Equals("RES"))
            {
                if (((ProjectAreaRES) projectData.projectArea).applicationType == ApplicationTypeRES.NOTCHED_BEAM)
                {
                    lblRESNotchDepth.Content = Helper.Helper.getWords("0866");
                    cmbSupportType.IsEnabled = false;
                    lblSupportType.IsEnabled = false;
                }
                else
                {
                    lblRESNotchDepth.Content = Helper.Helper.getWords("0760");
                    lblSupportType.IsEnabled = true;
                    cmbSupportType.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Enables the TextBox children directly inside the grid, not those in nested grids, and
        /// shows the screw number and spacing grid again.
        /// </summary>
        private void EnableTextBox(Grid grd)
        {
            foreach (var c in grd.Children)
            {
                if (c is TextBox)
                {
                    TextBox child = (TextBox) c;
                    child.IsEnabled = true;
                }
            }

            grdScrewNumberSpacing.Visibility = Visibility.Visible;
        }

        #endregion

        #region Set LanguageText

        /// <summary>
        /// Sets the shared unpack path first, since every later file path is built from it. It
        /// loads the branding store, shows the splash and applies the window layout on first start,
        /// and loads the user settings. Without wcpdatafile.mdb it closes the splash, reports it
        /// and ends the process with code -1, since no product or material list can be built.
        /// Title, product list, languages and translation follow, in that order because
        /// TranslateForm reads the language texts.
        /// </summary>
        private void LoadData()
        {
            Helper.Helper.unpackDirectory = unpackDirectory;
            sqliteDORVADEX = new SQLiteData();
            sqliteDORVADEX.LoadData(Helper.Helper.unpackDirectory);

            if (!restart)
            {
                winSplash = new Splash(sqliteDORVADEX.SplashImage);
            }

            Mouse.OverrideCursor = Cursors.Wait;

            if (!restart)
            {
                winSplash.Show();
            }

            userSettings = userSettings.LoadSettings(userID, settingsFileName);

            if (!restart)
            {
                WindowLayout();
            }

            if (File.Exists(Helper.Helper.unpackDirectory + "wcpdatafile.mdb"))
            {
                mdbDORVADEX = new Datafile();
                mdbDORVADEX.LoadData(Helper.Helper.unpackDirectory + "wcpdatafile.mdb");
            }
            else
            {
                if (!restart)
                {
                    while (winSplash.IsActive)
                    {
                        winSplash.Close();
                    }

                    if (winSplash.IsActive)
                    {
                        winSplash.Close();
                    }
                }
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show("Datafile not found");
                Environment.Exit(-1);
            }

            SetProgramTitle();
            productList = GenerateProductList();
            GetLanguages();
            TranslateForm();
        }

        /// <summary>
        /// A saved size above zero in both directions restores position and size with manual
        /// placement; otherwise the window is centred.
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
        /// Stores size and position truncated to whole pixels, so a width of 1024.6 is saved as
        /// 1024, together with the window state.
        /// </summary>
        private void SaveWindowLayout()
        {
            userSettings.FormSize = new Size((int) this.Width, (int) this.Height);
            userSettings.FormLocation = new System.Drawing.Point((int) this.Left, (int) this.Top);
            userSettings.FormState = this.WindowState;
        }

        /// <summary>
        /// Selects the saved language when its ID exists and the default language otherwise;
        /// SingleOrDefault gives null when no language has that ID and throws when several share
        /// it. Texts come from galdavo_language.mdb, table mod3 for MRC, mod4 for RES and mod5 for
        /// any other mode.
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

            string tableStr = "";
            if (projectData.program.Equals("MRC")) tableStr = "mod3";
            else if (projectData.program.Equals("RES")) tableStr = "mod4";
            else tableStr = "mod5";

            Helper.Helper.UpdateLangSetting(selectedLanguage, LanguageText.GetAll(Helper.Helper.unpackDirectory + "\\galdavo_language.mdb", tableStr), isDebug);
        }

        /// <summary>
        /// Builds one product per dowel, diameter and length, so a dowel with two diameters of
        /// three lengths each yields six products, each sharing its dowel and diameter objects. fu
        /// is looked up once per product from the dowel's material table and row.
        /// </summary>
        public List<Product> GenerateProductList()
        {
            List<Product> res = new List<Product>();

            foreach (Dowel d in mdbDORVADEX.dowels)
            {
                foreach (Screw_diameter sd in d.diameters)
                {
                    foreach (Screw_length sl in sd.lengths)
                    {
                        ProductDORVADEX p = new ProductDORVADEX();
                        p.dowel = d;
                        p.screw_diam = sd;
                        p.screw_length = sl;
                        p.dowel.Screws_type_Head = d.Screws_type_Head;
                        p.fu = GetFu(mdbDORVADEX.materials, d.lib_table, d.lib_material_ID);
                        res.Add(p);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// The table name is matched without case, and each library has its own strength column: fu
        /// for coated steel, fu_16 for carbon steel and Rm_le8 for stainless. An unknown table
        /// gives 0; for a known table the row ID must exist in it.
        /// </summary>
        private double GetFu(GALDAVO.Data.Material material, string table, int line)
        {
            double fu = 0;
            switch (table.ToLower())
            {
                case "lib_s_coa":
                    fu = material.Lib_S_Coa.Find(x => x.ID == line).fu;
                    break;
                case "lib_s_car":
                    fu = material.Lib_S_Car.Find(x => x.ID == line).fu_16;
                    break;
                case "lib_s_stai":
                    fu = material.Lib_S_Stai.Find(x => x.ID == line).Rm_le8;
                    break;
                default:
                    break;
            }
            return fu;
        }

        /// <summary>
        /// MRC and RES get their own definers; any other program string falls back to the SLS
        /// definer.
        /// </summary>
        public CalcDefiner GetCalcDefiner()
        {
            CalcDefiner cd;
            switch (projectData.program)
            {
                case "MRC":
                    cd = new CalcDefinerMRC();
                    break;
                case "RES":
                    cd = new CalcDefinerRES();
                    break;
                default:
                    cd = new CalcDefinerSLS();
                    break;
            }
            return cd;
        }

        /// <summary>
        /// The title is the mode's program name from the store, followed by " - " and the project
        /// name when one is given.
        /// </summary>
        private void SetProgramTitle(string projectName = "")
        {
            string programName = "";
            if (projectData.program.Equals("MRC"))
                programName = sqliteDORVADEX.MRC_name;
            else if (projectData.program.Equals("RES"))
                programName = sqliteDORVADEX.RES_name;
            else
                programName = sqliteDORVADEX.SLS_name;

            if (projectName.Length == 0) this.Title = programName;
            else this.Title = programName + " - " + projectName;
        }

        /// <summary>
        /// Sets every menu, label, tab and column header from text keys for the current language,
        /// then rebuilds the combos, whose items are translated strings, and reruns the
        /// calculation.
        /// </summary>
        private void TranslateForm()
        {
            mnuFile.Header = Helper.Helper.getWords("0003");
            mnuNew.Header = Helper.Helper.getWords("1037");
            mnuSave.Header = Helper.Helper.getWords("0067");
            mnuOpen.Header = Helper.Helper.getWords("0066");
            mnuExit.Header = Helper.Helper.getWords("0114");
            mnuProjectData.Header = Helper.Helper.getWords("0006");
            mnuSafetyFactors.Header = Helper.Helper.getWords("0068");
            mnuLoadsSafetyFactors.Header = Helper.Helper.getWords("674");
            mnuMaterialSafetyFactors.Header = Helper.Helper.getWords("871");
            mnuLanguages.Header = Helper.Helper.getWords("872");
            mnuHelp.Header = Helper.Helper.getWords("0005");
            mnuInfo.Header = Helper.Helper.getWords("0069");

            lblStandard.Content = Helper.Helper.getWords("873");
            tabStandard.Header = Helper.Helper.getWords("874");

            lblCalculationType.Content = Helper.Helper.getWords("0129");
            lblConnectionLayout.Content = Helper.Helper.getWords("0043");
            lblConnectionType.Content = Helper.Helper.getWords("0013");
            lblScrewArrangement.Content = Helper.Helper.getWords("805");

            lblPredrillingDepth.Content = Helper.Helper.getWords("875");
            lblApplicationType.Content = Helper.Helper.getWords("663");
            lblEdges.Content = Helper.Helper.getWords("0010");
            lblLover.Content = Helper.Helper.getWords("876");

            chkPredrill.Content = Helper.Helper.getWords("0056");
            chkWasher.Content = Helper.Helper.getWords("0055");
            chkRopeEffect.Content = Helper.Helper.getWords("0046");

            lblNpar.Content = Helper.Helper.getWords("877");
            lblNperp.Content = Helper.Helper.getWords("879");
            lblSSpar.Content = Helper.Helper.getWords("878");
            lblSSperp.Content = Helper.Helper.getWords("880");

            tabMembers.Header = Helper.Helper.getWords("0009");

            lblMRCMember1.Content = Helper.Helper.getWords("0059") + " 1";
            lblMRCMember2.Content = Helper.Helper.getWords("0059") + " 2";
            lblMRCMember3.Content = Helper.Helper.getWords("0059") + " 3";
            lblMRCWidth1.Content = Helper.Helper.getWords("0060");
            lblMRCWidth2.Content = Helper.Helper.getWords("0060");
            lblMRCWidth3.Content = Helper.Helper.getWords("0060");
            lblMRCThickness1.Content = Helper.Helper.getWords("0080");
            lblMRCThickness2.Content = Helper.Helper.getWords("0080");
            lblMRCThickness3.Content = Helper.Helper.getWords("0080");
            lblMRCMaterialGroup1.Content = Helper.Helper.getWords("856");
            lblMRCMaterialGroup2.Content = Helper.Helper.getWords("856");
            lblMRCMaterialGroup3.Content = Helper.Helper.getWords("856");
            lblMRCMaterialCategory1.Content = Helper.Helper.getWords("0058");
            lblMRCMaterialCategory2.Content = Helper.Helper.getWords("0058");
            lblMRCMaterialCategory3.Content = Helper.Helper.getWords("0058");
            lblMRCMaterial1.Content = Helper.Helper.getWords("857");
            lblMRCMaterial2.Content = Helper.Helper.getWords("857");
            lblMRCMaterial3.Content = Helper.Helper.getWords("857");

            lblRESMember1.Content = Helper.Helper.getWords("0059");
            lblRESBase1.Content = Helper.Helper.getWords("0193");
            lblRESHeight1.Content = Helper.Helper.getWords("0061");
            lblRESNotchDepth.Content = Helper.Helper.getWords("758");
            lblRESOverhangLength.Content = Helper.Helper.getWords("759");
            lblRESMaterialCategory1.Content = Helper.Helper.getWords("0058");
            lblRESMaterial1.Content = Helper.Helper.getWords("857");

            lblSLSMember1.Content = Helper.Helper.getWords("820");
            lblSLSMember2.Content = Helper.Helper.getWords("821");
            lblSLSBase1.Content = Helper.Helper.getWords("0060");
            lblSLSBase2.Content = Helper.Helper.getWords("0060");
            lblSLSHeight1.Content = Helper.Helper.getWords("0061");
            lblSLSHeight2.Content = Helper.Helper.getWords("0061");
            lblSLSMaterialCategory1.Content = Helper.Helper.getWords("0058");
            lblSLSMaterialCategory2.Content = Helper.Helper.getWords("0058");
            lblSLSMaterial1.Content = Helper.Helper.getWords("857");
            lblSLSMaterial2.Content = Helper.Helper.getWords("857");

            lblSupport.Content = Helper.Helper.getWords("757");
            lblSupportBase.Content = Helper.Helper.getWords("0193");
            lblSupportHeight.Content = Helper.Helper.getWords("0061");
            lblSupportLength.Content = Helper.Helper.getWords("0203");
            lblSupportType.Content = Helper.Helper.getWords("754");

            tabLoadsInput.Header = Helper.Helper.getWords("0169");

            lblLoads.Content = Helper.Helper.getWords("0169");
            lblLoadsDuration.Content = Helper.Helper.getWords("0026");
            lblServiceClass.Content = Helper.Helper.getWords("0042");

            lblPermanentLoadsMRC.Content = Helper.Helper.getWords("0063");
            lblVariableLoadsMRC.Content = Helper.Helper.getWords("0064");

            lblPermanentLoadsOthers.Content = Helper.Helper.getWords("0063");
            lblVariableLoadsOthers.Content = Helper.Helper.getWords("0064");

            tabVerifiedScrews.Header = Helper.Helper.getWords("935");
            tabNonVerifiedScrews.Header = Helper.Helper.getWords("936");
            tabNoValidatedScrews.Header = Helper.Helper.getWords("937");
            approvedName.Header = Helper.Helper.getWords("0400");
            approvedPicture.Header = Helper.Helper.getWords("928");
            approvedDiameter.Header = Helper.Helper.getWords("882") + ".";
            approvedLength.Header = Helper.Helper.getWords("0203");
            approvedWarning.Header = Helper.Helper.getWords("883");
            rejectedName.Header = Helper.Helper.getWords("0400");
            rejectedPicture.Header = Helper.Helper.getWords("928");
            rejectedDiameter.Header = Helper.Helper.getWords("882") + ".";
            rejectedLength.Header = Helper.Helper.getWords("0203");
            rejectedWarning.Header = Helper.Helper.getWords("883");
            unsuitableName.Header = Helper.Helper.getWords("0400");
            unsuitableDiameter.Header = Helper.Helper.getWords("882") + ".";
            unsuitableLength.Header = Helper.Helper.getWords("0203");
            unsuitableErrors.Header = Helper.Helper.getWords("888");

            InitCombos();

            StartCalc();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Closes without asking when the intro is still shown or the project was saved since the
        /// last edit. Otherwise ConfirmExit decides: on agreement the layout and settings are saved
        /// and, when modCont is 1, the whole application is shut down; on refusal the close is
        /// cancelled.
        /// </summary>
        private void DORVADEX_Closing(object sender, CancelEventArgs e)
        {
            if (imgIntro.Visibility == Visibility.Visible || isAlreadySaved == true)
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

                    if (sqliteDORVADEX.modCont == 1)
                    {
                        System.Windows.Application.Current.Shutdown();
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void imgIntro_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DisableIntroImage();
        }

        /// <summary>
        /// Replaces the intro with the 3D host, enables the result grids and builds a new GL
        /// control; it is reached from the first click, the first focused box, New and Open.
        /// </summary>
        private void DisableIntroImage()
        {
            imgIntro.Visibility = Visibility.Hidden;
            grdIntroImage.Visibility = Visibility.Hidden;
            winFormHost.Visibility = Visibility.Visible;
            gridOutput.IsEnabled = true;

            Initialize3DGraphics();
        }

        /// <summary>
        /// Yes continues only when the save dialog ends with OK, No continues without saving, and
        /// Cancel or closing the box keeps the window open.
        /// </summary>
        private bool ConfirmExit()
        {
            var result = MessageBox.Show(Helper.Helper.getWords("894"),
                Helper.Helper.getWords("0114"), MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);

            if (result == MessageBoxResult.Yes)
            {
                if (OpenSaveFileDialog() == System.Windows.Forms.DialogResult.OK) return true;

                return false;
            }

            return result == MessageBoxResult.No;
        }

        /// <summary>
        /// SizeNS cursor while over the splitter, arrow otherwise.
        /// </summary>
        private void grdSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            if (grdSplitter.IsMouseOver) Mouse.OverrideCursor = Cursors.SizeNS;
            else Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// After a drag the splitter colour is restored and the 3D view is repainted through the
        /// host's mouse-down handler.
        /// </summary>
        private void grdSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            grdSplitter.Background = Brushes.Gray;
            winFormHost_MouseDown(winFormHost, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
        }

        private void grdSplitter_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            grdSplitter.Background = Brushes.Black;
        }

        private void img_MouseEnterLeave(object sender, MouseEventArgs e)
        {
            if (((Image) sender).IsMouseOver) Mouse.OverrideCursor = Cursors.Hand;
            else Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// The handler removes itself from the window and the output grid, so only the first click
        /// dismisses the intro this way.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DisableIntroImage();
            MouseDown -= Window_MouseDown;
            gridOutput.MouseDown -= Window_MouseDown;
        }

        /// <summary>
        /// The first size change applies the one-time position shifts; every size change repaints
        /// the 3D view.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (starting) InputElementsPositions();
            winFormHost_MouseDown(winFormHost, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
        }

        /// <summary>
        /// Repaints the 3D view once a GL control exists; also called directly by the splitter and
        /// resize handlers.
        /// </summary>
        private void winFormHost_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (glControl != null) glControl.Invalidate();
        }

        private void TxtSSpar_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Modal dialog over the current load factors; after it closes, its factors are copied into
        /// a new model object and the calculation reruns.
        /// </summary>
        private void mnuLoadsSafetyFactors_Click(object sender, RoutedEventArgs e)
        {
            winLoadsPartialSafetyFactors = new LoadsPartialSafetyFactors(projectData.safetyFactors.loadPartialSafetyFactors, this);
            winLoadsPartialSafetyFactors.ShowDialog();
            projectData.safetyFactors.loadPartialSafetyFactors =
                new DORVADEX.Project.LoadsPartialSafetyFactors(winLoadsPartialSafetyFactors.safetyFactors);
            StartCalc();
        }

        /// <summary>
        /// Opens the material factor dialog for the mode; after it closes, the mode's factor set is
        /// copied into a new object of the matching class and the calculation reruns.
        /// </summary>
        private void mnuMaterialSafetyFactors_Click(object sender, RoutedEventArgs e)
        {
            winMaterialPartialSafetyFactors = new MaterialPartialSafetyFactors(projectData.safetyFactors.materialPartialSafetyFactors, this, program);
            winMaterialPartialSafetyFactors.ShowDialog();

            switch (program.ToUpper())
            {
                case "MRC":
                    projectData.safetyFactors.materialPartialSafetyFactors =
                        new MaterialPartialSafetyFactorsMRC(winMaterialPartialSafetyFactors.safetyFactorsMRC);
                    break;

                case "RES":
                    projectData.safetyFactors.materialPartialSafetyFactors =
                        new MaterialPartialSafetyFactorsRES(winMaterialPartialSafetyFactors.safetyFactorsRES);
                    break;

                case "SLS":
                    projectData.safetyFactors.materialPartialSafetyFactors =
                        new MaterialPartialSafetyFactorsSLS(winMaterialPartialSafetyFactors.safetyFactorsSLS);
                    break;
            }
            StartCalc();
        }

        /// <summary>
        /// After the modal dialog closes, its note is copied into a new project note object; no
        /// calculation is needed.
        /// </summary>
        private void mnuProjectData_Click(object sender, RoutedEventArgs e)
        {
            winProjectNote = new ProjectNote(projectData.projectNote, this);
            winProjectNote.ShowDialog();
            projectData.projectNote = new DORVADEX.Project.ProjectNote(winProjectNote.projectNote);
        }

        /// <summary>
        /// After confirmation the window is rebuilt with a new model; restart is set only around
        /// StartProgram so the splash, window layout and handler wiring are skipped, and the
        /// project path is cleared so the next save asks for a file.
        /// </summary>
        private void mnuNew_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(Helper.Helper.getWords("892"), Helper.Helper.getWords("893"), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                restart = true;
                ProjectFilePath = loadedProject = "";
                StartProgram();
                restart = false;
                DisableIntroImage();
            }
        }

        /// <summary>
        /// Pushes pending text into the model first, then asks where to save with the mode's title
        /// and extension. A known project path opens the dialog at that file without an overwrite
        /// prompt; a new project gets one. Picking a different existing file asks once more with OK
        /// or Cancel. The extension is appended when missing, so "beam" is saved as "beam.mrc" in
        /// MRC, and the result tells callers whether saving went ahead.
        /// </summary>
        private System.Windows.Forms.DialogResult OpenSaveFileDialog()
        {
            System.Windows.Forms.DialogResult res = System.Windows.Forms.DialogResult.OK;
            UpdateProjectData();

            string title = "";
            string ext = "";

            switch (program.ToUpper())
            {
                case "MRC":
                    title = "Moment resisting connections";
                    ext = "mrc";
                    break;

                case "RES":
                    title = "Reinforcement screws";
                    ext = "res";
                    break;

                case "SLS":
                    title = "Slanted screws";
                    ext = "sls";
                    break;
            }

            SaveFileDialog save = new SaveFileDialog()
            {
                InitialDirectory = userSettings.savePath,
                Filter = title + " " + Helper.Helper.getWords("895") + " (*." + ext + ")|*" + ext,
                Title = Helper.Helper.getWords("868")
            };

            if (ProjectFilePath != "")
            {
                save.InitialDirectory = Path.GetDirectoryName(ProjectFilePath);
                save.FileName = Path.GetFileName(ProjectFilePath);
                save.OverwritePrompt = false;
            }
            else save.OverwritePrompt = true;

            res = save.ShowDialog();

            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // The folder is remembered and saved even if the extra confirmation below is then
                // cancelled.
                userSettings.savePath = Path.GetDirectoryName(save.FileName);
                userSettings.SaveSettings(userID, settingsFileName);

                if (ProjectFilePath != "" && save.FileName != ProjectFilePath && File.Exists(save.FileName))
                {
                    res = System.Windows.Forms.MessageBox.Show("Save", "Save",
                        System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    if (res == System.Windows.Forms.DialogResult.Cancel) return res;
                }

                ProjectFilePath = save.FileName;
                if (!ProjectFilePath.EndsWith("." + ext)) ProjectFilePath = ProjectFilePath + "." + ext;
                projectData.Save(ProjectFilePath);
            }

            save.Dispose();
            return res;
        }

        /// <summary>
        /// Only a completed save marks the project as saved for the close handler.
        /// </summary>
        private void mnuSave_Click(object sender, RoutedEventArgs e)
        {
            if (OpenSaveFileDialog() == System.Windows.Forms.DialogResult.OK) isAlreadySaved = true;
        }

        /// <summary>
        /// Loads a project of the current mode; when Load reports failure nothing else changes. The
        /// combos are set with loading on so the cascading handlers pick the saved groups,
        /// categories and materials, then the boxes are filled from the model, the calculation
        /// runs, the intro is dismissed and the file name joins the title.
        /// </summary>
        private void mnuOpen_Click(object sender, RoutedEventArgs e)
        {
            var title = "";
            string ext = "";

            switch (program.ToUpper())
            {
                case "MRC":
                    title = "Moment resisting connections";
                    ext = "mrc";
                    break;

                case "RES":
                    title = "Reinforcement screws";
                    ext = "res";
                    break;

                case "SLS":
                    title = "Slanted screws";
                    ext = "sls";
                    break;
            }

            var open = new OpenFileDialog()
            {
                InitialDirectory = userSettings.savePath,
                Filter = title + " " + Helper.Helper.getWords("851") + " (*." + ext + ")|*" + ext,
                Title = Helper.Helper.getWords("847")
            };

            if (!(open.ShowDialog() == System.Windows.Forms.DialogResult.OK)) return;

            string filePath = open.FileName;
            if (!filePath.EndsWith("." + ext)) filePath = filePath + "." + ext;
            if (!projectData.Load(filePath, program)) return;
            ProjectFilePath = filePath;

            loading = true;
            SetCombosAndChecks();
            loading = false;

            UpdateGuiInputs();
            StartCalc();
            DisableIntroImage();
            loadedProject = Path.GetFileName(open.FileName);

            SetProgramTitle(loadedProject);
        }

        /// <summary>
        /// Pushes a loaded model into the combos and check boxes; enum values are cast to indexes,
        /// so item order must match each enum. Group and category combos are cleared before the
        /// saved text is chosen, so the selection handlers fire and refill the dependent lists even
        /// when the saved item equals the current one. Service class is chosen by value since its
        /// items are the class numbers.
        /// </summary>
        private void SetCombosAndChecks()
        {
            cmbCalculationType.SelectedIndex = (int) projectData.projectArea.calculationType;
            cmbLoadsDuration.SelectedIndex = (int) projectData.loads.loadsDuration;
            cmbServiceClass.SelectedItem = projectData.loads.serviceClass;

            chkPredrill.IsChecked = projectData.projectArea.predrill;

            switch (program.ToUpper())
            {
                case "MRC":
                {
                    ProjectAreaMRC pa = (ProjectAreaMRC) projectData.projectArea;
                    cmbApplicationType.SelectedIndex = (int) pa.applicationType;
                    cmbConnectionType.SelectedIndex = (int) pa.connectionType;
                    cmbMRCMaterialGroup1.SelectedIndex = cmbMRCMaterialGroup2.SelectedIndex =
                        cmbMRCMaterialGroup3.SelectedIndex = -1;
                    cmbMRCMaterialGroup1.SelectedItem = pa.member1.material.group;
                    cmbMRCMaterialGroup2.SelectedItem = pa.member2.material.group;
                    cmbMRCMaterialGroup3.SelectedItem = pa.member3.material.group;
                    chkWasher.IsChecked = pa.washer;
                    break;
                }

                case "RES":
                {
                    ProjectAreaRES pa = (ProjectAreaRES) projectData.projectArea;
                    cmbApplicationType.SelectedIndex = (int) pa.applicationType;
                    cmbRESMaterialCategory1.SelectedIndex = -1;
                    cmbRESMaterialCategory1.SelectedItem = projectData.projectArea.member1.material.category;
                    cmbSupportType.SelectedIndex = (int) pa.support.type;
                    break;
                }

                case "SLS":
                {
                    ProjectAreaSLS pa = (ProjectAreaSLS) projectData.projectArea;
                    cmbSLSMaterialCategory1.SelectedIndex = -1;
                    cmbSLSMaterialCategory2.SelectedIndex = -1;
                    cmbSLSMaterialCategory1.SelectedItem = projectData.projectArea.member1.material.category;
                    cmbSLSMaterialCategory2.SelectedItem = projectData.projectArea.member2.material.category;
                    cmbScrewArrangement.SelectedIndex = (int) pa.screwArrangement;
                    chkRopeEffect.IsChecked = pa.ropeEffect;
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the info menu: the window title, the launcher version, the mode's calculation
        /// library, the datafile version, each DORVADEX library except Project (with CalcClasses
        /// shown as Calculate), the mode's other libraries and the OpenGL version. A temporary GL
        /// control is created for the diagnostics, and any failure there only drops the OpenGL
        /// line.
        /// </summary>
        private void BuildInfoMenu()
        {
            DirectoryInfo dir = new DirectoryInfo(Application.StartupPath);

            mnuInfo.Items.Clear();

            var assembly = Assembly.GetExecutingAssembly();
            MenuItem info = new MenuItem();
            info.Header = Title;
            mnuInfo.Items.Add(info);

            mnuInfo.Items.Add(new Separator());

            MenuItem launcherInfo = new MenuItem();
            launcherInfo.Header = "Launcher engine " + Application.ProductVersion;
            mnuInfo.Items.Add(launcherInfo);

            // Libraries named <MODE>.*.dll; those with Calculate in the name are listed here and
            // the others after the DORVADEX libraries.
            FileInfo[] modCalc = dir.GetFiles(program.ToUpper() + ".*.dll");
            foreach (FileInfo file in modCalc)
            {
                MenuItem engineItem = new MenuItem();

                if (file.Name.Contains("Calculate"))
                {
                    engineItem.Header = this.program.ToUpper() + " engine " +
                                     FileVersionInfo.GetVersionInfo(file.FullName).ProductVersion.ToString();
                    mnuInfo.Items.Add(engineItem);
                }
            }

            string[] files = Directory.GetFiles(Directory.GetParent(Directory.GetParent(Helper.Helper.unpackDirectory).ToString()).ToString());
            // The datafile version comes from a zip named like wcpdatafile-A-B.zip, which becomes
            // "Database engine A.B" after the prefix is replaced, the extension removed and
            // hyphens turned into dots. The first search is in the directory reached by applying
            // Directory.GetParent twice to the unpack path.
            datafilename = Array.Find(files,
                file =>
                    Path.GetFileName(file).ToLower().StartsWith("wcpdatafile-") && file.ToLower().EndsWith(".zip"));

            if (datafilename != null)
                datafileversion = Path.GetFileName(datafilename.Replace("wcpdatafile-", "Database engine ")
                    .Replace(".zip", "")
                    .Replace("-", "."));
            else
            {
                //mirar en el folder actual tmb

                files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory);
                datafilename = Array.Find(files,
                    file =>
                        Path.GetFileName(file).ToLower().StartsWith("wcpdatafile-") && file.ToLower().EndsWith(".zip"));

                if (datafilename != null)
                    datafileversion = Path.GetFileName(datafilename.Replace("wcpdatafile-", "Database engine ")
                    .Replace(".zip", "")
                    .Replace("-", "."));
            }

            MenuItem datafileInfo = new MenuItem();
            datafileInfo.Header = datafileversion;
            mnuInfo.Items.Add(datafileInfo);

            // Files of zero length are skipped; a library such as DORVADEX.Graphics3D.dll is
            // listed as "Graphics3D engine" followed by its product version.
            foreach (FileInfo file in dir.GetFiles("DORVADEX.*.dll"))
            {
                if (file.Length != 0)
                {
                    string ver = FileVersionInfo.GetVersionInfo(file.FullName).ProductVersion.ToString();
                    string fileInfo = file.Name.Replace("DORVADEX.", "").Replace(".dll", "") + " engine " + ver;

                    if (!fileInfo.Contains("Project"))
                    {
                        fileInfo = fileInfo.Replace("CalcClasses", "Calculate");
                        MenuItem calcInfo = new MenuItem();
                        calcInfo.Header = fileInfo;
                        mnuInfo.Items.Add(calcInfo);
                    }
                }
            }

            foreach (FileInfo file in modCalc)
            {
                MenuItem engineItem = new MenuItem();

                if (!file.Name.Contains("Calculate"))
                {
                    engineItem.Header = file.Name.Replace(this.program.ToUpper() + ".", "")
                                         .Replace(".dll", "") + " engine " +
                                     FileVersionInfo.GetVersionInfo(file.FullName).ProductVersion.ToString();
                    mnuInfo.Items.Add(engineItem);
                }
            }

            // The control's context is made current so the diagnostics can query the OpenGL
            // version; Initialize3DGraphics later replaces this control.
            glControl = new CustomGLControl();
            glControl.MakeCurrent();
            try
            {
                graphics.DoDiagnostics();

                MenuItem openGLInfo = new MenuItem();
                openGLInfo.Header = "OpenGL " + graphics.openGLversion;
                mnuInfo.Items.Add(openGLInfo);
            }
            catch (Exception)
            {
            }

            mnuInfo.IsEnabled = true;
        }

        #endregion

        /// <summary>
        /// Closing goes through DORVADEX_Closing, so the unsaved-project prompt still applies.
        /// </summary>
        private void mnuExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
