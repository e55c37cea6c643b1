/*
 * Plain data carrier for a price list permission. PartyType has no initialiser and is null until
 * set.
 */
namespace CropRecordsPCL.Models;

public class PriceListPermissionDto : IPriceListPermissionProperties
{
    public bool Active { get; set; }
    public Guid PartyID { get; set; }
    public string PartyType { get; set; }
    public Guid PriceListID { get; set; }
    public Guid PriceListPermissionID { get; set; }
    public long Priority { get; set; }
}
