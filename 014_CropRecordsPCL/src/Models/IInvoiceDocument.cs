/*
 * Declares an invoice document that exposes only its total, held as text.
 */
namespace CropRecordsPCL.Models
{
   public interface IInvoiceDocument
   {
      string InvoiceTotal { get; set; }

   }
}
