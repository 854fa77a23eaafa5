/*
 * Lets the user edit the two factors GammaMc1 and GammaMc2. Loaded copies the stored values into
 * the text boxes, and the KeyDown handler filters what is typed. OK sets the save flag, marks
 * userChanged if either parsed text differs from the stored value, and then closes. Closing writes
 * the parsed values back only when OK was pressed and every text box holds a value from 1 to 9.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GARVEDOR
{
    using Helper = Helper.Helper;

    /// <summary>
    /// Interaction logic for GammaFactors.xaml
    /// </summary>
    public partial class GammaFactors : Window
    {
        /// <summary>
        /// The constructor replaces this field with the factors passed in, so the initializer's
        /// instance is discarded and Loaded and Closing work on the passed-in object.
        /// </summary>
        public GARVEDOR.Project.GammaFactors gammaFactors = new GARVEDOR.Project.GammaFactors();
        /// <summary>
        /// Only btnOK_Click sets this, so closing the window any other way leaves gammaFactors
        /// unchanged.
        /// </summary>
        private bool save = false;
        private MainWindow parent;

        #region Window
        /// <summary>
        /// // Constructor
        /// </summary>
        /// <param name="sf">Current security factors</param>
        /// <param name="mw">Parent window.</param>
        public GammaFactors(GARVEDOR.Project.GammaFactors sf, MainWindow mw)
        {
            InitializeComponent();
            this.gammaFactors = sf;
            parent = mw;

            #region Translation
            TranslateForm();
            #endregion Translation

            #region Icon
            // The icon is extracted into the unpack directory only when it is missing there, and
            // later openings reuse the file.
            if (!System.IO.File.Exists(Helper.unpackDirectory + "NPicon.ico"))
            {
                Helper.ExtractIcon("NP");
            }
            this.Icon = System.Windows.Media.Imaging.BitmapFrame.Create(new Uri(Helper.unpackDirectory + "NPicon.ico", UriKind.Absolute));
            #endregion Icon
        }

        /// <summary>
        /// Translate form.
        /// </summary>
        private void TranslateForm()
        {
            // translate form
            Title = Helper.getWords("0075");
            btnOK.Content = "Ok";
        }

        private void winGammaFactors_Closing(object sender, CancelEventArgs e)
        {
            if (save && CheckTextBox())
            {
                gammaFactors.GammaMc1 = double.Parse(txtGammaMc1.Text);
                gammaFactors.GammaMc2 = double.Parse(txtGammaMc2.Text);
            }
            else if (save)
            {
                e.Cancel = true;
                save = false;
            }
        }

        /// <summary>
        /// Checks every TextBox in the grid, with both bounds inclusive. An empty box is set to
        /// "0", which then fails the range test, so empty input is rejected. A value of 1 or 9
        /// passes, while 0.5 or 12 shows the message and returns false.
        /// </summary>
        private bool CheckTextBox()
        {
            foreach (object child in grdGammaFactors.Children)
            {
                if (child is TextBox)
                {
                    TextBox txtBox = (TextBox)child;

                    if (txtBox.Text.Equals(""))
                        txtBox.Text = "0";

                    if (double.Parse(txtBox.Text) > 9 || double.Parse(txtBox.Text) < 1)
                    {
                        MessageBox.Show("Invalid value");
                        return false;
                    }
                }
            }
            return true;
        }

        private void winGammaFactors_Loaded(object sender, RoutedEventArgs e)
        {
            // Set data from security factors
            txtGammaMc1.Text = gammaFactors.GammaMc1.ToString();
            txtGammaMc2.Text = gammaFactors.GammaMc2.ToString();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            double mc1, mc2;
            if (!double.TryParse(txtGammaMc1.Text, out mc1) || !double.TryParse(txtGammaMc2.Text, out mc2))
            {
                MessageBox.Show("Invalid value");
                return;
            }
            save = true;
            // Runs before Closing writes anything back, so userChanged compares the typed text
            // against the values that were shown on load.
            if ((gammaFactors.GammaMc1 != mc1 || gammaFactors.GammaMc2 != mc2) && mc1 >= 1 && mc1 <= 9 && mc2 >= 1 && mc2 <= 9)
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

        /// <summary>
        ///  Eingabeformat für Supportbedingung festlegen,
        /// es kann nur eine ganze Zahl angeben werden 
        /// (kein Buchstabe oder Sonderzeichen außer Komma)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox txtBox = (TextBox)sender;
                Helper.IsNumber(e);
                // The caret position is saved first because reassigning Text can move it. After a
                // comma, period or decimal key, it is put back one place further so typing
                // continues after the separator.
                int position = txtBox.CaretIndex;
                txtBox.Text = Helper.CheckCommas(e, txtBox.Text, position);
                if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
                {
                    txtBox.CaretIndex = position + 1;
                }
                // The length check runs after the separator handling and limits the text to 5
                // characters.
                Helper.CheckStringLength(e, txtBox.Text, 5);
            }
        }

        /// <summary>
        /// Im Falle des Fokuses der TextBox wird der gesamte Text in der TextBox selektiert.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Wired to both GotFocus and GotKeyboardFocus. Instead of using sender, it finds
            // whichever grid TextBox is focused and selects all its text, so new typing replaces
            // the old value.
            foreach (object child in grdGammaFactors.Children)
            {
                if (child is TextBox)
                {
                    TextBox txtBox = (TextBox)child;
                    if (txtBox.IsFocused)
                    {
                        txtBox.SelectAll();
                    }
                }
            }
        }
        #endregion Window
    }
}
