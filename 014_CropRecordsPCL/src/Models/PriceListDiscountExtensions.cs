/*
 * Converts price list discount fields between the interface and a plain DTO. ToDto snapshots every
 * field into a new object, while FromDto overwrites an existing target from a source.
 */
namespace CropRecordsPCL.Models;

/// <summary>
/// The string properties have no initialisers and stay null unless set.
/// </summary>
public class PriceListDiscountDto : IPriceListDiscountProperties
{
    public bool Active { get; set; }
    public string Description { get; set; }
    public double Discount { get; set; }
    public string DiscountGroup { get; set; }
    public Guid PriceListDiscountID { get; set; }
    public Guid PriceListID { get; set; }
    public double RangeMax { get; set; }
    public double RangeMin { get; set; }
    public string RangeUnits { get; set; }
}

public static class PriceListDiscountExtensions
{
    public static PriceListDiscountDto ToDto(this IPriceListDiscountProperties that)
    {
        return new PriceListDiscountDto
        {
            Active = that.Active,
            Description = that.Description,
            Discount = that.Discount,
            DiscountGroup = that.DiscountGroup,
            PriceListDiscountID = that.PriceListDiscountID,
            PriceListID = that.PriceListID,
            RangeMax = that.RangeMax,
            RangeMin = that.RangeMin,
            RangeUnits = that.RangeUnits
        };
    }

    /// <summary>
    /// The discount's own id is copied only when includeId is true, but PriceListID is always
    /// copied, so the target can be moved onto the source's price list.
    /// </summary>
    public static void FromDto(this IPriceListDiscountProperties that, IPriceListDiscountProperties source, bool includeId = false)
    {
        that.Active = source.Active;
        that.Description = source.Description;
        that.Discount = source.Discount;
        that.DiscountGroup = source.DiscountGroup;
        that.RangeMax = source.RangeMax;
        that.RangeMin = source.RangeMin;
        that.RangeUnits = source.RangeUnits;
        that.PriceListID = source.PriceListID;

        if (includeId)
        {
            that.PriceListDiscountID = source.PriceListDiscountID;
        }
    }
}
