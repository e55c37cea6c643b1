/*
 * Holds eleven boolean role flags and adds extensions over IRoleProperties. FromDto copies every
 * flag from a source onto a target, and IsOperator tests whether any operator-type flag is set.
 */
using CropRecordsPCL.Role;
namespace RenraTec.Role
{
    public class RoleDto : IRoleProperties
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
    }

    public static class RoleExtensions
    {
        /// <summary>
        /// Overwrites all eleven flags rather than merging them, so a flag that is true on the
        /// target becomes false when the source has it false.
        /// </summary>
        public static void FromDto(this IRoleProperties that, IRoleProperties source, bool includeId = false)
        {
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
            that.IsOwner = source.IsOwner;
        }

        /// <summary>
        /// True when at least one of the seven operator flags is set. IsConsultant, IsFarmer,
        /// IsHarvester and IsOwner are not checked, so a role with only IsHarvester true gives
        /// false, while a role with only IsSprayOperator true gives true.
        /// </summary>
        public static bool IsOperator(this IRoleProperties that) =>
            that.IsFieldOperator || that.IsFertilizerOperator || that.IsFieldScoutingOperator ||
            that.IsSeederOperator || that.IsSoilTestOperator || that.IsSprayOperator || that.IsVariableRateOperator;
    }
}
