namespace CropRecordsPCL.Models;
/// <summary>
/// The extension methods for the <see cref="IFarmContactRoleProperties" /> interface. 
/// </summary>
/// <seealso cref="IFarmContactRoleProperties" />
public static class FarmContactRolePropertiesExtensions
{
    /// <summary>
    /// Loads this from the given dto, including the id field when <paramref name="includeId" /> is true.
    /// </summary>
    /// <param name="props"></param>
    /// <param name="source"></param>
    /// <param name="includeId"></param>
    public static void FromDto( this IFarmContactRoleProperties props, IFarmContactRoleProperties source, bool includeId = false )
    {
        // Copies all values except the role id, which is copied only when requested.
        props.FarmContactID = source.FarmContactID;
        props.Role = source.Role;
        props.Cellular = source.Cellular;
        props.Email = source.Email;

        // Leaving the id alone lets an existing role row keep its identity while taking on edited
        // values.
        if ( includeId )
        {
            props.FarmContactRoleID = source.FarmContactRoleID;
        }
    }

    /// <summary>
    /// Converts this into an <see cref="FarmContactRoleDto"/>.
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    /// <seealso cref="FarmContactRoleDto"/>
    public static FarmContactRoleDto ToDto( this IFarmContactRoleProperties source )
    {
        // Includes FarmContactRoleID unconditionally, unlike FromDto.
        return new FarmContactRoleDto
        {
            FarmContactRoleID = source.FarmContactRoleID,
            FarmContactID = source.FarmContactID,
            Role = source.Role,
            Cellular = source.Cellular,
            Email = source.Email,
        };
    }
}
