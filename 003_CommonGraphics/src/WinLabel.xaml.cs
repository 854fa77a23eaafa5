/*
 * Borderless popup, 21 pixels high, for editing one dimension value. It opens with its bottom
 * right corner at the mouse pointer, shows the given text selected in a filtered textbox, and
 * closes on OK, Cancel or Enter. The caller reads the public value field after the window closes:
 * Cancel leaves it as passed in, while OK and Enter replace it. When edge is true, an extra toggle
 * hides the textbox and makes OK store a fixed text instead. Every show or hide of the textbox
 * reruns WindowDimensions, so the window width follows the visible controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CommonGraphics
{
    public partial class WinLabel : Window
    {
        private int startLocationX = 0;
        private int startLocationY = 0;
        public string value;
        public bool edge;
        /// <summary>
        /// Extra width added to the summed control widths when sizing the window.
        /// </summary>
        double offset = 12;

        /// <summary>
        /// e turns on the infinity toggle; it defaults to false, and then only the textbox, OK and
        /// Cancel are sized in.
        /// </summary>
        public WinLabel(int x, int y, string val, bool e = false)
        {
            InitializeComponent();

            startLocationX = x;
            startLocationY = y;
            value = val;
            edge = e;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizing runs first; placement then subtracts the window's actual width and height
            // from the pointer position.
            WindowDimensions();

            MoveBottomRightEdgeOfWindowToMousePosition();
            txtChangeLabel.Text = value;
            txtChangeLabel.Focus();

            btnOk.Background = new ImageBrush(Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(CommonGraphics.Properties.Resources.greenv)));
            btnInfinity.Background = new ImageBrush(Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(CommonGraphics.Properties.Resources.infinity)));
            btnCancel.Background = new ImageBrush(Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(CommonGraphics.Properties.Resources.redcross)));

            btnInfinity.IsChecked = false;
        }

        private void WindowDimensions()
        {
            MaxHeight = 21;
            MinHeight = 21;
            Height = 21;
            grdForm.Height = 21;
            grdForm.VerticalAlignment = VerticalAlignment.Top;
            grdForm.HorizontalAlignment = HorizontalAlignment.Left;
            grdForm.Margin = new Thickness(0, 0, 0, 0);

            // Width is the sum of the visible controls' actual widths plus offset. With a 60-wide
            // textbox and three 20-wide buttons that is 60+20+20+20+12 = 132, or 72 with the
            // textbox hidden. Buttons sit at 21-pixel steps after the textbox, leaving a 1-pixel
            // gap.
            double w = 0;
            if (edge)
            {
                btnInfinity.Visibility = Visibility.Visible;
                if (btnInfinity.IsChecked == true)
                {
                    w = btnOk.ActualWidth + btnCancel.ActualWidth + btnInfinity.ActualWidth + offset;
                    btnOk.Margin = new Thickness(0, 1, 0, 0);
                    btnCancel.Margin = new Thickness(21, 1, 0, 0);
                    btnInfinity.Margin = new Thickness(42, 1, 0, 0);
                }
                else
                {
                    w = txtChangeLabel.ActualWidth + btnOk.ActualWidth + btnCancel.ActualWidth + btnInfinity.ActualWidth + offset;
                    txtChangeLabel.Margin = new Thickness(0, 1, 0, 0);
                    btnOk.Margin = new Thickness(txtChangeLabel.ActualWidth + 1, 1, 0, 0);
                    btnCancel.Margin = new Thickness(txtChangeLabel.ActualWidth + 22, 1, 0, 0);
                    btnInfinity.Margin = new Thickness(txtChangeLabel.ActualWidth + 43, 1, 0, 0);
                }
            }
            else
            {
                btnInfinity.Visibility = Visibility.Hidden;
                w = txtChangeLabel.ActualWidth + btnOk.ActualWidth + btnCancel.ActualWidth + offset;
            }
            MaxWidth = w;
            MinWidth = w;
            Width = w;
            grdForm.Width = w;
        }
        

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // With the toggle on, the fixed text "6000" is stored instead of the textbox contents.
            if (btnInfinity.IsChecked == true)
            {
                value = "6000";
            }
            else
            {
                value = txtChangeLabel.Text;
            }
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Wired to both Checked and Unchecked; unchecking shows the textbox again with the current
        /// value and gives it focus.
        /// </summary>
        private void btnInfinity_Checked(object sender, RoutedEventArgs e)
        {
            if (btnInfinity.IsChecked == true)
            {
                txtChangeLabel.Visibility = Visibility.Hidden;
                WindowDimensions();
            }
            else
            {
                txtChangeLabel.IsEnabled = true;
                txtChangeLabel.Visibility = Visibility.Visible;
                txtChangeLabel.Text = value;
                WindowDimensions();
                txtChangeLabel.Focus();
            }
        }

        private void MoveBottomRightEdgeOfWindowToMousePosition()
        {
            System.Windows.Media.Matrix toDevice;
            var source = PresentationSource.FromVisual(this);
            // Control.MousePosition is in device pixels, so TransformFromDevice converts it to WPF
            // units before placement, which keeps the popup at the pointer on scaled displays.
            toDevice = source.CompositionTarget.TransformFromDevice;

            Point mousePosition = toDevice.Transform(GetMousePosition());
            Left = mousePosition.X - ActualWidth;
            Top = mousePosition.Y - ActualHeight;
        }

        public Point GetMousePosition()
        {
            var point = System.Windows.Forms.Control.MousePosition;
            return new Point { X = point.X, Y = point.Y };
        }

        private void txtChangeLabel_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms with the typed text without consulting the toggle; Tab passes
            // unfiltered, and every other key goes through the Helper filters.
            if (e.Key == Key.Return)
            {
                value = txtChangeLabel.Text;
                Close();
            }
            else if (e.Key != Key.Tab)
            {
                var tempText = (TextBox)sender;

                Helper.Helper.IsNumber(e);
                Helper.Helper.IsComma(e);

                // The five-character limit is applied only when nothing is selected, because typed
                // text then replaces the selection rather than adding to it.
                if (tempText.SelectedText.Length <= 0)
                {
                    Helper.Helper.CheckStringLength(e, tempText.Text, 5);
                }
            }
        }

        private void txtChangeLabel_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting everything on focus lets the first keystroke replace the shown value.
            txtChangeLabel.SelectAll();
        }
    }
}
