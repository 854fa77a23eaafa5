/*
 * Edits a project's two partial safety factors, yg for permanent loads and yq for variable loads.
 * The constructor stores the factor object it is given and sets up the icon and translated labels,
 * and Loaded copies both values into the text boxes. The values go back into that object only when
 * the window closes after Ok was pressed. Closing the window any other way leaves the object
 * untouched, because save stays false. While typing, Helper routines filter each key press and
 * limit the length of the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.IO;

using GARVEDOR.Project;
using Helper;

namespace GARVEDOR
{
    /// <summary>
    /// Logica di interazione per PartialSafetyFactors.xaml
    /// </summary>
    public partial class PartialSafetyFactors : Window
    {
        public GARVEDOR.Project.PartialSafetyFactors safetyFactors = new GARVEDOR.Project.PartialSafetyFactors();
        /// <summary>
        /// Set only by btnOK_Click; the Closing handler reads it to tell Ok apart from any other
        /// way of closing the window.
        /// </summary>
        private Boolean save;
        private MainWindow parent;

        public PartialSafetyFactors(GARVEDOR.Project.PartialSafetyFactors sf, MainWindow mw)
        {
            InitializeComponent();
            safetyFactors = sf;
            parent = mw;
            TranslateForm();
            // The icon file is extracted into the unpack directory the first time it is needed,
            // and from then on it is loaded from there.
            if (!File.Exists(Helper.Helper.unpackDirectory + "NPicon.ico"))
            {
                Helper.Helper.ExtractIcon("NP");
            }
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "NPicon.ico", UriKind.Absolute));
        }

        private void TranslateForm()
        {
            Title = Helper.Helper.getWords("0068");
            lblPermanentLoads.Content = Helper.Helper.getWords("0063");
            lblVariableLoads.Content = Helper.Helper.getWords("0064");
            btnOK.Content = "Ok";
        }

        private void winPartialSafetyFactors_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (save)
            {
                // Empty boxes are set to "0" first, so the Double.Parse calls below get text to
                // parse; if both boxes were cleared, yg and yq both become 0.
                CheckTextBox();
                safetyFactors.yg = Double.Parse(txtPermanentLoads.Text);
                safetyFactors.yq = Double.Parse(txtVariableLoads.Text);
            }
        }

        private void CheckTextBox()
        {
            foreach (object item in grdSafetyFactors.Children)
                if (item is TextBox)
                {
                    TextBox txt = (TextBox)item;
                    if (txt.Text.Equals(""))
                    {
                        txt.Text = "0";
                    }
                }
        }

        private void winSafetyFactors_Loaded(object sender, RoutedEventArgs e)
        {
            // ToString with no arguments uses the current culture, as Double.Parse does when the
            // values are read back on closing.
            txtPermanentLoads.Text = safetyFactors.yg.ToString();
            txtVariableLoads.Text = safetyFactors.yq.ToString();
        }
        
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The flag must be set before Close, because Close raises Closing, and that handler
            // reads save to decide whether to store the values.
            save = true;
            this.Close();
        }

        #region GraphicMethods

        private void btn_MouseEnterLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is Button)
            {
                Button mybtn = (Button)sender;
            }
        }

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox txt = (TextBox)sender;
                Helper.Helper.IsNumber(e);
                // The caret position is saved before CheckCommas may replace Text, so the
                // separator branch below can place the caret relative to where it was.
                int index = txt.CaretIndex;
                txt.Text = Helper.Helper.CheckCommas(e, txt.Text, index);
                //se la virgola č accettata sposta il cursore in avanti di 1
                if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
                    txt.CaretIndex = index + 1;
                // Runs last, on the text as CheckCommas left it, and passes 5 as the length limit.
                Helper.Helper.CheckStringLength(e, txt.Text, 5);
            }
        }

        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Wired to both GotFocus and GotKeyboardFocus, so entering a box selects its whole
            // content and typing replaces the old value.
            foreach (object item in grdSafetyFactors.Children)
                if (item is TextBox)
                {
                    TextBox txt = (TextBox)item;
                    if (txt.IsFocused)
                        txt.SelectAll();
                }
        }
        #endregion

    }//fine classe
}
