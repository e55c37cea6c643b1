using System.ComponentModel;
using System.Reflection;
using CropRecordsPCL.Models;
using RenraTec.CSV;

namespace CropRecordsPCL.Alneto;

/// <summary>
/// Registered as a singleton, so it must keep no per-export state.
/// </summary>
[SRDISingletonAsInterfaces]
public class AlnetoDataExporter : IAlnetoDataExporter
{
    private readonly IAlnetoGrowerDataLoader _alnetoGrowerDataLoader;

    public AlnetoDataExporter(IAlnetoGrowerDataLoader alnetoGrowerDataLoader)
    {
        _alnetoGrowerDataLoader = alnetoGrowerDataLoader;
    }

    /// <summary>
    ///     Exports ALNETO data for a specific grower to a CSV file.
    /// </summary>
    /// <param name="grower">The ICompany object representing the grower.</param>
    /// <param name="dateRange">The DateRange within which to find apps and planting data.</param>
    /// <param name="destinationFilePath">The path to the destination CSV file.</param>
    public async Task<bool> ExportAlnetoDataForGrower(ICompany grower, Helper.DateRange dateRange,
        string destinationFilePath)
    {
        var data = await _alnetoGrowerDataLoader.LoadAlnetoDataForGrower(grower, dateRange);

        // No file is written when there are no rows, and false tells the caller so.
        if (data?.CertesDataRows == null || data.CertesDataRows.Count == 0)
        {
            return false; // No data to export
        }

        var csv = new CRCSV();

        // Column order below is order of columns in CSV file.
        var headings = new List<string>
        {
            "nutrient", // AlnetoDataRow table
            "year", // AlnetoCropPlantingInfo
            "grower_name", // AlnetoDataRow table
            "farm_name", // AlnetoDataRow table
            "field_name", // AlnetoFieldInfo table
            "qtr1", // AlnetoFieldInfo table
            "qtr2", // AlnetoFieldInfo table
            "sec", // AlnetoFieldInfo table
            "twp", // AlnetoFieldInfo table
            "rg", // AlnetoFieldInfo table
            "mer", // AlnetoFieldInfo table
            "plantable_acres", // AlnetoFieldInfo table
            "country_name", // AlnetoFieldInfo table
            "state_name", // AlnetoFieldInfo table
            "county_name", // AlnetoFieldInfo table
            "rm_number", // AlnetoFieldInfo table
            "field_bound", // AlnetoFieldInfo table
            "agronomic_practice", // AlnetoDataRow table
            "product_name", // AlnetoDataRow table
            "basic_inorganic_additives", // AlnetoDataRow table
            "rate", // AlnetoDataRow table
            "application_method", // AlnetoDataRow table
            "application_depth", // AlnetoDataRow table
            "unit", // AlnetoDataRow table
            "app_date", // AlnetoDataRow table
            "seeding_implement", // AlnetoCropPlantingInfo
            "tillage_depth", // AlnetoCropPlantingInfo
            "crop_name", // AlnetoCropPlantingInfo
            "yield", // AlnetoCropPlantingInfo
            "seeding_date", // AlnetoCropPlantingInfo
            "harvest_date", // AlnetoCropPlantingInfo
            "tillage_practice", // AlnetoCropPlantingInfo
            "tillage_practice_start_year", // AlnetoCropPlantingInfo
            "tile_drainage", // AlnetoCropPlantingInfo
            "grassed_waterways", // AlnetoCropPlantingInfo
            "wind_breaks", // AlnetoCropPlantingInfo
            "wildlife_habitat", // AlnetoCropPlantingInfo
            "grazed", // AlnetoCropPlantingInfo
            "manure_applied", // AlnetoCropPlantingInfo
            "crop_biological", // AlnetoCropPlantingInfo
            "crop_biological_trade_name", // AlnetoCropPlantingInfo
            "has_there_been_a_fire_", // AlnetoCropPlantingInfo
            "acres_burnt", // AlnetoCropPlantingInfo
            "has_a_wetland_been_drained_", // AlnetoCropPlantingInfo
            "acres_drained_2024", // AlnetoCropPlantingInfo
            "acres_drained_last_five_years", // AlnetoCropPlantingInfo
            "last_sw_year" // AlnetoCropPlantingInfo
        };

        csv.AddHeadings(headings);

        // Add data rows
        foreach (var row in data.CertesDataRows)
        {
            // The same heading list drives every row, so each row has as many cells as there are
            // headings.
            var rowData = ExtractRowData(row, headings);
            csv.AddRow(rowData);
        }

        // Save the CSV to the destination file path
        csv.Save(destinationFilePath);
        return true;
    }

    /// <summary>
    ///     Extracts data from a AlnetoDataRow object to a list of strings based on the provided headings.
    /// </summary>
    /// <param name="row">The AlnetoDataRow object.</param>
    /// <param name="headings">The list of headings.</param>
    /// <returns>A list of strings representing the extracted data.</returns>
    private List<string> ExtractRowData(AlnetoDataRow row, List<string> headings)
    {
        List<string> rowData = new List<string>();

        // An empty string keeps a missing or null value in its column, so later cells do not shift
        // left.
        foreach (var heading in headings)
        {
            var value = GetPropertyValueByDescription(row, heading);

            rowData.Add(value ?? string.Empty);
        }

        return rowData;
    }

    /// <summary>
    ///     Retrieves the value of a property from a AlnetoDataRow object based on the description attribute.
    /// </summary>
    /// <param name="row">The AlnetoDataRow object.</param>
    /// <param name="description">The description attribute of the property.</param>
    /// <returns>The value of the property as a string, or null if not found.</returns>
    private string GetPropertyValueByDescription(AlnetoDataRow row, string description)
    {
        // Check properties of AlnetoDataRow
        string propertyValue = GetPropertyValueByDescriptionFromObject(row, description);
        if (propertyValue != null)
        {
            return propertyValue;
        }

        // Check properties of AlnetoFieldInfo
        if (row.AlnetoFieldInfo != null)
        {
            propertyValue = GetPropertyValueByDescriptionFromObject(row.AlnetoFieldInfo, description);
            if (propertyValue != null)
            {
                return propertyValue;
            }
        }

        // Check properties of AlnetoCropPlantingInfo
        if (row.AlnetoCropPlantingInfo != null)
        {
            propertyValue = GetPropertyValueByDescriptionFromObject(row.AlnetoCropPlantingInfo, description);
            if (propertyValue != null)
            {
                return propertyValue;
            }
        }

        return null;
    }

    /// <summary>
    ///     Retrieves the value of a property from an object based on the description attribute.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="description">The description attribute of the property.</param>
    /// <returns>The value of the property as a string, or null if not found.</returns>
    private string GetPropertyValueByDescriptionFromObject(object obj, string description)
    {
        // Reflection to get all properties from the object
        var properties = obj.GetType().GetProperties();

        foreach (var property in properties)
        {
            var descriptionAttribute = property.GetCustomAttribute<DescriptionAttribute>();
            // Only the first property with a matching Description is used; a null value returns
            // null straight away rather than searching further.
            if (descriptionAttribute != null && descriptionAttribute.Description == description)
            {
                var value = property.GetValue(obj);

                if (value == null)
                {
                    return null;
                }

                // Handle DateTime values
                if (value is DateTime dateTime)
                {
                    // Dates are written without a time, e.g. 2023-05-14 13:00 becomes
                    // "2023-05-14".
                    return dateTime.ToString("yyyy-MM-dd");
                }

                // Enums give their member name and numbers use the current culture's ToString, not
                // their Description.
                return value.ToString();
            }
        }

        return null;
    }
}
