/*
 * Extension methods that copy variable-rate prescription records between the interface, DTO, edit
 * and export shapes, and that read or patch the PrescriptionJSON payload. Typed access goes
 * through ToData, which picks a parser by PrescriptionFormat and yields null on an unknown format
 * or a parse failure. GetProductIds, ToCsv, ValidateData and RoundYieldGoals all build on ToData.
 * Single fields such as base map, checksum, operation type and yield goal unit are instead read
 * and written in place with regular expressions through TryGetJsonProp and TrySetJsonProp, so the
 * rest of the JSON text is kept as it was. CleanPrescriptionType and UpdateBlankTypeToDefault are
 * a pair: the default type "VR Seed and Fertilizer" is stored as an empty string by the first and
 * put back by the second.
 */
using System.Text;
using System.Text.RegularExpressions;
using CropRecordsPCL.Models.Field.FieldVRDefault;
using CropRecordsPCL.Models.VariableRate.VariableRatePrescription;
using NLog;

namespace CropRecordsPCL.Models;

public static class VariableRatePrescriptionPropertiesExtensions
{
    /// <summary>
    /// The unquoted JSON null literal, used both inside the search patterns and as a value written
    /// without quotes to clear a property.
    /// </summary>
    private const string Null = "null";

    #region To/From Dto

    /// <summary>
    /// Copies every property, including the ID and Deleted flag, into a new DTO so the result no
    /// longer depends on the source object.
    /// </summary>
    public static VariableRatePrescriptionDto ToDto(this IVariableRatePrescriptionProperties props)
    {
        return new VariableRatePrescriptionDto
        {
            VariableRatePrescriptionID = props.VariableRatePrescriptionID,
            FieldID = props.FieldID,
            CropPlantingID = props.CropPlantingID,
            FarmContactID = props.FarmContactID,
            MapFileReferenceID = props.MapFileReferenceID,
            PrescriptionFileReferenceID = props.PrescriptionFileReferenceID,
            PrescriptionFileName = props.PrescriptionFileName,
            MachineControllerType = props.MachineControllerType,
            PrescriptionFormat = props.PrescriptionFormat,
            PrescriptionJSON = props.PrescriptionJSON,
            Notes = props.Notes,
            Description = props.Description,
            PrescriptionDate = props.PrescriptionDate,
            FieldWorkOrderID = props.FieldWorkOrderID,
            PrescriptionType = props.PrescriptionType,
            Map2Name = props.Map2Name,
            NPKSTotalsCropYear = props.NPKSTotalsCropYear,
            LegendFileReferenceID1 = props.LegendFileReferenceID1,
            LegendFileReferenceID2 = props.LegendFileReferenceID2,
            MapFileReferenceID2 = props.MapFileReferenceID2,
            Deleted = props.Deleted
        };
    }

    /// <summary>
    /// The ID is copied only when includeId is true, so by default the target keeps its own
    /// identity and takes every other field from source.
    /// </summary>
    public static void FromDto(this IVariableRatePrescriptionProperties props, IVariableRatePrescriptionProperties source, bool includeId = false)
    {
        props.FieldID = source.FieldID;
        props.CropPlantingID = source.CropPlantingID;
        props.FarmContactID = source.FarmContactID;
        props.MapFileReferenceID = source.MapFileReferenceID;
        props.PrescriptionFileReferenceID = source.PrescriptionFileReferenceID;
        props.PrescriptionFileName = source.PrescriptionFileName;
        props.MachineControllerType = source.MachineControllerType;
        props.PrescriptionFormat = source.PrescriptionFormat;
        props.PrescriptionJSON = source.PrescriptionJSON;
        props.Notes = source.Notes;
        props.Description = source.Description;
        props.PrescriptionDate = source.PrescriptionDate;
        props.FieldWorkOrderID = source.FieldWorkOrderID;
        props.PrescriptionType = source.PrescriptionType;
        props.Map2Name = source.Map2Name;
        props.NPKSTotalsCropYear = source.NPKSTotalsCropYear;
        props.LegendFileReferenceID1 = source.LegendFileReferenceID1;
        props.LegendFileReferenceID2 = source.LegendFileReferenceID2;
        props.MapFileReferenceID2 = source.MapFileReferenceID2;
        props.Deleted = source.Deleted;
        if (includeId)
        {
            props.VariableRatePrescriptionID = source.VariableRatePrescriptionID;
        }
    }

