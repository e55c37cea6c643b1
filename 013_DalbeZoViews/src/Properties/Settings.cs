/*
 * Declares user-scoped settings on top of ApplicationSettingsBase and shares one synchronized
 * instance through Default. Each property reads and writes the base indexer under a key equal to
 * its own name. When no stored value exists, the base turns the DefaultSettingValue string into
 * the property's type, so "300" becomes the int 300 and "True" becomes the bool true.
 */
using System.Configuration;

namespace DalbeZo.Properties
{
    /// <summary>
    /// The user's settings of the desktop program (window size, splitters, 3D map look, tool
    /// folders), kept between runs by Save().
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized. The wrapper is created once, so every caller shares the same values.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int StartupHeight
        {
            // The key string must match the property name exactly, because the indexer looks
            // settings up by that name. The cast unboxes, so a stored value of another type throws
            // InvalidCastException.
            get { return (int)this["StartupHeight"]; }
            set { this["StartupHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int StartupWidth
        {
            get { return (int)this["StartupWidth"]; }
            set { this["StartupWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("300")]
        public int CropPlantingSplitterDistance
        {
            get { return (int)this["CropPlantingSplitterDistance"]; }
            set { this["CropPlantingSplitterDistance"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("200")]
        public int CropPlantingTopBottomSplitterDistance
        {
            get { return (int)this["CropPlantingTopBottomSplitterDistance"]; }
            set { this["CropPlantingTopBottomSplitterDistance"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("300")]
        public int FarmViewSplitterDistance
        {
            get { return (int)this["FarmViewSplitterDistance"]; }
            set { this["FarmViewSplitterDistance"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("200")]
        public int FarmViewSplitContainer1SplitterDistance
        {
            get { return (int)this["FarmViewSplitContainer1SplitterDistance"]; }
            set { this["FarmViewSplitContainer1SplitterDistance"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FilteredFileCopySourcePath
        {
            // Path settings come back as stored text, and nothing here checks that the folder
            // exists.
            get { return (string)this["FilteredFileCopySourcePath"]; }
            set { this["FilteredFileCopySourcePath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FilteredFileCopyDestinationPath
        {
            get { return (string)this["FilteredFileCopyDestinationPath"]; }
            set { this["FilteredFileCopyDestinationPath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("#000000")]
        public string TDMapsBackgroundColor
        {
            // The colour is kept as text, not as a colour type, so whoever reads it has to parse
            // it.
            get { return (string)this["TDMapsBackgroundColor"]; }
            set { this["TDMapsBackgroundColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool TDMapsShowSidesModel
        {
            // Bool defaults are written "True" and "False", the forms the bool converter reads.
            get { return (bool)this["TDMapsShowSidesModel"]; }
            set { this["TDMapsShowSidesModel"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("8")]
        public int TDMapsSmoothingLevel
        {
            // Smoothing level and text size are plain ints with no range check here, so any int
            // can be stored.
            get { return (int)this["TDMapsSmoothingLevel"]; }
            set { this["TDMapsSmoothingLevel"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("3")]
        public int TDMapsTextSize
        {
            get { return (int)this["TDMapsTextSize"]; }
            set { this["TDMapsTextSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int TDMapsTextStyle
        {
            get { return (int)this["TDMapsTextStyle"]; }
            set { this["TDMapsTextStyle"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool WriteQualeVexDiagnosticsToFile
        {
            get { return (bool)this["WriteQualeVexDiagnosticsToFile"]; }
            set { this["WriteQualeVexDiagnosticsToFile"] = value; }
        }
    }
}
