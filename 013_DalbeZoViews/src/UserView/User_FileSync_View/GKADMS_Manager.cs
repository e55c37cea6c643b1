using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DalbeZo.GKADMS
{
    /// <summary>
    /// Reads and sets the general data path of the GK ADMS data program, kept in its settings file
    /// (SettingsFilePath, a GeneralDataPath element), so the program reads its data from the
    /// synced "GK Data" folder.
    /// </summary>
    public static class GKADMS_Manager
    {
        public static string SettingsFilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GK Technology", "ADMS", "Settings.xml");

        public static bool Check_If_GKADMS_SettingsFileExists()
        {
            return File.Exists(SettingsFilePath);
        }

        /// <summary>
        /// Null when the settings file or its general data path is missing.
        /// </summary>
        public static string? Get_GKADMS_GeneralDataPath()
        {
            if (!Check_If_GKADMS_SettingsFileExists()) return null;
            return XDocument.Load(SettingsFilePath).Descendants("GeneralDataPath").FirstOrDefault()?.Value;
        }

        /// <summary>
        /// Writes the path into the settings file and returns the path the file then holds.
        /// </summary>
        public static string? Set_GKADMS_GeneralDataPath(string generalDataPath)
        {
            if (!Check_If_GKADMS_SettingsFileExists()) return null;
            var settings = XDocument.Load(SettingsFilePath);
            var element = settings.Descendants("GeneralDataPath").FirstOrDefault();
            if (element == null)
            {
                element = new XElement("GeneralDataPath");
                settings.Root!.Add(element);
            }
            element.Value = generalDataPath;
            settings.Save(SettingsFilePath);
            return Get_GKADMS_GeneralDataPath();
        }
    }
}
