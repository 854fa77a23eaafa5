namespace Updater {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Download progress of the installer. Cancel, or closing it before the bar is full, sets stopped, which
    /// Updater.ProgressChanged reads to end the download; the form is only hidden then, because the Updater
    /// still closes it through Invoke when the download completes.
    /// </summary>
    public class UpdaterProgress : Form {
        public ProgressBar progressBar1;
        public bool stopped;
        private Button btnCancel;

        public UpdaterProgress() {
            this.progressBar1 = new ProgressBar();
            this.btnCancel = new Button();
            this.progressBar1.SetBounds(12, 12, 300, 23);
            this.btnCancel.SetBounds(237, 45, 75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnCancel);
            this.ClientSize = new System.Drawing.Size(324, 80);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "Update";
            this.FormClosing += new FormClosingEventHandler(this.UpdaterProgress_FormClosing);
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void UpdaterProgress_FormClosing(object sender, FormClosingEventArgs e) {
            if (!this.stopped && this.progressBar1.Value < this.progressBar1.Maximum) {
                this.stopped = true;
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
