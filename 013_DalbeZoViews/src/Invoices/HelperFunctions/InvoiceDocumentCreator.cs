/*
 * Converts invoice view models into report documents. Each invoice is matched against the Beldavio
 * and partner view-model interfaces and passed to the converter registered for that interface. A
 * converter may return several documents, which are appended in input order to one list. An
 * invoice matching neither interface adds nothing.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.Invoices.HelperFunctions;

[SRDITransientAsInterfaces]
public  class InvoiceDocumentCreator : IInvoiceDocumentCreator
{
    /// <summary>
    /// Converters are created per InvoiceDocumentCreator instance and looked up by the same
    /// interface types the switch tests, so a new invoice kind needs both a dictionary entry and a
    /// case.
    /// </summary>
    private readonly Dictionary<Type, IInvoiceToDocumentConverter> _converters = new()
                                                                                  {
                                                                                      {
                                                                                          typeof( IInvoice_Beldavio_ViewModel ), new BeldavioInvoiceToDocumentConverter() },
                                                                                      { typeof( IInvoicePartnerViewModel ), new PartnerInvoiceToDocumentConverter() },
                                                                                  };

    public IEnumerable<IInvoiceDocument> ConvertInvoicesToInvoiceReports( List<IInvoice_Invoice_ViewModel> invoices, string statusText )
    {
        var invoiceReports = new List<IInvoiceDocument>();

        foreach ( var invoice in invoices )
        {
            switch ( invoice )
            {
                // Cases are tested in order, so an invoice implementing both interfaces is
                // converted only as Beldavio.
                case IInvoice_Beldavio_ViewModel beldavioInvoice:
                    {
                        invoiceReports.AddRange( _converters[ typeof( IInvoice_Beldavio_ViewModel ) ].Convert( beldavioInvoice, statusText ) );
                        break;
                    }
                case IInvoicePartnerViewModel partnerInvoice:
                    {
                        invoiceReports.AddRange( _converters[ typeof( IInvoicePartnerViewModel ) ].Convert( partnerInvoice, statusText ) );
                        break;
                    }
            }
        }

        return invoiceReports;
    }
}
