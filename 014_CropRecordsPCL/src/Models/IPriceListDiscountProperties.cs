/*
 * A discount row of a price list: a Discount figure, a DiscountGroup, a RangeMin and RangeMax
 * given in RangeUnits, a description and an Active flag.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPriceListDiscountProperties
    {
        bool Active { get; set; }
        string Description { get; set; }
        double Discount { get; set; }
        string DiscountGroup { get; set; }
        Guid PriceListDiscountID { get; set; }
        Guid PriceListID { get; set; }
        double RangeMax { get; set; }
        double RangeMin { get; set; }
        string RangeUnits { get; set; }
    }
}
