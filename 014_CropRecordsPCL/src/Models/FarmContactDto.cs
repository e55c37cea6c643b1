/*
 * Carries one farm-contact link: the contact and farm IDs, role flags such as IsFarmer or
 * IsSprayOperator, ownership, whole-farm permission and an obsolete marker. Flags start false and
 * IDs start at Guid.Empty until FarmContactPropertiesExtensions.ToDto copies all sixteen
 * properties in.
 */
using CropRecordsPCL.Role;

namespace CropRecordsPCL.Models;

/// <summary>
/// Used for Dynamics planning
/// </summary>
public class FarmContactDto : IFarmContactProperties, IRoleProperties
{
    #region IFarmContactProperties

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
    public Guid ContactID { get; set; }
    public Guid FarmContactID { get; set; }
    public Guid FarmID { get; set; }
    public bool Obsolete { get; set; }
    public bool WholeFarmPermission { get; set; }

    #endregion IFarmContactProperties
}
