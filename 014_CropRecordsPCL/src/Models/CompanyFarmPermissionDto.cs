/*
 * DTO for a company's permission on one farm, carrying the identifying IDs, an active flag, a
 * whole-farm flag and the role flags. Because it implements IRoleProperties, it can be passed
 * where only the roles are read.
 */
using CropRecordsPCL.Role;

namespace CropRecordsPCL.Models;
#nullable enable

public class CompanyFarmPermissionDto : ICompanyFarmPermissionProperties, IRoleProperties
{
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
	public bool Active { get; set; }
	public Guid CompanyFarmPermissionID { get; set; }
	public Guid CompanyID { get; set; }
	public Guid FarmID { get; set; }
	public bool WholeFarmPermission { get; set; }
}
