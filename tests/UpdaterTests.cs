/*
 * Starts the update server on a free loopback port, using a temporary copy of the shipped
 * settings. It then drives the Updater client against that server. An outdated version list must
 * get an installer offer, and the MD5 the server reports must match the downloaded bytes. A
 * current list must be told there is no update, and a wrong password must be refused. The finally
 * block stops the server and removes the temporary settings whatever the outcome.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using Updater;
using Xunit;

namespace Tests
{
    public class UpdaterTests
    {
        [Fact]
        public void OutdatedVersionGetsTheInstallerAndItsMd5_CurrentVersionsDoNot_WrongCredentialsAreRefused()
        {
            // Port 0 makes the OS choose a free port. Stopping the probe releases that port so the
            // server can bind to it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string serverUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // the shipped settings (credentials, latest versions, installer) on a free port
            string settings = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // The copy points the server URL at the probed port. It also gives the installer an
            // absolute path in the test output folder, so it is found whatever the working
            // directory.
            File.WriteAllText(settings, File.ReadAllText(AppContext.BaseDirectory + "updateServer.json")
                .Replace("http://127.0.0.1:8080/", serverUrl + "/").Replace("\"GALDAVO_Setup.cmd\"", "\"" + AppContext.BaseDirectory + "GALDAVO_Setup.cmd\""));
            UpdateServer.UpdateServer server = new UpdateServer.UpdateServer(settings);
            server.Start();
            try
            {
                Updater.Updater updater = new Updater.Updater(null, new ServerInfo(serverUrl, "/update", "/installer", "/discard", "/md5?debug="));
                string[] datafiles = { "wcpdatafile-1-1-0" };
                FileVersion[] outdated = { new FileVersion("Screws", "0.9.0.0"), new FileVersion("NP", "1.0.0.0"), new FileVersion("Launcher", "1.0.0.0") };
                InstallerData answer = updater.AskForUpdates(new UpdateData(1, "Demo Company", "demo", outdated, datafiles, "", ""));
                Assert.True(answer.enabled && answer.updatable);
                Assert.Equal("GALDAVO_Setup.cmd", answer.file);

                // downloaded as AskForInstaller does, in the session the request opened
                CookieContainer session = (CookieContainer)typeof(Updater.Updater).GetField("cookie", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(updater);
                // The reflected cookie container carries the session that AskForUpdates opened, so
                // this download runs in the same session.
                byte[] installer = new CookieAwareWebClient(session).DownloadData(serverUrl + "/installer");
                Assert.NotEmpty(installer);
                // MD5 is shown as 32 lowercase hex characters, matching the server's answer.
                Assert.Equal(Convert.ToHexString(MD5.HashData(installer)).ToLowerInvariant(), updater.AskForMD5());

                FileVersion[] current = { new FileVersion("Screws", "1.0.0.0"), new FileVersion("NP", "1.0.0.0"), new FileVersion("Launcher", "1.0.0.0") };
                answer = updater.AskForUpdates(new UpdateData(1, "Demo Company", "demo", current, datafiles, "", ""));
                Assert.True(answer.enabled);
                Assert.False(answer.updatable);
                // Same outdated list with password "secret" instead of "demo": enabled must be
                // false.
                Assert.False(updater.AskForUpdates(new UpdateData(1, "Demo Company", "secret", outdated, datafiles, "", "")).enabled);
            }
            finally
            {
                // Stopping before deleting the settings means the server no longer uses the file
                // when it is removed.
                server.Stop();
                File.Delete(settings);
            }
        }
    }
}
