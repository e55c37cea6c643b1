namespace CropRecordsPCL.Models;

/// <summary>
/// Used for Dynamics planning
/// </summary>
public class FarmCreateDto : FarmDto, IFarmCreateDto
{
    #region IProperties

    /// <summary>
    /// Carries the account request made along with the new farm.
    /// </summary>
    public UserCreateRequestDTO UserAccountRequest { get; set; }

    #endregion IProperties
}
