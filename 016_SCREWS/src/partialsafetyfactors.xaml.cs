/*
 * Dialog for the two partial safety factors, one for permanent loads and one for variable loads.
 * The constructor takes the caller's factor object, translates the labels and sets the icon, and
 * the Loaded handler fills the text boxes from yg and yq. Key handling restricts and formats input
 * as it is typed. When the window closes after OK, the boxes are parsed back into the object;
 * closing it any other way keeps the old values.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Helper;

namespace SCREWS
{
    /// <summary>
    /// Interaction logic for PartialSafetyFactors.xaml
    /// </summary>
    public partial class PartialSafetyFactors : Window
    {
        /// <summary>
        /// The constructor replaces this initial instance with the object passed in, so edits land
        /// in the caller's factors.
        /// </summary>
        public SCREWS.Project.PartialSafetyFactors safetyFactors = new SCREWS.Project.PartialSafetyFactors();
        private bool save = false;
        private MainWindow parent;

        public PartialSafetyFactors(SCREWS.Project.PartialSafetyFactors sf, MainWindow mw)
        {
            this.InitializeComponent();
            this.safetyFactors = sf;
            this.parent = mw;
            this.TranslateForm();
            if (!File.Exists(Helper.Helper.unpackDirectory + "SCREWicon.ico")) Helper.Helper.ExtractIcon("SCREW");
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "SCREWicon.ico", UriKind.Absolute));

        }

        private void TranslateForm()
        {
            this.Title = Helper.Helper.getWords("0068");
            this.lblPermanentLoads.Content = Helper.Helper.getWords("0063");
            this.lblVariableLoads.Content = Helper.Helper.getWords("0064");
            this.btnOK.Content = "Ok";
        }

        private void winPartialSafetyFactors_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.save)
            {
               // Empty boxes become "0" first, so a cleared permanent box stores yg = 0; text that
               // still fails to parse leaves the previous factor unchanged.
               this.CheckTextBox();
               double value;
               if (Double.TryParse(this.txtPermanentLoads.Text, out value)) this.safetyFactors.yg = value;
               if (Double.TryParse(this.txtVariableLoads.Text, out value)) this.safetyFactors.yq = value;
            }
        }

        private void CheckTextBox()
        {
            foreach (object o in this.grdSafetyFactors.Children)
            {
                if (o is TextBox) 
                {
                    TextBox txt = (TextBox)o;
                    if (txt.Text.Equals("")) txt.Text = "0";
                }
            }
        }

        private void winSafetyFactors_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtPermanentLoads.Text = this.safetyFactors.yg.ToString();
            this.txtVariableLoads.Text = this.safetyFactors.yq.ToString();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.save = true;
          
            this.Close();
        }

        private void btn_MouseEnterLeave(object sender, System.Windows.Input.MouseEventArgs e)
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
                // The caret is read before CheckCommas replaces the text, because setting Text can
                // move it; after a separator key it is put back one place further on.
                int caretIndex = txt.CaretIndex;
                txt.Text = Helper.Helper.CheckCommas(e, txt.Text, caretIndex);
                //For .NET the comma is only visible after pressing the keys for comma or period (limitation)
                if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal) txt.CaretIndex = caretIndex + 1;

                // Passes 5 as the length limit to the shared helper check.
                Helper.Helper.CheckStringLength(e, txt.Text, 5);
            }
        }

        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            //One Textbox focused -> Selection of the textbox text
            foreach (object o in this.grdSafetyFactors.Children)
            {
                if (o is TextBox)
                {
                    TextBox txt = (TextBox)o;
                    // Typing right after focusing a box then overwrites the whole old value.
                    if (txt.IsFocused) txt.SelectAll();
                }
            }
        }
    }
}
