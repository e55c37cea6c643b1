/*
 * Contract for turning a list of invoice view models, plus one status text, into a sequence of
 * invoice documents.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using DalbeZo.Views.Invoices.DataRows;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IInvoiceDocumentCreator
{
    IEnumerable<IInvoiceDocument> ConvertInvoicesToInvoiceReports(List<IInvoice_Invoice_ViewModel> invoices,
        string statusText);
}
