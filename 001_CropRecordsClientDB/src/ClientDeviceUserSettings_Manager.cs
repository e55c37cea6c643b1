/*
 * Extension methods that read on/off feature flags from a client device user's settings list. Each
 * method checks whether any setting has its key and the exact value "true". The == comparison is
 * ordinal and case-sensitive, so "True", "1" or a missing key all count as off. Duplicate keys do
 * not matter, because one matching entry is enough to return true.
 */
using CropRecordsPCL.Sync.UserSettings;
using System.Linq;

namespace CropRecordsClientDB;

public static class ClientDeviceUserSettings_Manager
{


    /// <summary>
    /// None of these methods checks for null: a null UserSettingsWrapper throws on the property
    /// access, and a null Settings list makes Any throw.
    /// </summary>
    public static bool HasQualeVexShowAllMaps(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "QualeVexShowAllMaps" && t.SettingValue == "true");
    }

    public static bool HasQualeVexAdvancedDiagnostics(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "QualeVexAdvancedDiagnostics" && t.SettingValue == "true");
    }

    public static bool HasYPPEditingEnabled(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "YPPEditingEnabled" && t.SettingValue == "true");
    }

    public static bool HasElnoRexMachineLearningEditingEnabled(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "ElnoRexMachineLearningEditingEnabled" && t.SettingValue == "true");
    }

    public static bool IsWebAppTester(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "WebAppTester" && t.SettingValue == "true");
    }

    public static bool IsPesslAdmin(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "PesslAdmin" && t.SettingValue == "true");
    }

    public static bool IsPolygridsAdmin(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "PolygridsAdmin" && t.SettingValue == "true");
    }
        
    /// <summary>
    /// The key checked here is "RxExport", without the Enabled suffix that the method name
    /// suggests.
    /// </summary>
    public static bool HasRxExportEnabled(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "RxExport" && t.SettingValue == "true");
    }

    public static bool IsSoilTestFormatAdmin(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "SoilTestFormatAdmin" && t.SettingValue == "true");
    }

    public static bool IsFieldMapViewerAdmin(this ClientDeviceUser clientDeviceUser)
    {
        return clientDeviceUser.UserSettingsWrapper.Settings.Any(t => t.SettingKey == "FieldMapViewerAdmin" && t.SettingValue == "true");
    }



}