    /// <summary>
    /// Null parts stay null; only the prescription is converted, while the planting and reporting
    /// details are cloned.
    /// </summary>
    public static VrRxWithDetailDto ToDto(this IVrRxWithDetails props)
    {
        return new VrRxWithDetailDto
        {
            Prescription = props.Prescription?.ToDto(),
            CropPlanting = props.CropPlanting?.Clone(),
            ReportingDetails = props.ReportingDetails?.Clone(),
        };
    }

    /// <summary>
    /// Fills an edit model from a stored prescription; both copy flags are reset to false and
    /// CopyDataFromID is not touched, so a loaded edit never starts as a copy.
    /// </summary>
    public static void FromDto(this IVariableRatePrescriptionEdit target, IVariableRatePrescriptionProperties source)
    {
        target.VariableRatePrescriptionId = source.VariableRatePrescriptionID;
        target.PrescriptionFileName = source.PrescriptionFileName;
        target.Notes = source.Notes;
        target.MachineControllerType = source.MachineControllerType;
        target.Description = source.Description;
        target.PrescriptionDate = source.PrescriptionDate;
        target.PrescriptionJSON = source.PrescriptionJSON;
        target.PrescriptionFormat = source.PrescriptionFormat;
        target.PrescriptionType = source.PrescriptionType;
        target.UseDefaultMapWhenCopying = false;
        target.UseDefaultAreaWhenCopying = false;
        target.FieldWorkOrderID = source.FieldWorkOrderID;
        target.CropPlantingID = source.CropPlantingID;
        target.MapFileReferenceID2 = source.MapFileReferenceID2;
    }

    /// <summary>
    /// Unlike FromDto, this carries CopyDataFromID and the two copy flags across as they are.
    /// </summary>
    public static VariableRatePrescriptionEditDto ToEditDto(this IVariableRatePrescriptionEdit source)
    {
        return new VariableRatePrescriptionEditDto
        {
            VariableRatePrescriptionId = source.VariableRatePrescriptionId,
            PrescriptionFileName = source.PrescriptionFileName,
            Notes = source.Notes,
            MachineControllerType = source.MachineControllerType,
            CropPlantingID = source.CropPlantingID,
            Description = source.Description,
            PrescriptionDate = source.PrescriptionDate,
            PrescriptionJSON = source.PrescriptionJSON,
            PrescriptionFormat = source.PrescriptionFormat,
            PrescriptionType = source.PrescriptionType,
            CopyDataFromID = source.CopyDataFromID,
            UseDefaultMapWhenCopying = source.UseDefaultMapWhenCopying,
            UseDefaultAreaWhenCopying = source.UseDefaultAreaWhenCopying,
            FieldWorkOrderID = source.FieldWorkOrderID,
            MapFileReferenceID2 = source.MapFileReferenceID2
        };
    }

    #endregion

    #region Edit Dto

    /// <summary>
    /// Applies edited fields back onto a stored record and then blanks the default type, so a type
    /// of "VR Seed and Fertilizer" from the editor is saved as an empty string.
    /// </summary>
    public static void FromEditDto(this IVariableRatePrescriptionProperties target, IVariableRatePrescriptionEdit source)
    {
        target.PrescriptionFileName = source.PrescriptionFileName;
        target.Notes = source.Notes;
        target.MachineControllerType = source.MachineControllerType;
        target.Description = source.Description;
        target.CropPlantingID = source.CropPlantingID;
        target.PrescriptionDate = source.PrescriptionDate;
        target.PrescriptionFormat = source.PrescriptionFormat;
        target.PrescriptionJSON = source.PrescriptionJSON;
        target.PrescriptionType = source.PrescriptionType;
        target.FieldWorkOrderID = source.FieldWorkOrderID;
        target.MapFileReferenceID2 = source.MapFileReferenceID2;
        target.CleanPrescriptionType();
    }

