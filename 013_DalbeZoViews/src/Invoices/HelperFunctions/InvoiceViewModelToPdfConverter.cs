/*
 * Turns invoice view models into printable PDFs. The injected document creator converts view
 * models into invoice documents, the XML loader loads each document into a report, taking the
 * preview flag, and the reports launcher prints and opens it. One view model can yield several
 * documents, and each document becomes its own PDF.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;

namespace DalbeZo.Views.Invoices.HelperFunctions;

[SRDITransientAsInterfaces]
public class InvoiceViewModelToPdfConverter : IInvoiceViewModelToPdfConverter
{
    private IInvoiceDocumentCreator _invoiceDocumentCreator;
    private ReportsLauncher _reportsLauncher;
    private InvoiceReportXMLLoader _invoiceReportXmlLoader;

    public InvoiceViewModelToPdfConverter(IInvoiceDocumentCreator invoiceDocumentCreator,
        ReportsLauncher reportsLauncher, InvoiceReportXMLLoader invoiceReportXmlLoader)
    {
        _invoiceDocumentCreator = invoiceDocumentCreator;
        this._reportsLauncher = reportsLauncher;
        this._invoiceReportXmlLoader = invoiceReportXmlLoader;
    }

    public void ConvertViewModelsToPdf(List<IInvoice_Invoice_ViewModel> viewModels, string statusText,
        bool isPreview = false)
    {
        var invoiceReports = _invoiceDocumentCreator.ConvertInvoicesToInvoiceReports(viewModels, statusText);

        foreach (var invoice in invoiceReports)
        {
            ConvertAndOpenPdf(invoice, isPreview);
        }
    }

    public void ConvertToPdf(IInvoice_Invoice_ViewModel viewModel, string statusText, bool isPreview = false)
    {
        // The single view model is wrapped in a one-element list so it shares the batch path; more
        // than one PDF can still result.
        var invoiceReports = _invoiceDocumentCreator.ConvertInvoicesToInvoiceReports([viewModel], statusText);

        foreach (var invoice in invoiceReports)
        {
            ConvertAndOpenPdf(invoice, isPreview);
        }
    }

    private void ConvertAndOpenPdf(IInvoiceDocument invoice, bool isPreview)
    {
        // isPreview reaches only the loader; the launcher just receives the loaded report.
        var invoiceReport = _invoiceReportXmlLoader.LoadReport(invoice, isPreview);

        _reportsLauncher.PrintAndLaunchPDF(invoiceReport);
    }
}
