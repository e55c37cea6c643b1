/*
 * Company variable rate legend DTO and helpers. LegendData holds JSON that ToData parses into
 * VariableRateLegend_Data_V1.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Models;

#nullable enable

public class CompanyVRLegendDto : ICompanyVRLegendProperties
{
    public Guid CompanyVRLegendID { get; set; }
    public Guid CompanyID { get; set; }
    public string LegendData { get; set; }
    public bool Deleted { get; set; }
}

public static class CompanyVRLegendExtensions
{
    public static CompanyVRLegendDto ToDto(this ICompanyVRLegendProperties source)
    {
        var dto = new CompanyVRLegendDto
        {
            CompanyVRLegendID = source.CompanyVRLegendID,
            CompanyID = source.CompanyID,
            LegendData = source.LegendData,
            Deleted = source.Deleted
        };
        return dto;
    }

    public static void FromDto(this ICompanyVRLegendProperties target, ICompanyVRLegendProperties source, bool includeId = false)
    {
        if (includeId)
        {
            target.CompanyVRLegendID = source.CompanyVRLegendID;
        }

        target.CompanyID = source.CompanyID;
        target.LegendData = source.LegendData;
        target.Deleted = source.Deleted;
    }

    /// <summary>
    /// Parses the whole legend on each call and discards the result. A caller that needs the data
    /// should call ToData once and test it for null.
    /// </summary>
    public static bool ValidateData(this ICompanyVRLegendProperties source)
    {
        return source.ToData() != null;
    }

    public static VariableRateLegend_Data_V1? ToData(this ICompanyVRLegendProperties source)
    {
        // Any parse failure, including malformed JSON, is caught and returned as null. Callers
        // cannot tell this apart from JSON that parses to null, such as the text "null".
        try
        {
            var data = JsonConvert.DeserializeObject<VariableRateLegend_Data_V1>(source.LegendData);
            return data;
        }
        catch
        {
            return null;
        }
    }
}
