/*
 * One owner of a field, with a display name and a share stored as Percentage.
 */
namespace CropRecordsPCL.ServerConnection;

public class InvoiceFieldOwnerDTO
{
    public Guid FieldOwnerID { get; set; }
    public string OwnerName { get; set; }
    public double Percentage { get; set; }
}
