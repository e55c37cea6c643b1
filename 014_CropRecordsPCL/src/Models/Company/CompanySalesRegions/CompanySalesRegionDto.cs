/*
 * Data holder for a named sales region with a boundary string; both strings start empty rather
 * than null.
 */
namespace CropRecordsPCL.Models.Company.CompanySalesRegions;

public class CompanySalesRegionDto : ICompanySalesRegionProperties
{
    public string SalesRegionName { get; set; } = string.Empty;
    public string SalesRegionBoundary { get; set; } = string.Empty;
    public Guid CompanySalesRegionID { get; set; }
    public Guid CompanyID { get; set; }
}
