/*
 * Carries machine controller type data between storage and callers, and reads the controller's
 * export configuration out of a JSON settings string. ToDto and FromDto copy the same properties
 * between any two IMachineControllerTypeProperties implementations; FromDto copies the ID only on
 * request. Every settings helper goes through GetSettings, which parses SettingsJson again on each
 * call. Changes are written back only through SetSettings. A MachineControllerTypeSettings object
 * is therefore a detached copy, and changing it does nothing until it is stored. The export
 * helpers read three things from those settings: the format bitmask, the single shapefile format
 * and a comma-separated list of path templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL;
using static CropRecordsPCL.SwatConstants.MachineControllers.ExportFormats;
using static CropRecordsPCL.SwatConstants.MachineControllers.ShapefileFormats;

namespace CropRecordsPCL.Models.MachineControllerType
{
    /// <summary>
    /// Plain property bag implementing the interface, so it can be what ToDto returns and also
    /// either side of FromDto.
    /// </summary>
    public class MachineControllerTypeDto : IMachineControllerTypeProperties
    {
        public Guid MachineControllerTypeID { get; set; }
        public String MachineControllerName { get; set; }
        public String Description { get; set; }
        public String Manufacturer { get; set; }
        public String ControllerVersion { get; set; }
        public String PrescriptionTemplate { get; set; }
        public Boolean Obsolete { get; set; }
        public String Polygons { get; set; }
        public Boolean NoCharsInName { get; set; }
        public Boolean NoCharsInFieldOrCrop { get; set; }

        /// <summary>
        /// Raw JSON for MachineControllerTypeSettings; in this file GetSettings parses it and
        /// SetSettings rewrites it whole.
        /// </summary>
        public string SettingsJson { get; set; }
    }

    public static class MachineControllerTypeExtensions
    {
        /// <summary>
        /// Builds a new DTO holding every property of the source, the ID included.
        /// </summary>
        public static MachineControllerTypeDto ToDto(this IMachineControllerTypeProperties source)
        {
            return new MachineControllerTypeDto
            {
                MachineControllerTypeID = source.MachineControllerTypeID,
                MachineControllerName = source.MachineControllerName,
                Description = source.Description,
                Manufacturer = source.Manufacturer,
                ControllerVersion = source.ControllerVersion,
                PrescriptionTemplate = source.PrescriptionTemplate,
                Obsolete = source.Obsolete,
                Polygons = source.Polygons,
                NoCharsInName = source.NoCharsInName,
                NoCharsInFieldOrCrop = source.NoCharsInFieldOrCrop,
                SettingsJson = source.SettingsJson
            };
        }
        /// <summary>
        /// Copies every property onto an existing target. The ID is copied only when includeId is
        /// true, so by default an update keeps the target's identity even if the source carries a
        /// different or empty ID.
        /// </summary>
        public static void FromDto(this IMachineControllerTypeProperties target, IMachineControllerTypeProperties source, bool includeId = false)
        {
            target.MachineControllerName = source.MachineControllerName;
            target.Description = source.Description;
            target.Manufacturer = source.Manufacturer;
            target.ControllerVersion = source.ControllerVersion;
            target.PrescriptionTemplate = source.PrescriptionTemplate;
            target.Obsolete = source.Obsolete;
            target.Polygons = source.Polygons;
            target.NoCharsInName = source.NoCharsInName;
            target.NoCharsInFieldOrCrop = source.NoCharsInFieldOrCrop;
            target.SettingsJson = source.SettingsJson;
            if (includeId)
            {
                target.MachineControllerTypeID = source.MachineControllerTypeID;
            }
        }

        public static MachineControllerTypeSettings GetSettings(this IMachineControllerTypeProperties target)
        {
            // Null or blank text becomes an empty string, which System.Text.Json rejects with an
            // exception, so the catch below returns default settings for it.
            var settingsJson = string.IsNullOrWhiteSpace(target.SettingsJson) ? "" : target.SettingsJson;
            try
            {
                // A JSON literal null deserializes to null, hence the fallback to a fresh default
                // instance.
                return System.Text.Json.JsonSerializer.Deserialize<MachineControllerTypeSettings>(settingsJson) ?? new MachineControllerTypeSettings();
            }
            catch
            {
                // Any parse failure, such as malformed JSON or a mismatched type, yields default
                // settings instead of propagating: zero masks, false flags and an empty path
                // template.
                return new MachineControllerTypeSettings();
            }
        }

        public static void SetSettings(this IMachineControllerTypeProperties target, MachineControllerTypeSettings settings)
        {
            target.SettingsJson = System.Text.Json.JsonSerializer.Serialize(settings);
        }

        public static void MutateSettings(this IMachineControllerTypeProperties target, Action<MachineControllerTypeSettings> mutate)
        {
            // Read-modify-write: parses the current JSON, lets the caller change that copy, then
            // serializes it back; JSON members the settings class does not declare do not survive
            // this round trip.
            var settings = target.GetSettings();
            mutate(settings);
            target.SetSettings(settings);
        }

        public static HashSet<ExportFormat> GetExportFormats(this IMachineControllerTypeProperties source)
        {
            var result = new HashSet<ExportFormat>();
            // ExportFormats is an int bitmask in which each ExportFormat member's value marks its
            // bits.
            var flags = source.GetSettings().ExportFormats;

            var allFormats = Enum.GetValues(typeof(ExportFormat));

            foreach (ExportFormat format in allFormats)
            {
                // A member is included when any of its bits is set, e.g. a mask of 5 picks members
                // valued 1 and 4 but not 2; a member valued 0 can never pass this test.
                if ((flags & (int)format) != 0)
                {
                    result.Add(format);
                }
            }

            return result;
        }

        public static void AddExportFormat(this IMachineControllerTypeProperties source, ExportFormat format)
        {
            // Already present, so nothing changes; for single-bit members this keeps the addition
            // below from carrying into another bit.
            if (source.GetExportFormats().Contains(format))
                return;

            // The compound assignment changes only a freshly parsed, discarded copy; its result,
            // the old mask plus the member's value, is what MutateSettings stores.
            int updatedExportFormats = source.GetSettings().ExportFormats += (int)format;
            source.MutateSettings(s => s.ExportFormats = updatedExportFormats);
        }

        public static void RemoveExportFormat(this IMachineControllerTypeProperties source, ExportFormat format)
        {
            // Nothing to remove, so the subtraction below is skipped rather than borrowing from
            // other bits.
            if (!source.GetExportFormats().Contains(format))
                return;


            // Same pattern as adding: the difference is computed on a throwaway copy and stored
            // through MutateSettings.
            int updatedExportFormats = source.GetSettings().ExportFormats -= (int)format;
            source.MutateSettings(s => s.ExportFormats = updatedExportFormats);
        }


        public static ShapefileFormat? GetShapefileFormat(this IMachineControllerTypeProperties source)
        {
            var value = source.GetSettings().ShapefileFormats;
            // The stored int must equal one declared member exactly, so ShapefileFormats is
            // treated as a single choice, not a mask; any value not declared as a member gives
            // null.
            return Enum.IsDefined(typeof(ShapefileFormat), value)
                ? (ShapefileFormat)value
                : null;
        }

        public static IEnumerable<string> GetExportPathTemplates(this IMachineControllerTypeProperties source)
        {
            // Splits on commas, trims each entry and drops blanks, so " a, ,b " yields "a" and
            // "b"; the sequence is lazy and parses the settings again each time it is enumerated.
            return source
                .GetSettings()
                .ExportPathTemplate
                .Split(',')
                .Select(s => s.Trim())
                .Where(s => !string.IsNullOrWhiteSpace(s));
        }

        public static IEnumerable<string> GetExportDirectories(
            this IMachineControllerTypeProperties source,
            string filename,
            IFarmProperties farm,
            IEnumerable<IFieldProperties> fields,
            string cropYear,
            bool isGrouped = false)
        {
            // Because this method is an iterator, nothing here runs until the caller starts
            // enumerating.
            IEnumerable<string> pathTemplates = source.GetExportPathTemplates();

            if (!pathTemplates.Any())
            {
                // With no templates the caller still receives exactly one entry, an empty string,
                // rather than an empty sequence.
                yield return string.Empty;
                yield break;
            }

            // Output is templates times fields, template-major: two templates and three fields
            // give six paths, all fields for the first template and then all for the second, with
            // duplicates kept.
            foreach (var pathTemplate in pathTemplates)
            {
                foreach (var field in fields)
                {
                    var directory = CropRecordsPCL.Helper.VariableRate.MachineControllerExportHelper.ParseFilePath(
                        pathTemplate,
                        source.MachineControllerName,
                        filename,
                        farm,
                        field,
                        cropYear,
                        isGrouped
                    );

                    yield return directory;
                }
            }
        }

        public static bool ExportDirectoriesRequireShortFieldName(this IMachineControllerTypeProperties source)
        {
            var paths = source.GetExportPathTemplates();

            // A plain, case-sensitive substring test for the placeholder in any template.
            return paths.Any(t => t.Contains("{field-short}"));
        }

        public static bool ExportDirectoriesRequireShortFarmName(this IMachineControllerTypeProperties source)
        {
            var paths = source.GetExportPathTemplates();

            // Same test as above, for the farm placeholder.
            return paths.Any(t => t.Contains("{farm-short}"));
        }

        public static bool RequiresZippedOutput(this IMachineControllerTypeProperties source)
        {
            return source.GetSettings().RequiresZippedOutput;
        }
    }
    // This class is for the JSON settings that get stored in the "additional_options" column on the machine controller type.
    // This column is defaulted to an empty json field. The javascript front end translates out turning on/off the desired export path formats and shapefile formats.

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class MachineControllerTypeSettings
    {
        [Newtonsoft.Json.JsonProperty]
        public int ExportFormats { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public int ShapefileFormats { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public bool AllowShapefileFormatOverride { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public bool Interpolated { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public bool AllowInterpolationOverride { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public bool RequiresZippedOutput { get; set; }
        /// <summary>
        /// Starts empty so a new instance yields no path templates.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string ExportPathTemplate { get; set; } = string.Empty;
    }
}
