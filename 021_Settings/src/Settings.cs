/*
 * Keeps per-user preferences (languages, a save folder, and window state, position and size) and
 * stores them as one line of JSON in a per-user file under the local application data folder.
 * LoadSettings returns a new instance read from that file. When the file is missing or unreadable,
 * it returns defaults and writes the calling instance through SaveSettings.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using System.Drawing;
using System.Windows;


namespace Settings
{
    public class Settings
    {
        public int defaultLanguage
        {
            get;
            set;
        }
        public int savedLanguage
        {
            get;
            set;
        }
        public string savePath
        {
            get;
            set;
        }
	  public WindowState FormState
        {
            get;
            set;
        }
        public System.Drawing.Point FormLocation
        {
            get;
            set;
        }
        public System.Drawing.Size FormSize
        {
            get;
            set;
        }

        /// <summary>
        /// These defaults apply when no file exists or reading fails: the save path is the user's
        /// personal documents folder, and the window location and size are both zero.
        /// </summary>
        public Settings()
        {
            savePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            defaultLanguage = 1;
            savedLanguage = 0;
            FormState = WindowState.Normal;
            FormLocation = new System.Drawing.Point(0,0);
            FormSize = new System.Drawing.Size(0,0);
        }
        //***********************Methods*****************************************
        public Settings LoadSettings(int userID, string settingsFileName)
        {
            Settings mySettings = new Settings();

            // For userID 7 the path ends in "usr7\", so each user id gets its own folder.
            // SaveSettings builds the same path, and the two must stay in step.
            string stgPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ZALVALOR\\GALDAVO_SUITE\\usr" + userID + "\\";
            if (File.Exists(stgPath + settingsFileName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(stgPath + settingsFileName))
                    {
                        // Each line is deserialized in turn and only the last one is kept. An
                        // empty file leaves the defaults.
                        while (!sr.EndOfStream)
                        {
                            string tempJSON = sr.ReadLine();
                            mySettings = new Settings();
                            mySettings = JsonConvert.DeserializeObject<Settings>(tempJSON);
                        }
                        sr.Close();
                    }
                }
                catch (Exception E)
                {
                    mySettings = new Settings();
                    // This writes this instance, not mySettings, to replace the unreadable file.
                    SaveSettings(userID,settingsFileName);
                }
                return mySettings;
            }
            else
            {
                // For a missing file, defaults are returned and this instance's values are written
                // out to create it.
                mySettings = new Settings(); 
                SaveSettings(userID,settingsFileName);
                return mySettings;
            }
        }

        public bool SaveSettings(int userID, string settingsFileName) 
        {
            try
            {
                string stgPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ZALVALOR\\GALDAVO_SUITE\\usr" + userID + "\\";
                if (!Directory.Exists(stgPath)) 
                {
                    Directory.CreateDirectory(stgPath);
                }
                // The constructor used here overwrites any existing file.
                StreamWriter sw = new StreamWriter(stgPath + settingsFileName);

                string jsonSettings = JsonConvert.SerializeObject(this);
                sw.WriteLine(jsonSettings);

                sw.Close();

                return true;
            }
            catch (Exception E)
            {
                // Any failure, including creating the folder, is reported only as false.
                return false;
            }
        }
    }
}
