/*
 * Dialog that edits one partial safety factor, GammaMc1, on a Project.GammaFactors object passed
 * in by the caller. The constructor keeps that reference, so accepted edits land in the caller's
 * object; it also sets translated texts and the window icon, extracting the icon first if its file
 * is missing. Loading copies the value into the text box, and the OK button flags saving and
 * closes the window. The Closing handler then validates and either writes the value back or
 * cancels the close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SCREWS.Project;
using Helper;

namespace SCREWS
{
    /// <summary>
    /// Interaction logic for GammaFactors.xaml
    /// </summary>
    public partial class GammaFactors : Window
    {
        #region Members

        /// <summary>
        /// The constructor replaces this object with the caller's.
        /// </summary>
        public Project.GammaFactors gammaFactors = new Project.GammaFactors();

        /// <summary>
        /// Only the OK button sets this; closing the window any other way leaves it false and
        /// writes nothing back.
        /// </summary>
        private bool save = false;

        private MainWindow parent;
        #endregion

        #region Constructors
        public GammaFactors(Project.GammaFactors sf, MainWindow mw)
        {
            InitializeComponent();
            this.gammaFactors = sf;
            this.parent = mw;
            TranslateForm();
            if (!System.IO.File.Exists(Helper.Helper.unpackDirectory + "SCREWicon.ico"))
            {
                Helper.Helper.ExtractIcon("SCREW");
            }
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "SCREWicon.ico", UriKind.Absolute));
        }
        #endregion

        #region TranslateForm
        private void TranslateForm()
        {

            Title = Helper.Helper.getWords("0075");
            btnOK.Content = "Ok";
            lblGammaFactorsText.Text = Helper.Helper.getWords("970");
        }
        #endregion

        private void winGammaFactors_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If the check fails, the close is cancelled and save is reset, so the window stays
            // open and a later close without OK does not save.
            if (save && CheckTextBox())
            {
                //fill safetyFactors class
                gammaFactors.GammaMc1 = double.Parse(txtGammaMc.Text);
            }
            else if (save)
            {
                e.Cancel = true;
                save = false;
            }
        }

        /// <summary>
        /// Check Value of TextBoxes
        /// </summary>
        private bool CheckTextBox()
        {
            //check all TextBoxes
            foreach (object item in grdGammaFactors.Children)
            {
                if (item is TextBox)
                {
                    TextBox txt = (TextBox)item;

                    // An empty box becomes 0, which then fails the 1 to 9 range and shows the
                    // message; 1 and 9 themselves are accepted. Parsing uses the current culture.
                    if (txt.Text.Equals(""))
                    {
                        txt.Text = "0";
                    }
                    double parsed;
                    if (!double.TryParse(txt.Text, out parsed) || parsed > 9 | parsed < 1)
                    {
                        MessageBox.Show("Invalid value", "");
                        return false;
                    }
                }
            }
            return true;
        }

        private void winSafetyFactors_Loaded(object sender, RoutedEventArgs e)
        {
            txtGammaMc.Text = gammaFactors.GammaMc1.ToString();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            save = true;
            double value;
            // userChanged is set before Closing validates, and only when the text parses to a
            // value from 1 to 9 that differs from the stored one.
            if (double.TryParse(txtGammaMc.Text, out value) && value >= 1 && value <= 9 && gammaFactors.GammaMc1 != value)
            {
                gammaFactors.userChanged = true;
            }
            Close();
        }

        private void btn_MouseEnterLeave(object sender, MouseEventArgs e)

        {
            if (sender is Button)
            {
                Button btn = (Button)sender;
            }
        }

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox txt = (TextBox)sender;
                Helper.Helper.IsNumber(e);
                int caretIndex = txt.CaretIndex;
                txt.Text = Helper.Helper.CheckCommas(e, txt.Text, caretIndex);
                if ((e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal))
                {
                    // Moves the caret one place after its old position when a decimal separator
                    // key was pressed, since Text was just replaced.
                    txt.CaretIndex = caretIndex + 1;
                }
                Helper.Helper.CheckStringLength(e, txt.Text, 5);
            }
        }

        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            foreach (object item in grdGammaFactors.Children)
            {
                if (item is TextBox)
                {
                    TextBox txt = (TextBox)item;
                    // Selects the whole text of whichever text box in the grid has focus.
                    if (txt.IsFocused)
                    {
                        txt.SelectAll();
                    }
                }
            }
        }
    }
}
