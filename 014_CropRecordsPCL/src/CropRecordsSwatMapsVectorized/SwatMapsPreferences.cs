using System;
using System.IO;
using Newtonsoft.Json;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// The farm and field the SWAT maps workflows last worked on, kept in
    /// LocalApplicationData\CropRecords\SwatMapsPreferences.json so the field selector reopens on them.
    /// A missing or unreadable file gives empty IDs.
    /// </summary>
    public class SwatMapsPreferences
    {
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }

        private static string PreferencesPath()
        {
            string localApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(localApplicationData, "CropRecords", "SwatMapsPreferences.json");
        }

        public static SwatMapsPreferences Load()
        {
            try
            {
                string path = PreferencesPath();
                if (File.Exists(path))
                    return JsonConvert.DeserializeObject<SwatMapsPreferences>(File.ReadAllText(path)) ?? new SwatMapsPreferences();
            }
            catch (Exception)
            {
            }
            return new SwatMapsPreferences();
        }

        public void UpdateFarmID(Guid farmID)
        {
            FarmID = farmID;
            Save();
        }

        public void UpdateFieldID(Guid fieldID)
        {
            FieldID = fieldID;
            Save();
        }

        private void Save()
        {
            string path = PreferencesPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(this));
        }
    }
}
