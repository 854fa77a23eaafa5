/*
 * Drives one update session. It builds an UpdateData from the stored settings, asks the Updater
 * whether an installer is available, confirms with the user, and then starts an asynchronous
 * download. The Updater calls endProcedure when the download completes. endProcedure checks the
 * file's MD5 against the server value, then either launches the installer and kills this process
 * or offers a retry that reruns Update up to retryMax times. Message boxes mostly go through the
 * WPF application dispatcher, so Application.Current must exist.
 */
namespace Updater {
    using System;
    using System.Linq;
    using System.IO;
    using System.Diagnostics;
    using System.Windows;
    using System.Security.Cryptography;

    using Newtonsoft.Json;
    using NLog;
    using NLog.Config;
    using NLog.Targets;

    using Helper;

    public class UpdateManager {
        public static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Raised with null EventArgs when the session stops without launching the installer.
        /// Causes include server failures, the user declining, an MD5 mismatch that is not retried,
        /// and exhausted retries.
        /// </summary>
        public event EventHandler EndUpdating;

        /// <summary>
        /// retryNumber starts at 0 and only retry increments it. The new-version prompt is shown
        /// only while it is still 0.
        /// </summary>
        private int retryMax;
        private int retryNumber;

        private int id;
        private string member, pwd;
        private string installDir, appdataDir;
        private string[] datafilesNames;
        private FileVersion[] versions;
        private Updater updater;
        /// <summary>
        /// Reply from the latest AskForUpdates call. It is kept as a field because endProcedure
        /// runs later, after the asynchronous download, and reads its file value.
        /// </summary>
        private InstallerData response;

        public UpdateManager(ServerInfo serverInfo, int id, string member, string pwd, FileVersion[] versions, string[] datafilesNames, string installDir, string appdataDir, int retryMax) {
            this.retryNumber = 0;
            // The Updater keeps this manager as its caller so its download callbacks can reach
            // endProcedure and OnEndUpdating.
            this.updater = new Updater(this, serverInfo);
            this.id = id;
            this.member = member;
            this.pwd = pwd;
            this.versions = versions;
            this.datafilesNames = datafilesNames;
            this.retryMax = retryMax;
            this.installDir = installDir;
            this.appdataDir = appdataDir;
        }

        /// <summary>
        /// needResponse governs only the server-failure, authentication and up-to-date message
        /// boxes. The new-version prompt and all endProcedure messages are shown regardless.
        /// </summary>
        public void Update(bool needResponse = false) {
            logger.Info("=================================Start session: logging \"Updater\"=================================");
            UpdateData update_data = new UpdateData(this.id, this.member, this.pwd, this.versions, this.datafilesNames, this.installDir, this.appdataDir);
            logger.Info("Built Update data");
            // A null reply covers both network and JSON errors, because AskForUpdates and AskInfo
            // catch them and return null.
            this.response = this.updater.AskForUpdates(update_data);

            if (response == null) {
                logger.Debug("Update failed: cannot receive data from server");
                if(needResponse)
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                    {
                        MessageBox.Show(Helper.getWords("994") + ": " + Helper.getWords("995"), Helper.getWords("996"));
                    }));
                OnEndUpdating(null);
                return;
            }
            // The same temp path that AskForInstaller downloads to. For example, a file value of
            // dir/setup.exe gives the temp folder plus setup.exe. A stale copy is deleted even
            // when authentication then fails.
            String fileTempPath = System.IO.Path.GetTempPath() + System.IO.Path.GetFileName(response.file);

