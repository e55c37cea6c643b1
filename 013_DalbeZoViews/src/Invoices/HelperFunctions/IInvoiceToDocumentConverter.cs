/*
 * Contract for converting one invoice view model and a status text into a sequence of invoice
 * documents.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IInvoiceToDocumentConverter
{
    IEnumerable<IInvoiceDocument> Convert (IInvoice_Invoice_ViewModel invoice, string statusText);
}
