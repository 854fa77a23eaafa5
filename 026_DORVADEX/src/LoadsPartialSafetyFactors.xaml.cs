/*
 * Edits the load partial safety factors of a DORVADEX project: gammaG for permanent loads and
 * gammaQ for variable loads. The values go back into the object it was given only when the window
 * closes after Ok, so the caller can read safetyFactors after ShowDialog in every case.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Helper;

namespace DORVADEX
{
    /// <summary>
    /// Interaction logic for LoadsPartialSafetyFactors.xaml
    /// </summary>
    public partial class LoadsPartialSafetyFactors : Window
    {
        /// <summary>
        /// Replaced by the constructor's sf; the default instance is never edited once the window
        /// is built.
        /// </summary>
        public DORVADEX.Project.LoadsPartialSafetyFactors safetyFactors = new DORVADEX.Project.LoadsPartialSafetyFactors();
        /// <summary>
        /// Set only in btnOK_Click, so closing by the title bar or the keyboard leaves the caller's
        /// values untouched.
        /// </summary>
        private bool save = false;

        public LoadsPartialSafetyFactors(DORVADEX.Project.LoadsPartialSafetyFactors sf, MainWindow mw)
        {
            InitializeComponent();
            safetyFactors = sf;
            TranslateForm();
            // The icon is extracted into the unpack directory only when its file is absent there,
            // then loaded from that absolute path, so the file must exist before
            // BitmapFrame.Create.
            if (!File.Exists(Helper.Helper.unpackDirectory + mw.program + "icon.ico")) Helper.Helper.ExtractIcon(mw.program);
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + mw.program + "icon.ico", UriKind.Absolute));
        }

        private void TranslateForm()
        {
            Title = Helper.Helper.getWords("674");
            lblPermanentLoads.Content = Helper.Helper.getWords("0063");
            lblVariableLoads.Content = Helper.Helper.getWords("0064");
            btnOK.Content = "Ok";
        }

        private void winPartialSafetyFactors_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (save)
            {
                // Empty boxes become "0" first because Double.Parse throws on an empty string; it
                // reads with the current culture, so text it cannot read still throws here during
                // Closing.
                CheckTextBox();
                safetyFactors.gammaG = Double.Parse(txtPermanentLoads.Text);
                safetyFactors.gammaQ = Double.Parse(txtVariableLoads.Text);
            }
        }

        private void CheckTextBox()
        {
            foreach (object item in grdSafetyFactors.Children)
            {
                if (item is TextBox)
                {
                    TextBox txt = (TextBox)item;
                    if (txt.Text.Equals("")) txt.Text = "0";
                }
            }
        }

        private void winSafetyFactors_Loaded(object sender, RoutedEventArgs e)
        {
            // ToString uses the current culture, matching the Parse on the way back.
            txtPermanentLoads.Text = safetyFactors.gammaG.ToString();
            txtVariableLoads.Text = safetyFactors.gammaQ.ToString();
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
                TextBox txt = (TextBox)sender;
                Helper.Helper.IsNumber(e);
                int caretIndex = txt.CaretIndex;
                txt.Text = Helper.Helper.CheckCommas(e, txt.Text, caretIndex);
                // Text was just reassigned, so the caret is set again by hand; for a comma, period
                // or keypad decimal key it goes one past its old index.
                if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal) txt.CaretIndex = caretIndex + 1;
                Helper.Helper.CheckStringLength(e, txt.Text, 5);
            }
        }

        /// <summary>
        /// Scans every box and selects the text of the one holding focus, so typing after focusing
        /// replaces the old value.
        /// </summary>
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            foreach (object item in grdSafetyFactors.Children)
            {
                if (item is TextBox)
                {
                    TextBox txt = (TextBox)item;
                    if (txt.IsFocused) txt.SelectAll();
                }
            }
        }
    }
}
