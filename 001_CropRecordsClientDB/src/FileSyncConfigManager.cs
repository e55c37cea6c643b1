/*
 * Loads and saves a FileSyncConfig as XML at a fixed path under the user's local application data
 * folder. GetConfig reads through TryGettingConfig. A missing file gives a fresh empty config, and
 * any read or parse failure gives null. SaveConfig serializes the whole object and overwrites the
 * file.
 */
using CropRecordsClientDB;
using NLog;
using System;
using System.Xml.Serialization;

namespace CropRecordsClientDB
{
    public class FileSyncConfigManager
    {
        /// <summary>
        /// Builds &lt;LocalApplicationData&gt;/CropRecords/FileSync/FileSyncConfig.xml afresh on
        /// every call, so loading and saving always agree on the location.
        /// </summary>
        static string FileSyncConfigPath()
        {
            string localApplicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);

            string cropRecordsDataPath = System.IO.Path.Combine(localApplicationData, "CropRecords");
            string filePath = System.IO.Path.Combine(cropRecordsDataPath, "FileSync");
            return System.IO.Path.Combine(filePath, "FileSyncConfig.xml");
        }

        /// <summary>
        /// Any failure, including malformed XML, is logged at Debug level and returned as null.
        /// Callers must tell null (read failed) apart from an empty config (no file yet).
        /// </summary>
        public static FileSyncConfig GetConfig()
        {
            try
            {
                return TryGettingConfig();
            }
            catch (Exception ex)
            {
                _logger.Debug($"FileSyncConfig.GetConfig Exception = {ex}");
                return null;
            }
        }


        static FileSyncConfig TryGettingConfig()
        {
            var fileSyncConfigPath = FileSyncConfigPath();

            if (!System.IO.File.Exists(fileSyncConfigPath))
            {
                return new FileSyncConfig();
            }


            using var reader = new System.IO.StreamReader(fileSyncConfigPath);
            var serializer = new XmlSerializer(typeof(FileSyncConfig));
            var config = (FileSyncConfig)serializer.Deserialize(reader);
            reader.Close();
            return config;
        }

        public static void SaveConfig(FileSyncConfig config)
        {
            XmlSerializer ser = new XmlSerializer(typeof(FileSyncConfig));

            // StreamWriter overwrites the file but does not create folders, and nothing here
            // catches. An I/O error, such as a missing CropRecords/FileSync folder, reaches the
            // caller.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(FileSyncConfigPath());
            ser.Serialize(sw, config);
            sw.Close();
        }

        static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    }
}
