using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CommonData;
using Microsoft.Win32;

namespace Helper
{
    /// <summary>
    /// Process-wide state and small services shared by the launcher and the modules:
    /// the unpacked datafile folder, the selected language with its words, images and key filters.
    /// </summary>
    public static class Helper
    {
        public static string unpackDirectory = "";
        public static Language selectedLanguage = new Language();
        public static List<LanguageText> words = new List<LanguageText>();

        //***********************Language*****************************************
        public static void UpdateLangSetting(Language language, List<LanguageText> languageWords, bool isDebug)
        {
            selectedLanguage = language;
            words = languageWords;
        }

        // Keys come with and without leading zeros ("931" and "0931"): both find the same word.
        // A key missing in the selected language falls back to language 1, then to the key itself.
        public static string getWords(string key)
        {
            string wanted = NormalizeKey(key);
            LanguageText word = words.FirstOrDefault(x => x.LanguageId == selectedLanguage.ID && NormalizeKey(x.WordKey) == wanted)
                ?? words.FirstOrDefault(x => x.LanguageId == 1 && NormalizeKey(x.WordKey) == wanted);
            return word != null ? word.Word : key;
        }

        private static string NormalizeKey(string key)
        {
            string trimmed = (key ?? "").Trim().TrimStart('0');
            return trimmed.Length == 0 ? "0" : trimmed;
        }

        // The language the installer stored for the program (LCID), or null.
        public static CultureInfo getInstallerLanguage(string programName)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\" + programName))
                {
                    object lcid = key?.GetValue("Installer Language");
                    if (lcid == null) return null;
                    CultureInfo culture = new CultureInfo(Convert.ToInt32(lcid));
                    return culture.IsNeutralCulture ? null : culture;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        // A translated value of a field, kept by the item as "<field>_<language code>"; "" when none.
        public static string GetTranslated(object item, string fieldName, string languageCode)
        {
            var property = item?.GetType().GetProperty(fieldName + "_" + languageCode);
            object value = property?.GetValue(item);
            return value == null ? "" : value.ToString();
        }

        //***********************Files*****************************************
        public static void unzipAll(string zipFile, string destinationDirectory)
        {
            Directory.CreateDirectory(destinationDirectory);
            ZipFile.ExtractToDirectory(zipFile, destinationDirectory, true);
        }

        // Writes the icon of the launcher ("Launcher") or of a module ("SCREW", "NP", "MRC", "RES", "SLS")
        // from launcher_wcpdb.sqlite to unpackDirectory + prefix + "icon.ico".
        public static void ExtractIcon(string prefix)
        {
            SQLiteData data = new SQLiteData();
            data.LoadData(unpackDirectory);
            byte[] icon;
            switch (prefix.ToUpperInvariant())
            {
                case "SCREW": case "SCREWS": icon = data.SCREWSicon; break;
                case "NP": icon = data.NPicon; break;
                case "MRC": icon = data.MRCicon; break;
                case "RES": icon = data.RESicon; break;
                case "SLS": icon = data.SLSicon; break;
                default: icon = data.LauncherIcon; break;
            }
            File.WriteAllBytes(unpackDirectory + prefix + "icon.ico", icon);
        }

        //***********************Images*****************************************
        public static BitmapImage byteToBitmapImage(byte[] image)
        {
            BitmapImage bitmap = new BitmapImage();
            using (MemoryStream stream = new MemoryStream(image))
            {
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
            }
            bitmap.Freeze();
            return bitmap;
        }

        public static BitmapImage bitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return byteToBitmapImage(stream.ToArray());
            }
        }

        // Makes the background of an icon (the colour of its top-left pixel) transparent.
        public static System.Drawing.Bitmap ImageBackgroundPolish(System.Drawing.Bitmap bitmap)
        {
            System.Drawing.Bitmap polished = new System.Drawing.Bitmap(bitmap);
            polished.MakeTransparent(polished.GetPixel(0, 0));
            return polished;
        }

        // The background colour behind the logo: the image's top-left pixel.
        public static System.Drawing.Color GetLogoColor(byte[] image)
        {
            return BorderPixel(image, false);
        }

        // The background colour behind the intro image: its bottom-right pixel.
        public static System.Drawing.Color GetIntroColor(byte[] image)
        {
            return BorderPixel(image, true);
        }

        private static System.Drawing.Color BorderPixel(byte[] image, bool bottomRight)
        {
            using (MemoryStream stream = new MemoryStream(image))
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream))
            {
                return bottomRight ? bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1) : bitmap.GetPixel(0, 0);
            }
        }

        //***********************Maths*****************************************
        public static double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        public static double RadianToDegree(double angle)
        {
            return angle * 180.0 / Math.PI;
        }

        //***********************Key filters*****************************************
        private static bool IsSeparatorKey(Key key)
        {
            return key == Key.OemComma || key == Key.OemPeriod || key == Key.Decimal;
        }

        private static bool IsEditingKey(Key key)
        {
            return key == Key.Back || key == Key.Delete || key == Key.Tab || key == Key.Enter
                || key == Key.Left || key == Key.Right || key == Key.Home || key == Key.End;
        }

        // Lets through digits, separators and editing keys only.
        public static void IsNumber(KeyEventArgs e)
        {
            bool digit = (e.Key >= Key.D0 && e.Key <= Key.D9 && Keyboard.Modifiers != ModifierKeys.Shift) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9);
            if (!digit && !IsEditingKey(e.Key) && !IsSeparatorKey(e.Key))
                e.Handled = true;
        }

        // Integer boxes: no decimal separator.
        public static void IsComma(KeyEventArgs e)
        {
            if (IsSeparatorKey(e.Key))
                e.Handled = true;
        }

        // On a separator key, puts the culture's decimal separator at the caret, once per number.
        public static string CheckCommas(KeyEventArgs e, string text, int caretIndex)
        {
            if (!IsSeparatorKey(e.Key))
                return text;
            e.Handled = true;
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (text.Contains(separator))
                return text;
            return text.Insert(Math.Min(caretIndex, text.Length), separator);
        }

        public static void CheckStringLength(KeyEventArgs e, string text, int maxLength)
        {
            if (!IsEditingKey(e.Key) && text.Length >= maxLength)
                e.Handled = true;
        }
    }
}
