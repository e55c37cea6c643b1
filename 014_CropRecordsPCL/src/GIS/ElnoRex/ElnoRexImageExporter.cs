/*
 * Flattens image-processing results into a table whose rows are images and whose columns grow as
 * new detection kinds or plant-stand measures appear, so a subclass can write the table out in its
 * own format. Each image first gets eight fixed values from GetColumns, then one entry per
 * detection or plant measure from AddColumnsAndValues, which also registers any new column in the
 * shared columnLookup. Values are held as (name, type, text) lists. Only GetRows places them at
 * their column positions, computes derived weed amounts and applies number formats. So every
 * AddImageResult call should come before Export, because a column first seen in a later image
 * still widens every row.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using static System.Console;

namespace CropRecordsPCL.GIS.ElnoRex;

public abstract class ElnoRexImageExporter
{
    /// <summary>
    /// Crop detection names start with this prefix. AddColumn and SetAmounts replace it with
    /// "weeds" to name the paired weed column, so "crop_corn" pairs with "weeds_corn".
    /// </summary>
    private const string CropDetectionType = "crop";
    private const string VegetationDetectionType = "vegetation";
    private const string FileNameColumn = "FileName";
    private const string LatitudeColumn = "Latitude";
    private const string LongitudeColumn = "Longitude";
    private const string GpsAccuracyColumn = "GpsAccuracy";
    private const string SWATZoneColumn = "SWATZone";
    private const string FileSizeColumn = "FileSize";
    private const string ImageSpacingColumn = "ImageSpacing";
    private const string DateColumn = "Date";

    /// <summary>
    /// Maps each heading to its output index and type. An index is the dictionary count at the time
    /// the column is added, so indexes run 0, 1, 2… in order of addition. The map is shared by all
    /// rows, so a column first seen in one image becomes a column of every row, left null where an
    /// image has no value.
    /// </summary>
    private readonly Dictionary<string, (int columnPosition, ColumnType columnType)> columnLookup = new();
    /// <summary>
    /// One entry per image, holding only the values that image produced. They are resolved to
    /// positions against columnLookup in GetRows, not when added.
    /// </summary>
    private readonly List<List<(string columnName, ColumnType columnType, string columnValue)>> rows = new();
    private readonly ILogger _logger;
    /// <summary>
    /// The type picks the number format used in SetAmounts and the field kind a subclass writes.
    /// </summary>
    protected enum ColumnType
    {
        String,
        Numeric,
        Date,
        Latitude,
        Longitude,
        Crop,
        Weed,
        Vegetation,
        Summary,
        PlantsPerAcre,
        PlantsPerSqft,
        PlantsPerFoot,
        PlantSpace,
        PlantCount,
        PlantInRow
    }

    /// <summary>
    /// Registering the common columns here gives them positions 0–7, in the same order GetColumns
    /// fills each row.
    /// </summary>
    public ElnoRexImageExporter(string exportPath, ILogger logger)
    {
        ExportPath = exportPath;
        _logger = logger;
        AddCommonColumns();
    }

    public string ExportPath { get; set; }

    /// <summary>
    /// Wraps a single result in a list and takes the location, zone, size, spacing and accuracy
    /// from the result itself.
    /// </summary>
    public void AddImageResult(
        ServerSync_ElnoRex_ImageProcessingResults_Result_V1 imageResult,
        DateTime imageFarmTime)
    {
        var results = new List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1>
        {
            imageResult,
        };

        AddImageResult(results,
            imageResult.ImagePath,
            imageResult.Latitude,
            imageResult.Longitude,
            imageResult.SwatZone,
            imageFarmTime,
            imageResult.FileSize,
            imageResult.ImageSpacing,
            imageResult.GpsAccuracy);
    }

    /// <summary>
    /// All results in the list add their values to one shared row. A result with empty JSON, JSON
    /// that deserializes to null, no AI models, or one that throws is skipped after a console
    /// message. The row is still added, so an image whose results all fail still gets a row of its
    /// common columns.
    /// </summary>
    public void AddImageResult(
        List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> result,
        string imagePath,
        double latitude,
        double longitude,
        string swatZone,
        DateTime imageFarmTime,
        int fileSize,
        int imageSpacing,
        double gpsAccuracy)
    {
        var columns =
            GetColumns(imagePath, latitude, longitude, swatZone, imageFarmTime, fileSize, imageSpacing, gpsAccuracy);

        foreach (var r in result)
        {
            try
            {
                var id = r.ElnoRexImageID;
                var resultJson = r.ResultJson;

                if (resultJson == "")
                {
                    continue;
                }

                var deserializeResult = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(resultJson);
                if (deserializeResult == null)
                {
                    WriteLine("Deserialize was null for " + id);
                    continue;
                }

                if (deserializeResult.AIModels.Count <= 0)
                {
                    continue;
                }

                var aiModelType = r.AiModelType;

                AddColumnsAndValues(columns, deserializeResult, aiModelType);
            }
            catch (Exception e)
            {
                WriteLine(e.ToString());
            }
        }

        rows.Add(columns);
    }

    /// <summary>
    /// Same as the list overload, but for one result. The finally block adds the row on every exit,
    /// including the early returns and a caught exception.
    /// </summary>
    public void AddImageResult2(
        ServerSync_ElnoRex_ImageProcessingResults_Result_V1 result,
        string imagePath,
        double latitude,
        double longitude,
        string swatZone,
        DateTime imageFarmTime,
        int fileSize,
        int imageSpacing,
        double gpsAccuracy)
    {
        var columns =
            GetColumns(imagePath, latitude, longitude, swatZone, imageFarmTime, fileSize, imageSpacing, gpsAccuracy);

        try
        {
            var id = result.ElnoRexImageID;
            var resultJson = result.ResultJson;

            if (resultJson == "")
            {
                return;
            }

            var deserializeResult = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(resultJson);
            if (deserializeResult == null)
            {
                WriteLine("Deserialize was null for " + id);
                return;
            }

            if (deserializeResult.AIModels.Count <= 0)
            {
                return;
            }

            var aiModelType = result.AiModelType;

            AddColumnsAndValues(columns, deserializeResult, aiModelType);
        }
        catch (Exception e)
        {
            WriteLine(e.ToString());
        }
        finally
        {
            rows.Add(columns);
        }
    }

    /// <summary>
    /// SetCount makes the list hold 8 default entries so the span can write them by index. The
    /// order must match AddCommonColumns. Latitude and longitude use "G18" with the current
    /// culture. Accuracy uses the invariant culture. The date uses the sortable "s" pattern
    /// yyyy-MM-ddTHH:mm:ss. The file name keeps at most 63 characters.
    /// </summary>
    private static List<(string columnName, ColumnType columnType, string columnValue)> GetColumns(
        string imagePath,
        double latitude,
        double longitude,
        string swatZone,
        DateTime imageFarmTime,
        int fileSize,
        int imageSpacing,
        double gpsAccuracy)
    {
        const int count = 8;
        var columns = new List<(string columnName, ColumnType columnType, string columnValue)>(count);
        CollectionsMarshal.SetCount(columns, count);
        var columnsSpan = CollectionsMarshal.AsSpan(columns);
        var i = 0;
        columnsSpan[i] = (FileNameColumn, ColumnType.String, TruncateString(Path.GetFileName(imagePath), 63));
        i++;
        columnsSpan[i] = (LatitudeColumn, ColumnType.Latitude, latitude.ToString("G18"));
        i++;
        columnsSpan[i] = (LongitudeColumn, ColumnType.Longitude, longitude.ToString("G18"));
        i++;
        columnsSpan[i] = (GpsAccuracyColumn, ColumnType.String, gpsAccuracy.ToString(CultureInfo.InvariantCulture));
        i++;
        columnsSpan[i] = (SWATZoneColumn, ColumnType.Numeric, swatZone);
        i++;
        columnsSpan[i] = (DateColumn, ColumnType.Date, imageFarmTime.ToString("s"));
        i++;
        columnsSpan[i] = (FileSizeColumn, ColumnType.Numeric, fileSize.ToString());
        i++;
        columnsSpan[i] = (ImageSpacingColumn, ColumnType.Numeric, imageSpacing.ToString());
        return columns;
    }

    /// <summary>
    /// Appends this result's values to the row and registers any new columns. The branch depends on
    /// the model type string. Any other type adds nothing.
    /// </summary>
    private void AddColumnsAndValues(List<(string columnName, ColumnType columnType, string columnValue)> columnValues,
        ElnorexProcessImageResultMessage deserializeResult,
        string aiModelType)
    {
        switch (aiModelType)
        {
            case "CropAndWeeds":
            {
                // Each model's detection type is lowercased and classified. Names starting with
                // "crop" become Crop, exactly "vegetation" becomes Vegetation, and anything else
                // becomes Weed. The value is the model's percent coverage text.
                foreach (var aiModel in deserializeResult.AIModels)
                {
                    var type = ColumnType.Weed;
                    if (aiModel.DetectionType.ToLowerInvariant().StartsWith(CropDetectionType))
                    {
                        type = ColumnType.Crop;
                    }
                    else if (aiModel.DetectionType.ToLowerInvariant() == VegetationDetectionType)
                    {
                        type = ColumnType.Vegetation;
                    }

                    // Registering a Crop name also registers its "weeds" twin at the next
                    // position, through AddColumn.
                    if (!columnLookup.ContainsKey(aiModel.DetectionType.ToLowerInvariant()))
                    {
                        AddColumn(aiModel.DetectionType.ToLowerInvariant(), type);
                    }

                    columnValues.Add((aiModel.DetectionType.ToLowerInvariant(), type, aiModel.PercentCoverage));
                }

                return;
            }
            case "PlantStand":
                // Only the first model's first raw-data entry is read. Nothing is added when
                // RawData is null or the validator rejects the data together with the box data.
                if (deserializeResult.AIModels[0].RawData != null)
                {
                    var deserialize = deserializeResult.AIModels[0].RawData[0];

                    var valid = ModelOutputRawDataValidator.IsPlantStandImageDataValid(deserialize,
                        deserializeResult.AIModels[0].BoxData);

                    if (valid)
                    {
                        // Each column is registered once, the first time any image passes
                        // validation, so the positions follow the order of these checks.
                        if (!columnLookup.ContainsKey("PlantsPerAcre"))
                        {
                            AddColumn("PlantsPerAcre", ColumnType.PlantsPerAcre);
                        }

                        if (!columnLookup.ContainsKey("PlantsPerSqft"))
                        {
                            AddColumn("PlantsPerSqft", ColumnType.PlantsPerSqft);
                        }

                        if (!columnLookup.ContainsKey("PlantsPerFoot"))
                        {
                            AddColumn("PlantsPerFoot", ColumnType.PlantsPerFoot);
                        }

                        if (!columnLookup.ContainsKey("PlantCount"))
                        {
                            AddColumn("PlantCount", ColumnType.PlantCount);
                        }

                        if (!columnLookup.ContainsKey("PlantSpace"))
                        {
                            AddColumn("PlantSpace", ColumnType.PlantSpace);
                        }

                        if (!columnLookup.ContainsKey("PlantInRow"))
                        {
                            AddColumn("PlantInRow", ColumnType.PlantInRow);
                        }

                        // The per-square-foot value comes from converting the per-acre figure
                        // between area units, not from the raw data.
                        var plantsPerAcre = new UnitsPerArea(deserialize.PlantsPerAcre, new AreaUOMAcre());
                        var plantsPerSqft = plantsPerAcre.ConvertToUOM(new AreaUOMft2());

                        columnValues.Add(("PlantsPerAcre", ColumnType.PlantsPerAcre,
                            plantsPerAcre.Value.ToString(CultureInfo.InvariantCulture)));
                        columnValues.Add(("PlantsPerSqft", ColumnType.PlantsPerSqft,
                            plantsPerSqft.Value.ToString(CultureInfo.InvariantCulture)));
                        columnValues.Add(("PlantsPerFoot", ColumnType.PlantsPerFoot,
                            deserialize.PlantsPerFoot.ToString(CultureInfo.InvariantCulture)));
                        columnValues.Add(("PlantCount", ColumnType.PlantCount, deserialize.TotalPlants.ToString(CultureInfo.InvariantCulture)));
                        columnValues.Add(("PlantSpace", ColumnType.PlantSpace, deserialize.PlantSpacing.ToString(CultureInfo.InvariantCulture)));
                        columnValues.Add(("PlantInRow", ColumnType.PlantInRow, deserialize.PlantInRow.ToString(CultureInfo.InvariantCulture)));
                    }
                }

                break;

            case "NarrowLeaf":
            {
                // Same as PlantStand but with four measures: there is no plant spacing or
                // plants-in-row column.
                if (deserializeResult.AIModels[0].RawData != null)
                {
                    var deserialize = deserializeResult.AIModels[0].RawData[0];

                    var valid = ModelOutputRawDataValidator.IsPlantStandImageDataValid(deserialize,
                        deserializeResult.AIModels[0].BoxData);

                    if (valid)
                    {
                        if (!columnLookup.ContainsKey("PlantsPerAcre"))
                        {
                            AddColumn("PlantsPerAcre", ColumnType.PlantsPerAcre);
                        }

                        if (!columnLookup.ContainsKey("PlantsPerSqft"))
                        {
                            AddColumn("PlantsPerSqft", ColumnType.PlantsPerSqft);
                        }

                        if (!columnLookup.ContainsKey("PlantsPerFoot"))
                        {
                            AddColumn("PlantsPerFoot", ColumnType.PlantsPerFoot);
                        }

                        if (!columnLookup.ContainsKey("PlantCount"))
                        {
                            AddColumn("PlantCount", ColumnType.PlantCount);
                        }

                        var plantsPerAcre = new UnitsPerArea(deserialize.PlantsPerAcre, new AreaUOMAcre());
                        var plantsPerSqft = plantsPerAcre.ConvertToUOM(new AreaUOMft2());

                        columnValues.Add(("PlantsPerAcre", ColumnType.PlantsPerAcre,
                            plantsPerAcre.Value.ToString(CultureInfo.InvariantCulture)));
                        columnValues.Add(("PlantsPerSqft", ColumnType.PlantsPerSqft,
                            plantsPerSqft.Value.ToString(CultureInfo.InvariantCulture)));
                        columnValues.Add(("PlantsPerFoot", ColumnType.PlantsPerFoot,
                            deserialize.PlantsPerFoot.ToString(CultureInfo.InvariantCulture)));
                        columnValues.Add(("PlantCount", ColumnType.PlantCount, deserialize.TotalPlants.ToString(CultureInfo.InvariantCulture)));
                    }
                }

                return;
            }
        }
    }

    /// <summary>
    /// Returns null or empty input unchanged. Otherwise it keeps the first maxLength characters:
    /// "abcdef" with 4 gives "abcd", and a shorter string is returned whole.
    /// </summary>
    public static string TruncateString(string str, int maxLength)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }

        return str.Substring(0, Math.Min(str.Length, maxLength));
    }

    /// <summary>
    /// Implementations read GetColumnHeadings, GetColumnTypes and GetRows, then write to
    /// ExportPath.
    /// </summary>
    public abstract void Export();

    /// <summary>
    /// Headings are read by enumerating columnLookup. Rows are placed by columnPosition, so the two
    /// agree while enumeration follows insertion order, as it does for a Dictionary with no
    /// removals.
    /// </summary>
    protected List<string> GetColumnHeadings()
    {
        var results = new List<string>();

        foreach (var pair in columnLookup)
        {
            results.Add(pair.Key);
        }

        return results;
    }

    protected List<ColumnType> GetColumnTypes()
    {
        var results = new List<ColumnType>();

        foreach (var pair in columnLookup)
        {
            results.Add(pair.Value.columnType);
        }

        return results;
    }

    private void AddCommonColumns()
    {
        AddColumn(FileNameColumn, ColumnType.String);
        AddColumn(LatitudeColumn, ColumnType.Latitude);
        AddColumn(LongitudeColumn, ColumnType.Longitude);
        AddColumn(GpsAccuracyColumn, ColumnType.String);
        AddColumn(SWATZoneColumn, ColumnType.Numeric);
        AddColumn(DateColumn, ColumnType.Date);
        AddColumn(FileSizeColumn, ColumnType.Numeric);
        AddColumn(ImageSpacingColumn, ColumnType.Numeric);
    }

    /// <summary>
    /// Add throws on a duplicate name, which is why callers check ContainsKey first.
    /// </summary>
    private void AddColumn(string name, ColumnType type)
    {
        columnLookup.Add(name, (columnLookup.Count, type));

        if (type == ColumnType.Crop)
        {
            // The weed twin takes the next index, because Count was raised by the line above.
            // Replace changes every "crop" in the name.
            columnLookup.Add(name.Replace(CropDetectionType, "weeds"), (columnLookup.Count, ColumnType.Weed));
        }
    }

    /// <summary>
    /// Each row gets an array as wide as the current column set. Raw values are copied first and
    /// the vegetation amount is found. Then the typed values are overwritten with formatted numbers
    /// and weed amounts derived from that vegetation amount.
    /// </summary>
    protected List<List<string>> GetRows()
    {
        var newRows = new List<List<string>>();

        foreach (var row in rows)
        {
            var rowColumns = new string[columnLookup.Count];
            var vegetation = GetVegetationAmount(row, rowColumns);
            SetAmounts(row, rowColumns, vegetation);
            newRows.Add(rowColumns.ToList());
        }

        return newRows;
    }

    /// <summary>
    /// Crop, weed and plant values are reparsed with the invariant culture. "#0.#####" keeps at
    /// most five decimals without padding, so 0.1234567 becomes "0.12346" and 3 becomes "3".
    /// </summary>
    private void SetAmounts(List<(string columnName, ColumnType columnType, string columnValue)> row,
        string[] rowColumns,
        double vegetation)
    {
        for (var i = 0; i < row.Count; i++)
        {
            var column = row[i];

            if (column.columnType == ColumnType.Crop)
            {
                if (columnLookup.TryGetValue(column.columnName, out var crop))
                {
                    // double.Parse uses the invariant culture, matching how the plant values were
                    // written.
                    rowColumns[crop.columnPosition] = double.Parse(column.columnValue, CultureInfo.InvariantCulture).ToString("#0.#####");
                    if (columnLookup.TryGetValue(column.columnName.Replace(CropDetectionType, "weeds"), out var findWeed))
                    {
                        // The derived weed amount is vegetation minus crop, floored at zero. With
                        // vegetation 40 and crop 25 it is "15". With crop 50 it is "0". With no
                        // vegetation entry, vegetation is 0, so the result is 0.
                        rowColumns[findWeed.columnPosition] = Math.Max(vegetation - double.Parse(column.columnValue, CultureInfo.InvariantCulture), 0).ToString("#0.#####");
                    }
                }
            }
            else if (column.columnType == ColumnType.Weed)
            {
                if (columnLookup.TryGetValue(column.columnName, out var weed))
                {
                    rowColumns[weed.columnPosition] = double.Parse(column.columnValue, CultureInfo.InvariantCulture).ToString("#0.#####");
                }
            }
            else if (column.columnType == ColumnType.PlantsPerAcre)
            {
                if (columnLookup.TryGetValue(column.columnName, out var plantsInRow))
                {
                    // "N5" uses the current culture with group separators and five fixed decimals,
                    // so 12345.6 becomes "12,345.60000" under en-US.
                    rowColumns[plantsInRow.columnPosition] = double.Parse(column.columnValue, CultureInfo.InvariantCulture).ToString("N5");
                }
            }
            else if (column.columnType == ColumnType.PlantsPerSqft)
            {
                if (columnLookup.TryGetValue(column.columnName, out var plantsInRow))
                {
                    rowColumns[plantsInRow.columnPosition] = double.Parse(column.columnValue, CultureInfo.InvariantCulture).ToString
                        ("#0.#####");
                }
            }
            else if (column.columnType == ColumnType.PlantsPerFoot)
            {
                if (columnLookup.TryGetValue(column.columnName, out var plantsInRow))
                {
                    rowColumns[plantsInRow.columnPosition] = double.Parse(column.columnValue, CultureInfo.InvariantCulture).ToString
                        ("#0.#####");
                }
            }
            else if (column.columnType == ColumnType.PlantSpace)
            {
                if (columnLookup.TryGetValue(column.columnName, out var plantsInRow))
                {
                    rowColumns[plantsInRow.columnPosition] = double.Parse(column.columnValue, CultureInfo.InvariantCulture).ToString
                        ("#0.#####");
                }
            }
            else if (column.columnType == ColumnType.PlantCount)
            {
                if (columnLookup.TryGetValue(column.columnName, out var plantsInRow))
                {
                    rowColumns[plantsInRow.columnPosition] = double.Parse(column.columnValue, CultureInfo.InvariantCulture).ToString
                        ("#0.#####");
                }
            }
            else
            {
                if (column.columnType == ColumnType.PlantInRow)
                {
                    if (columnLookup.TryGetValue(column.columnName, out var plantsInRow))
                    {
                        rowColumns[plantsInRow.columnPosition] = double.Parse(column.columnValue, CultureInfo.InvariantCulture).ToString
                            ("#0.#####");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies raw text into rowColumns for each known column in row order. It stops at the first
    /// Vegetation entry and returns its parsed value, or 0 if there is none. Entries after that
    /// point are left for SetAmounts to fill.
    /// </summary>
    private double GetVegetationAmount(List<(string columnName, ColumnType columnType, string columnValue)> row,
        string[] rowColumns)
    {
        var amount = 0d;

        for (var i = 0; i < row.Count; i++)
        {
            var column = row[i];

            if (columnLookup.TryGetValue(column.columnName, out var vegetation))
            {
                rowColumns[vegetation.columnPosition] = column.columnValue;
                if (column.columnType == ColumnType.Vegetation)
                {
                    amount = double.Parse(column.columnValue, CultureInfo.InvariantCulture);
                    break;
                }
            }
        }

        return amount;
    }

    /// <summary>
    /// Groups results by image ID, keeping their original order within each group. An ID seen twice
    /// adds to the existing list instead of creating a new one.
    /// </summary>
    public static ElnorexBaseData FetchAllImageResults(
        List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> imageProcessingResults)
    {
        var data = new ElnorexBaseData
        {
            ElnoRexResult = new Dictionary<Guid, List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1>>()
        };

        foreach (var result in imageProcessingResults)
        {
            if (!data.ElnoRexResult.ContainsKey(result.ElnoRexImageID))
            {
                data.ElnoRexResult.Add(result.ElnoRexImageID,
                    new List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1>(1) { result });
            }
            else
            {
                data.ElnoRexResult[result.ElnoRexImageID].Add(result);
            }
        }

        return data;
    }
}