    /// <summary>
    /// Writes the base map only when none is set yet: every enum value except None is passed as an
    /// ignorable value, so an existing BaseMap such as 1 makes TrySetJsonProp return false without
    /// writing. A missing property, or one holding null or None, is written with the given value,
    /// SwatMap by default.
    /// </summary>
    public static bool TrySetBaseMapCreationDefault(
            this IVariableRatePrescriptionProperties target,
            SwatConstants.VariableRatePrescriptions.BaseMaps.Values value = SwatConstants.VariableRatePrescriptions.BaseMaps.Values.SwatMap)
    {
        const string prop = nameof(VariableRatePrescription_Data_V1.BaseMap);
        // The enum is stored as its number without quotes, which matches the integer form that
        // GetBaseMap reads back.
        var valueString = $"{(long)value}";
        const bool valueQuotes = false;
        var validValues = Enum.GetValues<SwatConstants.VariableRatePrescriptions.BaseMaps.Values>()
            .Where(v => v != SwatConstants.VariableRatePrescriptions.BaseMaps.Values.None)
            .Select(v => $"{(long)v}")
            .ToList();
        return target.TrySetJsonProp(prop, valueString, valueQuotes, validValues);
    }

    /// <summary>
    /// Takes field defaults; the defaults' MapFileReferenceID lands in MapFileReferenceID2, and the
    /// JSON and format are replaced wholesale.
    /// </summary>
    public static void FromDefaultsDto(this IVariableRatePrescriptionProperties target, IFieldVRDefaultProperties source)
    {
        target.FieldID = source.FieldID;
        target.MapFileReferenceID2 = source.MapFileReferenceID;
        target.PrescriptionFormat = source.PrescriptionFormat;
        target.PrescriptionJSON = source.PrescriptionJson;
    }

    #endregion

    #region Export

    /// <summary>
    /// Dots in the file name become underscores before ".csv" is added, e.g. "north.field" gives
    /// PrescriptionFileName "north_field" and DestinationFilePath "north_field.csv".
    /// </summary>
    public static VariableRatePrescriptionExportDto ToExportDto(this IVariableRatePrescriptionProperties source, Guid farmId, string csv)
    {
        var fileName = source.PrescriptionFileName.Replace(".", "_");
        return new VariableRatePrescriptionExportDto
        {
            VariableRatePrescriptionExportID = Guid.Empty,
            VariableRatePrescriptionID = source.VariableRatePrescriptionID,
            FarmContactID = source.FarmContactID,
            FieldID = source.FieldID,
            CropPlantingID = source.CropPlantingID,
            PrescriptionType = source.GetExportType(),
            PrescriptionFileName = fileName,
            DestinationFilePath = fileName + ".csv",
            Description = string.Empty,
            Obsolete = false,

            FarmID = farmId,
            ExportedCSV = csv,
            ExportTimeStampTicks = DateTime.UtcNow.Ticks
        };
    }

    /// <summary>
    /// The three fungicide types map to fixed names; any other type falls back to the first letter
    /// of the file name.
    /// </summary>
    public static string GetExportType(this IVariableRatePrescriptionProperties source)
    {
        var exportType = source.PrescriptionType switch
        {
            "VR Fungicide - Imagery" => "Fungicide - Imagery",
            "VR Fungicide - SWAT CAM" => "Fungicide - SWAT CAM",
            "VR Fungicide - SWAT MAPS" => "Fungicide - SWAT MAPS",
            _ => string.Empty
        };
        if (exportType != string.Empty)
        {
            return exportType;
        }
        if (string.IsNullOrEmpty(source.PrescriptionFileName))
        {
            return "Other";
        }
        // Lower-casing makes the test case-insensitive: "Drill_01" and "drill_01" both give
        // "Drill", "N-rate" gives "Anhydrous", and "Seed" gives "Other".
        var fileNameToLower = source.PrescriptionFileName.ToLower();
        if (fileNameToLower.StartsWith("n"))
        {
            return "Anhydrous";
        }
        else if (fileNameToLower.StartsWith("d"))
        {
            return "Drill";
        }
        else if (fileNameToLower.StartsWith("f"))
        {
            return "Floater";
        }
        else
        {
            return "Other";
        }
    }

