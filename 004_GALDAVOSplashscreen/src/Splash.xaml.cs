/*
 * Shows a window whose background is an image decoded from a byte array, and blocks closing until
 * two seconds after the load handler runs. The load handler starts a timer, the timer's handler
 * sets the closable flag, and the Closing handler cancels any close until then.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALDAVO.Splashscreen
{
    /// <summary>
    /// Interaction logic for Splash.xaml
    /// </summary>
    public partial class Splash : Window
    {
        byte[] image;
        System.Timers.Timer timer;
        /// <summary>
        /// Stays false until the timer fires.
        /// </summary>
        private bool closable;
        public Splash(byte[] splashImage)
        {
            image = splashImage;
            InitializeComponent();
            windowInit();
        }



        private void windowInit()
        {
            // WPF only accepts this before the window is shown, so it is set from the constructor.
            AllowsTransparency = true;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void frmSplash_Loaded_1(object sender, RoutedEventArgs e)
        {
            ImageBrush myBrush = new ImageBrush();
            myBrush.ImageSource = Helper.Helper.byteToBitmapImage(image);
            this.Background = myBrush;
            timer = new System.Timers.Timer(2000);
            // Elapsed runs on a thread-pool thread, not the UI thread.
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Start();

        }

        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            closable = true;
            // Disposing stops the timer, so the flag is set once.
            timer.Dispose();
        }

        private void Splash1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!closable)
            {
                // A close requested before the two seconds pass is ignored, not queued.
                e.Cancel = true;
            }
        }
    }
}
