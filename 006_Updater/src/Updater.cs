/*
 * Performs the HTTP side of an update for an UpdateManager: it posts the JSON request, downloads
 * the installer asynchronously behind an UpdaterProgress window, fetches the expected MD5 and
 * sends discard requests. These requests share one CookieContainer, so cookies set on the first
 * POST accompany the download, MD5 and discard calls. Progress and completion arrive as WebClient
 * events. Completion hands the file path back to the caller's endProcedure unless the user stopped
 * the window.
 */
namespace Updater {
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Net;
    using System.IO;
    using System.Windows;
    using System.Diagnostics;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using NLog;

    public class Updater {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public delegate void CloseProgressBarCallBack();
        public delegate void UpdateProgressBarCallBack(int percentage);

        /// <summary>
        /// When true, LaunchAndDie omits the /S installer argument, and AskForMD5 appends True
        /// instead of False to its path.
        /// </summary>
        public bool debug;
        public UpdaterProgress progressForm;
        
        private string serverUrl;
        private string requireUpdate;
        private string requireInstaller;
        private string deleteInstaller;
        private string requireMD5;
        private String pathFile;
        private UpdateManager caller;

        /// <summary>
        /// Used by every request here except CheckServerConnection, which uses a plain WebClient.
        /// </summary>
        private CookieContainer cookie = new CookieContainer();

        public Updater(UpdateManager caller, ServerInfo serverInfo) {
            this.debug = false;
            this.serverUrl = serverInfo.serverUrl; //server url
            this.requireUpdate = serverInfo.requireUpdate; //update request path
            this.requireInstaller = serverInfo.requireInstaller; //end point of download installer path
            this.deleteInstaller = serverInfo.deleteInstaller; //delete installer path
            this.requireMD5 = serverInfo.requireMD5; //request MD5
            // AskForInstaller replaces this window with a new one before each download.
            this.progressForm = new UpdaterProgress();
            this.caller = caller;
        }

        public InstallerData AskForUpdates(UpdateData data) {
            InstallerData update_data = null;
            try {
                logger.Debug("Serializing UpdateData json...");
                String json = JsonConvert.SerializeObject(data, Formatting.Indented);
                logger.Info("Asking for eventual updates");
                // AskInfo returns null on any failure, which leaves update_data null. Only JSON
                // errors are caught here.
                string result = AskInfo(json, serverUrl + requireUpdate);

                if(result != null) {
                    logger.Debug("Deserializing InstallerData json...");
                    update_data = JsonConvert.DeserializeObject<InstallerData>(result);
                }
            }
            catch (JsonException js) {
                logger.Debug("Error while serializing/deserialing update_presence json: {0}", js.Message);
            }
            return update_data;
        }

        public void AskForInstaller(InstallerData data) {
            try {
                // A fresh form each time, since a form closed after an earlier download cannot be
                // shown again.
                this.progressForm = new UpdaterProgress();
                this.progressForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.progressForm.TopMost = true;
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
                    {
                        this.progressForm.Show();
                    }));

                // Same path that UpdateManager.Update cleared beforehand. DownloadCompleted later
                // hands it to endProcedure through pathFile.
                string targetPath = System.IO.Path.GetTempPath() + System.IO.Path.GetFileName(data.file);
                WebClient myWebClient = new CookieAwareWebClient(cookie);
                logger.Info("Asking for installer download");
                // Handlers are attached before the transfer starts so no progress or completion
                // event is missed.
                myWebClient.DownloadFileCompleted += DownloadCompleted;
                myWebClient.DownloadProgressChanged += ProgressChanged;
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
                    {
                        // DownloadFileAsync returns once the transfer has started. Completion is
                        // reported later through DownloadCompleted.
                        myWebClient.DownloadFileAsync(new Uri(serverUrl + requireInstaller), targetPath);
                    }));
                logger.Debug("Received installer: download complete");
                this.pathFile = targetPath;
            }
            catch (Exception exc) {
                logger.Debug("Error downloading installer: {0}", exc.Message);
                this.pathFile = null;
            }
        }

        /// <summary>
        /// Copies each percentage to the progress bar. Once the window's stopped flag is set, it
        /// unhooks itself, asks the server to discard the installer, cancels the transfer and ends
        /// the session.
        /// </summary>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.progressForm.progressBar1.Value = e.ProgressPercentage;
            WebClient webClient = sender as WebClient;

            if (this.progressForm.stopped == true)
            {
                webClient.DownloadProgressChanged -= ProgressChanged;
                DiscardInstaller();
                webClient.CancelAsync();
                this.caller.OnEndUpdating(null);
            }
        }

        /// <summary>
        /// Closes the window on the form's own thread through Invoke. A download that completed
        /// with an error passes null to endProcedure. When stopped is set, nothing is forwarded.
        /// </summary>
        private void DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.progressForm.Invoke(new Updater.CloseProgressBarCallBack(this.CloseBar));
            if(this.progressForm.stopped == false)
                this.caller.endProcedure(e.Error == null ? this.pathFile : null);
        }

        private void CloseBar() {
            this.progressForm.Close();
        }

        private void UpdateBar(int percentage) {
            this.progressForm.progressBar1.Value = percentage;
        }
        public string AskForMD5() {
            string result = null;
            try {
                CookieAwareWebClient wc = new CookieAwareWebClient(cookie);
                logger.Info("Asking for MD5");
                // The debug flag is appended as text, so the requested path ends in True or False.
                result = wc.DownloadString(serverUrl + requireMD5 + this.debug.ToString());
                logger.Debug("Received MD5");
            }
            catch (Exception exc) {
                logger.Debug("Error receiving MD5: {0}", exc.Message);
            }
            return result;
        }

        public void DiscardInstaller() {
            try {
                CookieAwareWebClient wc = new CookieAwareWebClient(cookie);
                logger.Info("Ending client-server comunication");
                // Asynchronous POST of the text discard. The call returns before the server
                // answers, so the catch covers only errors raised while starting it.
                wc.UploadStringAsync(new Uri(serverUrl + deleteInstaller), "discard");
            }
            catch (Exception exc) {
                logger.Debug("Error sending discard request: {0}", exc.Message);
            }
        }
        /// <summary>
        /// Returns true only if opening serverUrl succeeds. Any exception, including an HTTP error
        /// status, yields false.
        /// </summary>
        public bool CheckServerConnection() {
            try {
                using (var client = new WebClient()) {
                    using (client.OpenRead(this.serverUrl)) {
                        return true;
                    }
                }
            }
            catch {
                return false;
            }
        }
        /// <summary>
        /// Posts data as UTF-8 JSON to url with the shared cookies and returns the response body as
        /// text. Any exception is logged and yields null. A null data sends the POST with no body.
        /// </summary>
        private string AskInfo(string data, String url) {
            string response = null;
            try {
                var request = (HttpWebRequest)WebRequest.Create(url);

                request.CookieContainer = cookie;
                request.KeepAlive = true;
                request.ContentType = "application/json; charset=utf-8";
                request.Accept = "application/json";
                request.Method = "POST";

                if (data != null) {
                    using (var streamWriter = new StreamWriter(request.GetRequestStream())) {
                        streamWriter.Write(data);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                }

                using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream())) {
                    response = streamReader.ReadToEnd();
                }
            }
            catch (Exception exc) {
                logger.Debug("Error while asking infos from server: {0}", exc.Message);
            }
            return response;
        }
    }
}
