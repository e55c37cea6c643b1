/*
 * Settable data of a price list: owner ID and owner type, list type, description, and the Active
 * and DefaultPriceList flags.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPriceListProperties
    {
        bool Active { get; set; }
        bool DefaultPriceList { get; set; }
        string Description { get; set; }
        Guid OwnerID { get; set; }
        string OwnerType { get; set; }
        Guid PriceListID { get; set; }
        string PriceListType { get; set; }
    }
}