    #endregion

    #region Data

    public static IVariableRatePrescription_Data? ToData(this IVariableRatePrescriptionProperties source)
    {
        try
        {
            return source.PrescriptionFormat switch
            {
                "1.0.0.0" => VariableRatePrescription_Data_V1_Manager.FromJson(source.PrescriptionJSON),
                "" => new VariableRatePrescription_Data_V1(),
                _ => null,
            };
        }
        catch (Exception ex)
        {
            // A parse failure is logged and reported as null, the same result as an unknown
            // format, so callers cannot tell the two apart.
            LogManager.GetCurrentClassLogger().Error(ex);
            return null;
        }
    }
    /// <summary>
    /// Same format switch as the properties overload, applied to an edit model.
    /// </summary>
    public static IVariableRatePrescription_Data? ToData(this IVariableRatePrescriptionEdit source)
    {
        try
        {
            return source.PrescriptionFormat switch
            {
                "1.0.0.0" => VariableRatePrescription_Data_V1_Manager.FromJson(source.PrescriptionJSON),
                "" => new VariableRatePrescription_Data_V1(),
                _ => null,
            };
        }
        catch (Exception ex)
        {
            LogManager.GetCurrentClassLogger().Error(ex);
            return null;
        }
    }

    /// <summary>
    /// Valid means ToData gives an object, so a known format whose JSON parses passes, and an empty
    /// format passes whatever the JSON holds.
    /// </summary>
    public static bool ValidateData(this IVariableRatePrescriptionProperties source)
    {
        return source.ToData() != null;
    }

    /// <summary>
    /// Wraps the two relevant fields in a DTO so the check runs through the same properties-based
    /// ToData path.
    /// </summary>
    public static bool ValidateData(this IVariableRatePrescriptionEdit source)
    {
        return new VariableRatePrescriptionDto
        {
            PrescriptionFormat = source.PrescriptionFormat,
            PrescriptionJSON = source.PrescriptionJSON
        }.ValidateData();
    }

    /// <summary>
    /// Map fields are cleared first, then yield goals get default units and rounding, and last the
    /// default type is blanked. RoundYieldGoals rewrites the whole JSON from the parsed object, so
    /// the regex edits made before it are carried into that rewrite.
    /// </summary>
    public static void CleanData(this IVariableRatePrescriptionProperties source, bool isMetric)
    {
        source.CleanMapProperties();
        source.CleanYieldGoals(isMetric);
        source.CleanPrescriptionType();
    }

    /// <summary>
    /// Both sets come back empty when the data is null or not V1. HashSets drop duplicates across
    /// products.
    /// </summary>
    public static (IEnumerable<Guid> fertilizers, IEnumerable<Guid> blends) GetProductIds(this IVariableRatePrescriptionProperties source)
    {
        var data = source.ToData();
        var fertilizers = new HashSet<Guid>();
        var blends = new HashSet<Guid>();
        if (data == null)
        {
            return (fertilizers, blends);
        }
        if (data is VariableRatePrescription_Data_V1 datav1)
        {
            foreach (var product in datav1.Products)
            {
                // A fertilizer ID wins over a blend ID on the same product, and a product with
                // both IDs empty is skipped.
                if (product.FertilizerID != Guid.Empty)
                {
                    fertilizers.Add(product.FertilizerID);
                }
                else if (product.BlendID != Guid.Empty)
                {
                    blends.Add(product.BlendID);
                }
            }
        }
        return (fertilizers, blends);
    }

    /// <summary>
    /// Unions the per-prescription sets, so an ID used by several prescriptions appears once in the
    /// result.
    /// </summary>
    public static (IEnumerable<Guid> fertilizers, IEnumerable<Guid> blends) GetProductIds(this IEnumerable<IVariableRatePrescriptionProperties> source)
    {
        var products = source.Select(s => s.GetProductIds()).ToList();
        var fertilizers = new HashSet<Guid>();
        var blends = new HashSet<Guid>();
        foreach (var (f, b) in products)
        {
            foreach (var blend in b)
            {
                blends.Add(blend);
            }
            foreach (var fertilizer in f)
            {
                fertilizers.Add(fertilizer);
            }
        }
        return (fertilizers, blends);
    }

