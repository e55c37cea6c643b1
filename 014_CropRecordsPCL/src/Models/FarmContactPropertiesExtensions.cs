using CropRecordsPCL.Role;
using RenraTec.Role;

namespace CropRecordsPCL.Models;

/// <summary>
/// The extension methods for the <see cref="IFarmContactProperties" /> interface. 
/// </summary>
/// <seealso cref="IFarmContactProperties" />
public static class FarmContactPropertiesExtensions
{
    /// <summary>
    /// Converts this into an <see cref="FarmContactDto"/>.
    /// </summary>
    /// <param name="that"></param>
    /// <returns></returns>
    /// <seealso cref="FarmContactDto"/>
    public static FarmContactDto ToDto( this IFarmContactProperties that )
    {
        // Copies every field, including FarmContactID, so the result is a complete snapshot.
        return new FarmContactDto
        {
            FarmContactID = that.FarmContactID,
            FarmID = that.FarmID,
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
            ContactID = that.ContactID,
            Obsolete = that.Obsolete,
            WholeFarmPermission = that.WholeFarmPermission,
            IsOwner = that.IsOwner,
        };
    }

    /// <summary>
    /// Loads this from the given dto, including the id field when <paramref name="includeId" /> is true.
    /// </summary>
    /// <param name="that"></param>
    /// <param name="source"></param>
    /// <param name="includeId"></param>
    public static void FromDto(this IFarmContactProperties that, IFarmContactProperties source,  bool includeId = false  )
    {
        // The role flags are copied by the shared role extension; includeId is passed on to it as
        // well.
        RoleExtensions.FromDto(that, source, includeId);
        that.Obsolete = source.Obsolete;
        that.FarmID = source.FarmID;
        that.ContactID = source.ContactID;
        that.WholeFarmPermission = source.WholeFarmPermission;

        // FarmContactID is kept unless requested, so loading into an existing contact does not
        // change which record it is.
        if (includeId)
        {
            that.FarmContactID = source.FarmContactID;
        }
    }
}
