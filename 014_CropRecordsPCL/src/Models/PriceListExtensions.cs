/*
 * Converts price list fields between the interface and a plain DTO, creating a new DTO in one
 * direction and overwriting an existing object in the other.
 */
namespace CropRecordsPCL.Models;

public class PriceListDto : IPriceListProperties
{
    public bool Active { get; set; }

    public bool DefaultPriceList { get; set; }

    public string Description { get; set; }

    public Guid OwnerID { get; set; }

    public string OwnerType { get; set; }

    public Guid PriceListID { get; set; }

    public string PriceListType { get; set; }
}

public static class PriceListExtensions
{
    /// <summary>
    /// Builds a separate object, so later property assignments on the source do not reach the
    /// returned DTO.
    /// </summary>
    public static PriceListDto ToDto(this IPriceListProperties that)
    {
        return new PriceListDto
        {
            Active = that.Active,
            DefaultPriceList = that.DefaultPriceList,
            Description = that.Description,
            OwnerID = that.OwnerID,
            OwnerType = that.OwnerType,
            PriceListID = that.PriceListID,
            PriceListType = that.PriceListType
        };
    }

    /// <summary>
    /// PriceListID stays as it was unless includeId is true, while OwnerID and OwnerType are always
    /// replaced from the source.
    /// </summary>
    public static void FromDto(this IPriceListProperties that, IPriceListProperties source, bool includeId = false)
    {
        that.Active = source.Active;
        that.DefaultPriceList = source.DefaultPriceList;
        that.Description = source.Description;
        that.OwnerID = source.OwnerID;
        that.OwnerType = source.OwnerType;
        that.PriceListType = source.PriceListType;

        if (includeId)
        {
            that.PriceListID = source.PriceListID;
        }
    }
}
