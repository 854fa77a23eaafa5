/*
 * Edits the material partial safety factors of the program's project: gammaM3, gammaM2 and gammaMi
 * for RES, gammaM3 and gammaM2 for SLS, and for MRC gammaM2 split into timber and steel. Only the
 * rows of the program are shown. The values go back into the object it was given only when the
 * window closes after Ok and every shown box holds a value from 1 to 9, so the caller can read the
 * field of its program after ShowDialog in every case.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DORVADEX.Project;

namespace DORVADEX
{
    using Helper = Helper.Helper;

    public partial class MaterialPartialSafetyFactors : Window
    {
        /// <summary>
        /// Only the field of the program chosen in the constructor is set; the other two stay null,
        /// and Loaded and Closing pick the same one through the same switch on program.
        /// </summary>
        public MaterialPartialSafetyFactorsMRC safetyFactorsMRC;
        public MaterialPartialSafetyFactorsRES safetyFactorsRES;
        public MaterialPartialSafetyFactorsSLS safetyFactorsSLS;
        /// <summary>
        /// Upper-cased in the constructor so a lower-case name matches; a name other than MRC, RES
        /// or SLS sets no field and hides no row, and Loaded and Closing then do nothing.
        /// </summary>
        private string program;
        private bool save = false;

        public MaterialPartialSafetyFactors(DORVADEX.Project.MaterialPartialSafetyFactors sf, MainWindow mw, string prog)
        {
            InitializeComponent();
            program = prog.ToUpper();

            switch (program)
            {
                case "MRC":
                    // The cast requires sf to be the subclass of the program; any other type
                    // throws InvalidCastException here.
                    safetyFactorsMRC = (MaterialPartialSafetyFactorsMRC)sf;
                    // Only MRC keeps the steel row, so the shared γM,2 box is relabelled as the
                    // timber value.
                    lblGammaM2.Content = "γM,2 timber";
                    break;

                case "RES":
                    safetyFactorsRES = (MaterialPartialSafetyFactorsRES)sf;
                    // Collapsed boxes are skipped by CheckTextBox, so the hidden rows of RES and
                    // SLS cannot block saving with their unchecked text.
                    lblGammaM2steel.Visibility = txtGammaM2steel.Visibility = Visibility.Collapsed;
                    break;

                case "SLS":
                    safetyFactorsSLS = (MaterialPartialSafetyFactorsSLS)sf;
                    lblGammaM2steel.Visibility = txtGammaM2steel.Visibility = Visibility.Collapsed;
                    lblGammaMi.Visibility = txtGammaMi.Visibility = Visibility.Collapsed;
                    break;
            }

            TranslateForm();
            if (!File.Exists(Helper.unpackDirectory + program + "icon.ico")) Helper.ExtractIcon(program);
            this.Icon = BitmapFrame.Create(new Uri(Helper.unpackDirectory + program + "icon.ico", UriKind.Absolute));
        }

        private void TranslateForm()
        {
            Title = Helper.getWords("871");
            btnOK.Content = "Ok";
        }

        private void winMaterialPartialSafetyFactors_Closing(object sender, CancelEventArgs e)
        {
            // CheckTextBox runs only after Ok because && stops on a false save. When it fails it
            // shows its message, but e.Cancel is never set, so the window still closes and nothing
            // is written back.
            if (save && CheckTextBox())
            {
                switch (program)
                {
                    case "MRC":
                        safetyFactorsMRC.gammaM3 = double.Parse(txtGammaM3.Text);
                        safetyFactorsMRC.gammaM2timber = double.Parse(txtGammaM2.Text);
                        safetyFactorsMRC.gammaM2steel = double.Parse(txtGammaM2steel.Text);
                        safetyFactorsMRC.gammaMi = double.Parse(txtGammaMi.Text);
                        break;

                    case "RES":
                        safetyFactorsRES.gammaM3 = double.Parse(txtGammaM3.Text);
                        safetyFactorsRES.gammaM2 = double.Parse(txtGammaM2.Text);
                        safetyFactorsRES.gammaMi = double.Parse(txtGammaMi.Text);
                        break;

                    case "SLS":
                        safetyFactorsSLS.gammaM3 = double.Parse(txtGammaM3.Text);
                        safetyFactorsSLS.gammaM2 = double.Parse(txtGammaM2.Text);
                        break;
                }
            }
        }

        /// <summary>
        /// Stops at the first visible box out of range. An empty box is set to "0", which then
        /// fails the test, so emptying a box prevents saving; text double.Parse cannot read throws
        /// instead of showing the message.
        /// </summary>
        private bool CheckTextBox()
        {
            foreach (object child in grdMaterialSafetyFactors.Children)
            {
                if (child is TextBox && ((TextBox)child).Visibility == Visibility.Visible)
                {
                    TextBox txtBox = (TextBox)child;

                    if (txtBox.Text.Equals(""))
                        txtBox.Text = "0";

                    // The range is inclusive: 1 and 9 pass, while 0.95 and 9.5 fail. The text is
                    // parsed twice, with the current culture.
                    if (double.Parse(txtBox.Text) > 9 || double.Parse(txtBox.Text) < 1)
                    {
                        MessageBox.Show("Invalid value");
                        return false;
                    }
                }
            }
            return true;
        }

        private void winMaterialPartialSafetyFactors_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills only the boxes of the program; collapsed boxes keep whatever text the XAML
            // gives them.
            switch (program)
            {
                case "MRC":
                    txtGammaM3.Text = safetyFactorsMRC.gammaM3.ToString();
                    txtGammaM2.Text = safetyFactorsMRC.gammaM2timber.ToString();
                    txtGammaM2steel.Text = safetyFactorsMRC.gammaM2steel.ToString();
                    txtGammaMi.Text = safetyFactorsMRC.gammaMi.ToString();
                    break;

                case "RES":
                    txtGammaM3.Text = safetyFactorsRES.gammaM3.ToString();
                    txtGammaM2.Text = safetyFactorsRES.gammaM2.ToString();
                    txtGammaMi.Text = safetyFactorsRES.gammaMi.ToString();
                    break;

                case "SLS":
                    txtGammaM3.Text = safetyFactorsSLS.gammaM3.ToString();
                    txtGammaM2.Text = safetyFactorsSLS.gammaM2.ToString();
                    break;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            save = true;
            Close();
        }

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox txtBox = (TextBox)sender;
                Helper.IsNumber(e);
                int position = txtBox.CaretIndex;
                txtBox.Text = Helper.CheckCommas(e, txtBox.Text, position);
                if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
                {
                    // Text was reassigned just above, so the caret is moved past its old index
                    // after a comma, period or keypad decimal key.
                    txtBox.CaretIndex = position + 1;
                }
                Helper.CheckStringLength(e, txtBox.Text, 5);
            }
        }

        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selects all text in the focused box so a new value replaces the old one as it is
            // typed.
            foreach (object child in grdMaterialSafetyFactors.Children)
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
    }
}
