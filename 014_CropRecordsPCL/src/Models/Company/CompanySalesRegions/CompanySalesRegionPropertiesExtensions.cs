/*
 * Copies sales-region fields between objects that implement ICompanySalesRegionProperties: FromDto
 * overwrites a target, and ToDto creates a new CompanySalesRegionDto. The boundary is copied as an
 * opaque string, unparsed.
 */
namespace CropRecordsPCL.Models.Company.CompanySalesRegions;

public static class CompanySalesRegionPropertiesExtensions
{
    public static void FromDto(this ICompanySalesRegionProperties props, ICompanySalesRegionProperties source, bool includeId = false)
    {
        props.CompanyID = source.CompanyID;
        props.SalesRegionName = source.SalesRegionName;
        props.SalesRegionBoundary = source.SalesRegionBoundary;
        // Without includeId, the target keeps its own CompanySalesRegionID and takes only the
        // company, name and boundary.
        if (includeId)
        {
            props.CompanySalesRegionID = source.CompanySalesRegionID;
        }
    }

    public static CompanySalesRegionDto ToDto(this ICompanySalesRegionProperties source)
    {
        return new CompanySalesRegionDto()
        {
            CompanySalesRegionID = source.CompanySalesRegionID,
            CompanyID = source.CompanyID,
            SalesRegionName = source.SalesRegionName,
            SalesRegionBoundary = source.SalesRegionBoundary,
        };
    }
}
