/*
 * Declares a company's named sales region, keyed by its own Guid and by its company's Guid, with
 * the boundary held as a string.
 */
using System;
using CropRecordsPCL.Models.Company.InternalCompany;

namespace CropRecordsPCL.Models.Company.CompanySalesRegions;

public interface ICompanySalesRegionProperties
{
    public Guid CompanyID { get; set; }
    public Guid CompanySalesRegionID { get; set; }
    public string SalesRegionBoundary { get; set; }
    public string SalesRegionName { get; set; }
}
