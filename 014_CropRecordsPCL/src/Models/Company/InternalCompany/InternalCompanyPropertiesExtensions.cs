/*
 * Maps the two ids of an internal-company record to and from InternalCompanyDto.
 */
namespace CropRecordsPCL.Models.Company.InternalCompany;

public static class InternalCompanyPropertiesExtensions
{
    public static InternalCompanyDto ToDto(this IInternalCompanyProperties source)
    {
        return new InternalCompanyDto()
        {
            InternalCompanyID = source.InternalCompanyID,
            CompanyID = source.CompanyID,
        };
    }
    /// <summary>
    /// Copies only CompanyID unless includeId is true, so the target's own InternalCompanyID
    /// survives a default copy.
    /// </summary>
    public static void FromDto(this IInternalCompanyProperties target, IInternalCompanyProperties source, bool includeId = false)
    {
        target.CompanyID = source.CompanyID;
        if (includeId)
        {
            target.InternalCompanyID = source.InternalCompanyID;
        }
    }
}
