/*
 * Holds a contact's roles within a company as a DTO and maps them to and from any
 * ICompanyContactRoleProperties implementation. ToDto copies every member, including
 * CompanyContactRoleID. FromDto copies the same members onto an existing object and leaves its ID
 * alone unless asked. Because the DTO also implements IRoleProperties, it can be passed directly
 * to code that reads only the role flags.
 */
using CropRecordsPCL.Role;

namespace CropRecordsPCL.Models;
#nullable enable

public class CompanyContactRoleDto : ICompanyContactRoleProperties, IRoleProperties
{
	public bool Active { get; set; }
	public Guid CompanyContactRoleID { get; set; }
	public Guid CompanyID { get; set; }
	public Guid ContactID { get; set; }
	public bool IsCompanyAdministrator { get; set; }
	public bool IsConsultant { get; set; }
	public bool IsFarmer { get; set; }
	public bool IsFertilizerOperator { get; set; }
	public bool IsFieldOperator { get; set; }
	public bool IsFieldScoutingOperator { get; set; }
	public bool IsHarvester { get; set; }
	public bool IsSeederOperator { get; set; }
	public bool IsSoilTestOperator { get; set; }
	public bool IsSprayOperator { get; set; }
	public bool IsVariableRateOperator { get; set; }
	public bool IsOwner { get; set; }
	public bool WholeFarmPermission { get; set; }
}

public static class CompanyContactRolePropertiesExtensions
{
	/// <summary>
	/// IsConsultant and the other role flags come through the IRoleProperties part of the
	/// interface. A new role flag needs a line here and in FromDto to survive a round trip.
	/// </summary>
	public static CompanyContactRoleDto ToDto(this ICompanyContactRoleProperties that)
	{
		var dto = new CompanyContactRoleDto
		{
			CompanyContactRoleID = that.CompanyContactRoleID,
			Active = that.Active,
			CompanyID = that.CompanyID,
			ContactID = that.ContactID,
			IsCompanyAdministrator = that.IsCompanyAdministrator,
			IsConsultant = that.IsConsultant,
			IsFarmer = that.IsFarmer,
			IsFertilizerOperator = that.IsFertilizerOperator,
			IsFieldOperator = that.IsFieldOperator,
			IsFieldScoutingOperator = that.IsFieldScoutingOperator,
			IsHarvester = that.IsHarvester,
			IsSeederOperator = that.IsSeederOperator,
			IsSoilTestOperator = that.IsSoilTestOperator,
			IsSprayOperator = that.IsSprayOperator,
			IsVariableRateOperator = that.IsVariableRateOperator,
			WholeFarmPermission = that.WholeFarmPermission,
			IsOwner = that.IsOwner,
		};

		return dto;
	}

	public static void FromDto(this ICompanyContactRoleProperties that, ICompanyContactRoleProperties source,
		bool includeId = false)
	{
		that.Active = source.Active;
		that.CompanyID = source.CompanyID;
		that.ContactID = source.ContactID;
		that.IsCompanyAdministrator = source.IsCompanyAdministrator;
		that.IsConsultant = source.IsConsultant;
		that.IsFarmer = source.IsFarmer;
		that.IsFertilizerOperator = source.IsFertilizerOperator;
		that.IsFieldOperator = source.IsFieldOperator;
		that.IsFieldScoutingOperator = source.IsFieldScoutingOperator;
		that.IsHarvester = source.IsHarvester;
		that.IsSeederOperator = source.IsSeederOperator;
		that.IsSoilTestOperator = source.IsSoilTestOperator;
		that.IsSprayOperator = source.IsSprayOperator;
		that.IsVariableRateOperator = source.IsVariableRateOperator;
		that.WholeFarmPermission = source.WholeFarmPermission;
		that.IsOwner = source.IsOwner;
		// With includeId false, the default, the target keeps its existing CompanyContactRoleID,
		// so copying values onto a stored record does not change its key.
		if (includeId) { that.CompanyContactRoleID = source.CompanyContactRoleID; }
	}
}
