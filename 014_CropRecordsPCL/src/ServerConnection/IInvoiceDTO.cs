namespace CropRecordsPCL.ServerConnection;

/// <summary>
/// An invoice sent by the server: a BeldavioInvoiceDTO or a PartnerInvoiceDTO.
/// </summary>
public interface IInvoiceDTO
{
}
