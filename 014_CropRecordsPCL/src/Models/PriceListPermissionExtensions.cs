/*
 * Copies price list permission fields into a new DTO or onto an existing object.
 */
namespace CropRecordsPCL.Models;

public static class PriceListPermissionExtensions
{
    public static PriceListPermissionDto ToDto(this IPriceListPermissionProperties that)
    {
        return new PriceListPermissionDto
        {
            Active = that.Active,
            PartyID = that.PartyID,
            PartyType = that.PartyType,
            PriceListID = that.PriceListID,
            PriceListPermissionID = that.PriceListPermissionID,
            Priority = that.Priority
        };
    }

    /// <summary>
    /// PriceListPermissionID is written only when includeId is true, while party, price list,
    /// priority and the active flag are always replaced.
    /// </summary>
    public static void FromDto(this IPriceListPermissionProperties that, IPriceListPermissionProperties source, bool includeId = false)
    {
        that.Active = source.Active;
        that.PartyID = source.PartyID;
        that.PartyType = source.PartyType;
        that.PriceListID = source.PriceListID;
        that.Priority = source.Priority;

        if (includeId)
        {
            that.PriceListPermissionID = source.PriceListPermissionID;
        }
    }
}
