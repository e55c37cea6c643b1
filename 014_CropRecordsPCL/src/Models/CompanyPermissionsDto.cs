/*
 * Company feature permission flags as a DTO, with copying helpers. FromDto always copies both
 * flags but copies CompanyID only when includeId is true. This lets the flags be copied onto a
 * stored record without changing which company it belongs to.
 */
namespace CropRecordsPCL.Models;
#nullable enable

public class CompanyPermissionsDto : ICompanyPermissionsProperties
{
    public System.Guid CompanyID { get; set; }
    public bool RxExportEnabled { get; set; }
    public bool TelveVexReportingEnabled { get; set; }
}

public static class CompanyPermissionsExtensions
{
    public static CompanyPermissionsDto ToDto(this ICompanyPermissionsProperties source)
    {
        var dto = new CompanyPermissionsDto
        {
            CompanyID = source.CompanyID,
            RxExportEnabled = source.RxExportEnabled,
            TelveVexReportingEnabled = source.TelveVexReportingEnabled,
        };

        return dto;
    }

    public static void FromDto(this ICompanyPermissionsProperties target, ICompanyPermissionsProperties source, bool includeId = false)
    {
        target.RxExportEnabled = source.RxExportEnabled;
        target.TelveVexReportingEnabled = source.TelveVexReportingEnabled;
        if (includeId) { target.CompanyID = source.CompanyID; }
    }
}
