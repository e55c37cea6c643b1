/*
 * Converts between farm-permission property objects and CompanyFarmPermissionDto in both
 * directions. ToDto builds a new DTO that copies every role flag, the ids, Active,
 * WholeFarmPermission and IsOwner. FromDto writes onto an existing target: it runs the role copy
 * first, then the permission-specific fields, and copies the primary id only when asked.
 */
using CropRecordsPCL.Role;
using RenraTec.Role;

namespace CropRecordsPCL.Models.Company.CompanyFarmPermission;

public static class CompanyFarmPermissionExtensions
{
    public static CompanyFarmPermissionDto ToDto(this ICompanyFarmPermissionProperties source)
    {
        return new CompanyFarmPermissionDto()
        {
            IsConsultant = source.IsConsultant,
            IsFarmer = source.IsFarmer,
            IsFertilizerOperator = source.IsFertilizerOperator,
            IsFieldOperator = source.IsFieldOperator,
            IsFieldScoutingOperator = source.IsFieldScoutingOperator,
            IsHarvester = source.IsHarvester,
            IsSeederOperator = source.IsSeederOperator,
            IsSoilTestOperator = source.IsSoilTestOperator,
            IsSprayOperator = source.IsSprayOperator,
            IsVariableRateOperator = source.IsVariableRateOperator,
            Active = source.Active,
            CompanyFarmPermissionID = source.CompanyFarmPermissionID,
            CompanyID = source.CompanyID,
            FarmID = source.FarmID,
            WholeFarmPermission = source.WholeFarmPermission,
            IsOwner = source.IsOwner,
        };
    }

    public static void FromDto(this ICompanyFarmPermissionProperties target, ICompanyFarmPermissionProperties source, bool includeId = false)
    {
        // Assigning the source to an IRoleProperties variable selects the RoleExtensions overload
        // for the role interface, so the role flags are copied through that shared helper rather
        // than line by line here.
        IRoleProperties asRole = source;
        RoleExtensions.FromDto(target, asRole);
        target.WholeFarmPermission = source.WholeFarmPermission;
        target.CompanyID = source.CompanyID;
        target.FarmID = source.FarmID;
        target.Active = source.Active;
        // With the default includeId of false, the target keeps its own CompanyFarmPermissionID,
        // so copying onto a stored record does not change its key.
        if (includeId)
        {
            target.CompanyFarmPermissionID = source.CompanyFarmPermissionID;
        }
    }
}
