/*
 * One xUnit test covers the per-user settings file from start to end. It loads with no file
 * present and expects defaults plus a newly written file. It then saves chosen values, loads them
 * back and compares each one. Finally it deletes that user's folder under local application data.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        private static string UserFolder(int userID)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ZALVALOR\\GALDAVO_SUITE\\usr" + userID + "\\";
        }

        [Fact]
        public void SavedSettingsLoadBackAndMissingFileGivesDefaults()
        {
            // Next's upper bound is exclusive, so IDs run from 100000 to 999998, and a fresh
            // folder is very likely for each run.
            int userID = new Random().Next(100000, 999999);
            try
            {
                // Nothing has been saved for this ID yet, so this call must return defaults
                // (language 1, saved language 0) and also create the file.
                Settings.Settings defaults = new Settings.Settings().LoadSettings(userID, "NPuserSettings.json");
                Assert.Equal(1, defaults.defaultLanguage);
                Assert.Equal(0, defaults.savedLanguage);
                Assert.True(File.Exists(UserFolder(userID) + "NPuserSettings.json"));

                Settings.Settings settings = new Settings.Settings { savedLanguage = 2, savePath = "/tmp/projects", FormLocation = new System.Drawing.Point(10, 20), FormSize = new System.Drawing.Size(800, 600) };
                Assert.True(settings.SaveSettings(userID, "NPuserSettings.json"));

                Settings.Settings loaded = new Settings.Settings().LoadSettings(userID, "NPuserSettings.json");
                Assert.Equal(2, loaded.savedLanguage);
                Assert.Equal("/tmp/projects", loaded.savePath);
                Assert.Equal(new System.Drawing.Point(10, 20), loaded.FormLocation);
                Assert.Equal(new System.Drawing.Size(800, 600), loaded.FormSize);
            }
            finally
            {
                // Recursive delete removes the folder with everything in it, even if an assertion
                // failed earlier.
                if (Directory.Exists(UserFolder(userID))) Directory.Delete(UserFolder(userID), true);
                if (File.Exists(UserFolder(userID) + "NPuserSettings.json")) File.Delete(UserFolder(userID) + "NPuserSettings.json");
            }
        }
    }
}
