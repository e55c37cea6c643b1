/*
 * Plain data holder implementing ICompanyFarmSettingProperties, linking a company, a farm and a
 * sales region with a numeric farm number.
 */
namespace CropRecordsPCL.Models.Company.CompanyFarmSettings;

public class CompanyFarmSettingDto : ICompanyFarmSettingProperties
{
    public Guid CompanyFarmSettingID { get; set; }
    public Guid CompanyID { get; set; }
    public Guid FarmID { get; set; }
    public Guid CompanySalesRegionID { get; set; }
    public long FarmNumber { get; set; }
}