    public static string ToCsv(this IVariableRatePrescriptionProperties source)
    {
        // Fungicide prescriptions list only the first product; the other product header cells are
        // left blank so their columns are dropped below.
        var isFungicide = source.PrescriptionType.StartsWith("VR Fungicide");
        var sb = new StringBuilder();
        var data = source.ToData();
        try
        {
            if (data is VariableRatePrescription_Data_V1 datav1)
            {
                var numZones = datav1.NumberOfZones;
                // Row 0 is the header and rows 1 to numZones hold one zone each; column 0 is the
                // zone number and columns 1 to 5 hold the products.
                var values = new string[numZones + 1][];
                for (var i = 0; i < values.Length; i++)
                {
                    values[i] = new string[7];
                }
                for (var i = 1; i < values.Length; i++)
                {
                    values[i][0] = i.ToString();
                }
                values[0][0] = "Zone";
                values[0][1] = datav1.Products[0].ProductName;
                values[0][2] = isFungicide ? "" : datav1.Products[1].ProductName;
                values[0][3] = isFungicide ? "" : datav1.Products[2].ProductName;
                values[0][4] = isFungicide ? "" : datav1.Products[3].ProductName;
                values[0][5] = isFungicide ? "" : datav1.Products[4].ProductName;
                // All five products are read even for fungicide, so Products must hold at least
                // five entries, each with at least NumberOfZones rates. Otherwise the exception is
                // caught below and whatever rows were already appended are returned.
                for (var prdNum = 0; prdNum < 5; prdNum++)
                {
                    for (var zoneNum = 0; zoneNum < numZones; zoneNum++)
                    {
                        var value = datav1.Products[prdNum].ZoneRates[zoneNum].ToString();
                        // These two sentinel rates are written as the words Off and On instead of
                        // numbers.
                        if (value == "-10000")
                        {
                            value = "Off";
                        }
                        else if (value == "-10001")
                        {
                            value = "On";
                        }
                        values[zoneNum + 1][prdNum + 1] = value;
                    }
                }
                var len = values.GetLength(0);
                for (var i = 0; i < len; i++)
                {
                    var line = "";
                    for (var j = 0; j < 6; j++)
                    {
                        // A column is written only when its header cell is non-empty, and this
                        // test applies to every row. For a fungicide with 2 zones the output is
                        // "Zone,ProdA", "1,r1", "2,r2". A product with an empty name also loses
                        // its column.
                        if (values[0][j] != "")
                        {
                            if (line != "")
                            {
                                line += ",";
                            }
                            line += values[i][j];
                        }
                    }
                    sb.AppendLine(line);
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and an empty or partial CSV is returned rather than thrown.
            LogManager.GetCurrentClassLogger().Error(ex.ToString());
        }
        return sb.ToString();
    }

    public static void UpdateBlankTypesToDefault(this IEnumerable<IVrRxWithDetails> targets)
    {
        // Converts each wrapper to its prescription and fills in blank types on them.
        targets.Select(rx => rx.Prescription).UpdateBlankTypesToDefault();
    }

    public static void UpdateBlankTypesToDefault(this IEnumerable<IVariableRatePrescriptionProperties> targets)
    {
        foreach (var target in targets)
        {
            target.UpdateBlankTypeToDefault();
        }
    }

    /// <summary>
    /// Reverses CleanPrescriptionType: a null or empty type becomes "VR Seed and Fertilizer".
    /// </summary>
    public static void UpdateBlankTypeToDefault(this IVariableRatePrescriptionProperties target)
    {
        if (string.IsNullOrEmpty(target.PrescriptionType))
        {
            target.PrescriptionType = "VR Seed and Fertilizer";
        }
    }

    public static SwatConstants.VariableRatePrescriptions.BaseMaps.Values GetBaseMap(this IVariableRatePrescriptionProperties source)
    {
        // A missing property, a JSON null, a blank value or a non-integer all give None. An
        // integer with no matching enum member is still cast and returned as that number.
        if (!source.TryGetJsonProp(nameof(VariableRatePrescription_Data_V1.BaseMap), out var baseMap))
        {
            return SwatConstants.VariableRatePrescriptions.BaseMaps.Values.None;
        }
        if (string.IsNullOrWhiteSpace(baseMap))
        {
            return SwatConstants.VariableRatePrescriptions.BaseMaps.Values.None;
        }
        if (!int.TryParse(baseMap, out var v))
        {
            return SwatConstants.VariableRatePrescriptions.BaseMaps.Values.None;
        }
        return (SwatConstants.VariableRatePrescriptions.BaseMaps.Values)v;
    }

    public static string GetBaseMapLabel(this IVariableRatePrescriptionProperties source)
    {
        // Looks up the display name for whatever GetBaseMap returned, None included.
        return SwatConstants.VariableRatePrescriptions.BaseMaps.Names.LookUp(source.GetBaseMap());
    }

    /// <summary>
    /// Unlike TrySetBaseMapCreationDefault, this overwrites any existing base map. It returns false
    /// when the JSON is empty or the text is unchanged.
    /// </summary>
    public static bool SetBaseMap(this IVariableRatePrescriptionProperties target, SwatConstants.VariableRatePrescriptions.BaseMaps.Values value)
    {
        const string prop = nameof(VariableRatePrescription_Data_V1.BaseMap);
        var valueString = $"{(long)value}";
        const bool valueQuotes = false;
        return target.TrySetJsonProp(prop, valueString, valueQuotes);
    }

    /// <summary>
    /// None and SwatMap keep the checksum but clear SWAT CAM fields; ElnoRex keeps everything; any
    /// other base map clears all three.
    /// </summary>
    public static bool CleanMapProperties(this IVariableRatePrescriptionProperties target)
    {
        // Each clear writes JSON null, and TrySetJsonProp appends the property when it is absent.
        // Clearing can therefore return true even on JSON that lacked the field.
        var baseMap = target.GetBaseMap();
        var changed = false;
        switch (baseMap)
        {
            case SwatConstants.VariableRatePrescriptions.BaseMaps.Values.None:
            case SwatConstants.VariableRatePrescriptions.BaseMaps.Values.SwatMap:
                // The |= operator does not short-circuit, so every clear runs and the result is
                // true if any one of them changed the text.
                changed |= target.TrySetJsonProp(nameof(VariableRatePrescription_Data_V1.ElnoRexMapID), Null, false);
                changed |= target.TrySetJsonProp(nameof(VariableRatePrescription_Data_V1.ElnoRexDetectionType), Null, false);
                break;
            case SwatConstants.VariableRatePrescriptions.BaseMaps.Values.ElnoRex:
                break;
            default:
                changed |= target.TrySetJsonProp(nameof(VariableRatePrescription_Data_V1.MapSHA1Checksum), Null, false);
                changed |= target.TrySetJsonProp(nameof(VariableRatePrescription_Data_V1.ElnoRexMapID), Null, false);
                changed |= target.TrySetJsonProp(nameof(VariableRatePrescription_Data_V1.ElnoRexDetectionType), Null, false);
                break;
        }
        return changed;
    }

    #region MapSHA1Checksum
    public static string? GetMapSHA1Checksum(this IVariableRatePrescriptionProperties source)
    {
        // A missing property, a JSON null, or an empty or whitespace string all read as no
        // checksum.
        if (!source.TryGetJsonProp(nameof(VariableRatePrescription_Data_V1.MapSHA1Checksum), out var checksum))
        {
            return null;
        }
        return !string.IsNullOrWhiteSpace(checksum) ? checksum : null;
    }

    /// <summary>
    /// Null clears the property with an unquoted null, and any other value is written as a quoted
    /// string.
    /// </summary>
    public static bool SetMapSHA1Checksum(this IVariableRatePrescriptionProperties target, string? value)
    {
        if (value == null)
        {
            return target.TrySetJsonProp(nameof(VariableRatePrescription_Data_V1.MapSHA1Checksum), Null, false);
        }
        else
        {
            return target.TrySetJsonProp(nameof(VariableRatePrescription_Data_V1.MapSHA1Checksum), value, true);
        }
    }
    #endregion

    #region PrescriptionOperationTypeID
    /// <summary>
    /// Missing, null, blank or unparsable values all come back as Guid.Empty, so callers cannot
    /// tell an unset ID from a bad one.
    /// </summary>
    public static Guid GetPrescriptionOperationTypeId(this IVariableRatePrescriptionProperties source)
    {
        if (!source.TryGetJsonProp(nameof(VariableRatePrescription_Data_V1.PrescriptionOperationTypeID), out var id))
        {
            return Guid.Empty;
        }
        if (string.IsNullOrWhiteSpace(id))
        {
            return Guid.Empty;
        }
        if (!Guid.TryParse(id, out var guid))
        {
            return Guid.Empty;
        }
        return guid;
    }

    public static bool SetPrescriptionOperationTypeId(this IVariableRatePrescriptionProperties source, Guid value)
    {
        // Stored as a quoted string in the Guid's default hyphenated form, which Guid.TryParse in
        // the getter accepts.
        return source.TrySetJsonProp(nameof(VariableRatePrescription_Data_V1.PrescriptionOperationTypeID), $"{value}", true);
    }
    #endregion

    #region YieldGoalUnits
    /// <summary>
    /// The success flag is ignored, so null means missing, JSON null or empty PrescriptionJSON, and
    /// a numeric value comes back as its digit text.
    /// </summary>
    public static string? GetYieldGoalUnits(this IVariableRatePrescriptionProperties source)
    {
        source.TryGetJsonProp(nameof(VariableRatePrescription_Data_V1.YieldGoalUnit), out var units);
        return units;
    }

    public static bool SetYieldGoalUnits(this IVariableRatePrescriptionProperties source, string? value)
    {
        // Null is written as an empty quoted string rather than JSON null, so GetYieldGoalUnits
        // later reads "" rather than null.
        var nonNullValue = value ?? "";
        return source.TrySetJsonProp(nameof(VariableRatePrescription_Data_V1.YieldGoalUnit), nonNullValue, true);
    }

    public static void CleanYieldGoals(this IVariableRatePrescriptionProperties source, bool isMetric)
    {
        // Defaults are filled only when the units are absent or empty, using the metric or
        // imperial default. On empty PrescriptionJSON the set does nothing and rounding then
        // returns early.
        if (string.IsNullOrEmpty(source.GetYieldGoalUnits()))
        {
            source.SetYieldGoalUnits(SwatConstants.CropUnits.GetDefaultYieldUnits(isMetric));
        }
        source.RoundYieldGoals();
    }

    public static void RoundYieldGoals(this IVariableRatePrescriptionProperties source)
    {
        // Rounding needs both units and V1 data; without either the JSON is left untouched.
        source.TryGetJsonProp(nameof(VariableRatePrescription_Data_V1.YieldGoalUnit), out var units);
        if (string.IsNullOrEmpty(units))
        {
            return;
        }
        if (source.ToData() is not VariableRatePrescription_Data_V1 v1Data)
        {
            return;
        }
        var requiresDecimalPoint = SwatConstants.CropUnits.YieldGoalUnitsRequiringOneDecimalPlace.Contains(units);
        var decimalPlaces = requiresDecimalPoint ? 1 : 0;
        // Units in the one-decimal list round 172.46 to 172.5; other units round to whole numbers.
        // Math.Round sends midpoints to the even neighbour, so 172.5 becomes 172.
        v1Data.YieldGoals = v1Data.YieldGoals.Select(y => Math.Round(y, decimalPlaces)).ToArray();
        // Re-serializes the whole object, so field order and spacing in PrescriptionJSON may
        // differ from before.
        source.PrescriptionJSON = v1Data.ToJson();
    }
    #endregion

    /// <summary>
    /// Only the exact default type is blanked; every other type, including other casings, is kept.
    /// </summary>
    public static void CleanPrescriptionType(this IVariableRatePrescriptionProperties source)
    {
        if (source.PrescriptionType == "VR Seed and Fertilizer")
        {
            source.PrescriptionType = string.Empty;
        }
    }
    #endregion

    #region PrescriptionJSON modification methods

    private static bool TrySetJsonProp(
            this IVariableRatePrescriptionProperties target,
            string prop,
            string value,
            bool valueQuotes,
            IEnumerable<string>? ignorableValues = null)
    {
        // Bail out early if there's no prescription data to work with
        //
        if (string.IsNullOrEmpty(target.PrescriptionJSON))
        {
            return false;
        }

        // Save the current prescription value for comparison later
        //
        var currentValues = target.PrescriptionJSON;

        // Determine what we will be searching for in our attempt to replace
        // any existing value
        //
        var currentValueRegex = $"\"{prop}\"\\s*:\\s*(\"[^\"]*\"|-?\\d+|{Null})";
        // String values get surrounding quotes while numbers and null are written bare. Any
        // existing match is rewritten in the compact form "Prop":value.
        var newValue = valueQuotes ? "\"" + value + "\"" : value;
        var newProperty = "\"" + prop + "\":" + newValue;

        // If the current value is in the list of values to be ignored, bail out early
        //
        foreach (var v in ignorableValues ?? [])
        {
            var ignoreValue = valueQuotes ? "\"" + v + "\"" : v;
            var ignoreValueRegex = $"\"{prop}\"\\s*:\\s*{ignoreValue}";
            if (Regex.IsMatch(target.PrescriptionJSON, ignoreValueRegex))
            {
                return false;
            }
        }

        // Try to replace the existing value, or add the new value otherwise,
        // in the JSON.  Note that the search-and-replace as currently implemented
        // only works on a simplified naive (but effective for now) schema.
        //
        if (Regex.IsMatch(target.PrescriptionJSON, currentValueRegex))
        {
            // Regex.Replace rewrites every occurrence of the property name in the text, not just
            // the first.
            target.PrescriptionJSON = Regex.Replace(target.PrescriptionJSON, currentValueRegex, newProperty);
        }
        else
        {
            // Naive check for trailing '}' character: strip it out off the current string, if present,
            // before building up the new string with an updated property
            //
            var json = target.PrescriptionJSON.Trim();
            if (json.EndsWith('}'))
            {
                var indexOfLastBrace = json.LastIndexOf('}');
                var leading = json.Substring(0, indexOfLastBrace).Trim();
                var padding = leading.EndsWith('{') ? "" : ", ";
                // For example { "A":1 } becomes { "A":1, "BaseMap":1 } and {} becomes {"BaseMap":1
                // }. JSON that does not end in a closing brace is left unchanged.
                target.PrescriptionJSON = leading + padding + newProperty + " }";
            }
        }

        // Indicate to the caller if the prescription data actually changed
        //
        return currentValues != target.PrescriptionJSON;
    }

    /// <summary>
    /// Reads only the first match. It returns true with a null value for a JSON null, and false
    /// when the JSON is empty or the property is absent.
    /// </summary>
    private static bool TryGetJsonProp(
            this IVariableRatePrescriptionProperties target,
            string prop,
            out string? value)
    {
        value = null;

        // Bail out early if there's no prescription data to work with
        //
        if (string.IsNullOrEmpty(target.PrescriptionJSON))
        {
            return false;
        }

        // Build search regex
        var regEx = $"\"{prop}\"\\s*:\\s*(\"([^\"]*)\"|(-?\\d+)|({Null}))";

        // Find string [GroupId=0]: "Prop": "value"
        // Group 1: any value
        // Group 2: string
        // Group 3: number
        // Group 4: null
        var matches = Regex.Match(target.PrescriptionJSON, regEx);
        if (!matches.Success)
        {
            return false;
        }

        // Handle null value
        if (matches.Groups[4].Success)
        {
            return true;
        }

        // Handle string/number value
        value = matches.Groups[2].Success
            ? matches.Groups[2].Value
            : matches.Groups[3].Value;
        return true;
    }
    #endregion
}
