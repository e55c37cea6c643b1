/*
 * Role flags for a user, one independent boolean each, so any combination, including none, can be
 * set at the same time.
 */
namespace CropRecordsPCL.Role
{
	public interface IRoleProperties
	{
		bool IsConsultant { get; set; }

		bool IsFarmer { get; set; }

		bool IsFertilizerOperator { get; set; }

		bool IsFieldOperator { get; set; }

		bool IsFieldScoutingOperator { get; set; }

		bool IsHarvester { get; set; }

		bool IsSeederOperator { get; set; }

		bool IsSoilTestOperator { get; set; }

		bool IsSprayOperator { get; set; }

		bool IsVariableRateOperator { get; set; }

		bool IsOwner { get; set; }
	}
}
