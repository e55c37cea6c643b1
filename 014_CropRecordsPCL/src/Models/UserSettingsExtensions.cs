/*
 * Stores per-user key/value settings and answers access questions from them. UserSettingsConstants
 * lists the known setting keys and gathers them by reflection into All. The extension methods
 * convert settings to and from a DTO and test a list for a key holding a given value, by default
 * the string "true"; several access checks are built on that test.
 */
using System.Collections.Frozen;

namespace CropRecordsPCL.Models;

public class UserSettingDto : IUserSettingProperties
{
    public Guid UserID { get; set; }
    public string SettingKey { get; set; }
    public string SettingValue { get; set; }
}

public static class UserSettingsConstants
{
    /// <summary>
    /// All appears before the constants, but const fields are compile-time literals, so reflection
    /// still finds every one. Only public static const strings are kept, compared ordinally and
    /// case-sensitively.
    /// </summary>
    public static FrozenSet<string> All = typeof(UserSettingsConstants)
        .GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy)
        .Where(f => f != null && f.IsLiteral && !f.IsInitOnly && f.FieldType == typeof(string))
        .Select(f => (string)f.GetRawConstantValue()!)
        .ToFrozenSet(StringComparer.Ordinal);

    public const string QualeVexAdvancedDiagnostics = "QualeVexAdvancedDiagnostics";
    public const string QualeVexShowAllMaps = "QualeVexShowAllMaps";
    public const string YPPEditingEnabled = "YPPEditingEnabled";
    public const string YPPAdmin = "YPPAdmin";
    public const string ElnoRexMachineLearningEditingEnabled = "ElnoRexMachineLearningEditingEnabled";
    public const string WebAppTester =  "WebAppTester";
    public const string WebAppAdmin =  "WebAppAdmin";
    public const string PesslAdmin =  "PesslAdmin";
    public const string RxExport =  "RxExport";
    public const string TelveVexsTech =  "TelveVexsTech";
    public const string TelveVexsResultManager =  "TelveVexsResultManager";
    public const string PolygridsAdmin =  "PolygridsAdmin";
    public const string SoilTestFormatAdmin = "SoilTestFormatAdmin";
    public const string FieldMapViewerAdmin = "FieldMapViewerAdmin";
}

public static class UserSettingsExtensions
{
    public static UserSettingDto ToDto(this IUserSettingProperties that)
    {
        return new UserSettingDto
        {
            UserID = that.UserID,
            SettingKey = that.SettingKey,
            SettingValue = that.SettingValue
        };
    }

    /// <summary>
    /// SettingKey and SettingValue are always replaced, and UserID only when includeId is true.
    /// </summary>
    public static void FromDto(this IUserSettingProperties that, UserSettingDto dto, bool includeId = false)
    {
        that.SettingKey = dto.SettingKey;
        that.SettingValue = dto.SettingValue;
        if (includeId)
        {
            that.UserID = dto.UserID;
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive on both key and value, so a stored value of "True" does
    /// not satisfy the default "true".
    /// </summary>
    public static bool Has(this IEnumerable<IUserSettingProperties> that, string key, string value = "true")
    {
        return that.FirstOrDefault(x => x.Is(key, value)) != null;
    }

    public static bool Is(this IUserSettingProperties setting, string key, string value = "true")
    {
        return setting.SettingKey == key && setting.SettingValue == value;
    }

    public static bool HasWebAppAdminAccess(this IEnumerable<IUserSettingProperties> source)
    {
        return source.Has(UserSettingsConstants.WebAppAdmin);
    }

    public static bool HasWebAppTesterAccess(this IEnumerable<IUserSettingProperties> source)
    {
        // Materialising the sequence once lets it be scanned twice without enumerating the source
        // again. Tester access is also granted to admins.
        var userSettingProperties = source.ToList();

        return userSettingProperties.Has(UserSettingsConstants.WebAppTester) || userSettingProperties.Has(UserSettingsConstants.WebAppAdmin);
    }

    public static bool HasTelveVexsAccess(this IEnumerable<IUserSettingProperties> source)
    {
        var list = source.ToList();
        return list.Has(UserSettingsConstants.TelveVexsTech) || list.Has(UserSettingsConstants.TelveVexsResultManager);
    }

    /// <summary>
    /// These checks use literal keys equal to the matching constants' values, so they behave as if
    /// the constants were used.
    /// </summary>
    public static bool HasTelveVexsResultEditing(this IEnumerable<IUserSettingProperties> source)
    {
        return source.Has("TelveVexsResultManager");
    }

    public static bool HasRxExportingEnabled(this IEnumerable<IUserSettingProperties> source)
    {
        return source.Has("RxExport"); 
    }

    public static bool HasYppEditingAccess(this IEnumerable<IUserSettingProperties> source)
    {
        return source.Has("YPPEditingEnabled");
    }
}
