/*
 * Copies farm-setting fields between objects that implement ICompanyFarmSettingProperties. FromDto
 * overwrites an existing target, and ToDto builds a new CompanyFarmSettingDto. Because that DTO
 * implements the same interface, it can be passed back into FromDto as the source.
 */
namespace CropRecordsPCL.Models.Company.CompanyFarmSettings;

public static class CompanyFarmSettingPropertiesExtensions
{
    public static void FromDto(this ICompanyFarmSettingProperties props, ICompanyFarmSettingProperties source, bool includeId = false)
    {
        props.CompanyID = source.CompanyID;
        props.FarmID = source.FarmID;
        props.CompanySalesRegionID = source.CompanySalesRegionID;
        props.FarmNumber = source.FarmNumber;
        // The id is copied only on request, so by default the target keeps its own
        // CompanyFarmSettingID.
        if (includeId)
        {
            props.CompanyFarmSettingID = source.CompanyFarmSettingID;
        }
    }

    public static CompanyFarmSettingDto ToDto(this ICompanyFarmSettingProperties source)
    {
        return new CompanyFarmSettingDto()
        {
            CompanyFarmSettingID = source.CompanyFarmSettingID,
            CompanyID = source.CompanyID,
            FarmID = source.FarmID,
            CompanySalesRegionID = source.CompanySalesRegionID,
            FarmNumber = source.FarmNumber,
        };
    }
}
