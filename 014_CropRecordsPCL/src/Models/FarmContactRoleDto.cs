/*
 * Holds a farm contact's role with its phone and email; the three strings start empty rather than
 * null, and ToDto fills every property.
 */
namespace CropRecordsPCL.Models;
/// <summary>
/// Used for Dynamics planning
/// </summary>
public class FarmContactRoleDto : IFarmContactRoleProperties
{
    #region IProperties

    public string Cellular { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public Guid FarmContactID { get; set; }
    public Guid FarmContactRoleID { get; set; }
    public string Role { get; set; } = string.Empty;

    #endregion IProperties
}
