/*
 * Declares a record tying one company to one farm, with that farm's sales region Guid and a
 * numeric FarmNumber.
 */
using System;

namespace CropRecordsPCL.Models.Company.CompanyFarmSettings;

public interface ICompanyFarmSettingProperties
{
    public Guid CompanyFarmSettingID { get; set; }
    public Guid CompanyID { get; set; }
    public Guid FarmID { get; set; }
    public Guid CompanySalesRegionID { get; set; }
    public long FarmNumber { get; set; }
}