            if (File.Exists(fileTempPath))
                File.Delete(fileTempPath);
            if (!response.enabled) {
                logger.Debug("Update failed: cannot authenticate from server. ID: {0}", this.id);
                if (needResponse)
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                    {
                        MessageBox.Show(Helper.getWords("997") + ": " + Helper.getWords("998"), Helper.getWords("996"));
                    }));
                OnEndUpdating(null);
                return;
            }

            if (!response.updatable) {
                if (needResponse)
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                    {
                            MessageBox.Show(Helper.getWords("993"), Helper.getWords("992"));
                    }));
                logger.Info("The program is up to date");
                OnEndUpdating(null);
            }
            else {
                logger.Info("The program is uploadable");
                // On a retry the user has already agreed once, so the download restarts without
                // asking again.
                if (retryNumber == 0) {
                    MessageBoxResult result = MessageBoxResult.No;
                    // Invoke runs the delegate synchronously, so result holds the user's answer by
                    // the time the check below runs.
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                    {
                        result = MessageBox.Show("There is a new version for your software. Do you want to download it now?", "Update found!", MessageBoxButton.YesNo);
                    }));
                    if (result == MessageBoxResult.No) { // interrupt download
                        // Tells the server to drop the prepared installer before the session ends.
                        this.updater.DiscardInstaller();
                        logger.Info("Closing");
                        OnEndUpdating(null);
                        return;
                    }
                }
                // Returns once the download has started. The flow resumes in endProcedure, which
                // the Updater calls from its completion handler.
                this.updater.AskForInstaller(this.response);
            }
        }

        /// <summary>
        /// Called by the Updater when the download completes. A null pathFile means the download
        /// reported an error.
        /// </summary>
        public void endProcedure(string pathFile) {
            if (pathFile == null) { //if download is null -> report error
                logger.Debug("Update failed: cannot download installer from server");
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                {
                    MessageBox.Show(Helper.getWords("997") + ": " + Helper.getWords("999"), Helper.getWords("996"));
                }));
                OnEndUpdating(null);
                return;
            }
            // The MD5 is requested only after the download, through the same cookie container.
            string expected_md5 = this.updater.AskForMD5();
            if (string.IsNullOrEmpty(expected_md5)) {
                // With no MD5 available, a non-empty file is reported as an MD5 failure and an
                // empty file as an installer download failure. Either way the file is deleted.
                if (new FileInfo(pathFile).Length > 0) {
                    logger.Debug("Update failed: cannot receive MD5 from server");
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                    {
                        MessageBox.Show(Helper.getWords("997") + ": " + Helper.getWords("1000"), Helper.getWords("996"));
                    }));
                }
                else {
                    logger.Debug("Update failed: cannot receive installer.exe from server");
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                    {
                        MessageBox.Show(Helper.getWords("997") + ": " + Helper.getWords("1001"), Helper.getWords("996"));
                    }));
                }
                File.Delete(pathFile);
                OnEndUpdating(null);
                return;

            }
            string md5 = GetMd5(pathFile);
            logger.Info("Checking MD5");
            // The values must match exactly. GetMd5 yields 32 lowercase hex characters, so an
            // uppercase or padded server value counts as a mismatch.
            if (expected_md5.Equals(md5)) {
                LaunchAndDie(pathFile, response.file, this.updater.debug);
            }
            else {
                MessageBoxResult result = MessageBoxResult.No;
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                {
                    result = MessageBox.Show(Helper.getWords("1002"), Helper.getWords("996"), MessageBoxButton.YesNo);
                }));
                if (result == MessageBoxResult.Yes) {
                    logger.Debug("Error with md5 check... -> Restarting");
                    // retry reruns Update with needResponse false, so failure boxes in the rerun
                    // are not shown.
                    this.retry(this.retryNumber);
                }
                else {
                    logger.Debug("Error with md5 check... -> Closing");
                    OnEndUpdating(null);
                }
            }
        }

        public virtual void OnEndUpdating(EventArgs e) {
            EventHandler handler = EndUpdating;
            if (handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Hashes the file as a stream. It strips the dashes BitConverter inserts and lowercases
        /// the result, so 0A-FF-… becomes 0aff….
        /// </summary>
        private string GetMd5(string pathFile) {
            using (var md5 = MD5.Create()) {
                using (var stream = File.OpenRead(pathFile)) {
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLower();
                }
            }
        }

        /// <summary>
        /// Starts the installer, passing /S unless debug is set, then kills the current process at
        /// once. If the start throws, the session instead ends through EndUpdating.
        /// </summary>
        private void LaunchAndDie(string pathFile, string fileName, bool debug) {
            logger.Info("Launch installer and exit");
            try {
                ProcessStartInfo psi = new ProcessStartInfo();
                if (!debug)
                    psi.Arguments = " /S";
                psi.FileName = pathFile;
                Process.Start(psi);
            }
            catch (Exception exc) {
                MessageBox.Show(Helper.getWords("1004") + ": " + exc.Message, Helper.getWords("1003"));
                logger.Debug("Failed to start installer: {0}", exc.Message);
                OnEndUpdating(null);
                return;
            }
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// With retryMax 3, the first and second MD5 failures rerun Update (retryNumber 1 and 2).
        /// The third failure shows the limit message and ends the session. A retryMax of 1 or less
        /// never reruns.
        /// </summary>
        private void retry(int retry) {
            this.retryNumber++;
            if (this.retryNumber < this.retryMax) {
                this.Update();
                return;
            }
            MessageBox.Show(Helper.getWords("1006") + ". " + Helper.getWords("1005") + ": " + this.retryMax, Helper.getWords("997"));
            OnEndUpdating(null);
            return;
        }
    }
}
