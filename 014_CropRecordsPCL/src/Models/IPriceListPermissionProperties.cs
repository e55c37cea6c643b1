/*
 * Ties a price list to a party, given by PartyID and PartyType, with a Priority and an Active
 * flag.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPriceListPermissionProperties
    {
        bool Active { get; set; }
        Guid PartyID { get; set; }
        string PartyType { get; set; }
        Guid PriceListID { get; set; }
        Guid PriceListPermissionID { get; set; }
        long Priority { get; set; }
    }
}
