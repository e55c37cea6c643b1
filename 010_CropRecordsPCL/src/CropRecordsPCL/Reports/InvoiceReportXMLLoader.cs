/*
 * Builds the data object for an invoice report. It creates an InvoiceReportXML on the injected
 * temp paths and copies the current user's logo, or a placeholder image, into that report's temp
 * folder. It then fills the header, the invoice body and the footer. The header and footer share
 * one print date formatted with the current culture's month name, plus the user's name and cell
 * number passed through CleanXML. The body is built from the given document. A preview flags the
 * header and appends "_PREVIEW" to the report name.
 */
using CropRecordsPCL.Models;
using System;
using System.IO;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports;

[SRDISingleton]
public class InvoiceReportXMLLoader
{
    private ITempDirectoryPaths _tempDirectoryPaths;
    private IClientDeviceUser _clientDeviceUser;
    private ReportsHelper _reportsHelper;

    public InvoiceReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser ClientDeviceUser, ReportsHelper reportsHelper)
    {
        _tempDirectoryPaths = tempDirectoryPaths;
        _clientDeviceUser = ClientDeviceUser;
        _reportsHelper = reportsHelper;
    }

    public InvoiceReportXML LoadReport(IInvoiceDocument invoiceDocumentData, bool isPreview = false)
    {
        InvoiceReportXML invoiceReportXml = new InvoiceReportXML();
        invoiceReportXml.TempDirectoryPaths = _tempDirectoryPaths;

        string dateNow = DateTime.Now.ToString("MMMM dd, yyyy");

        IContact contactUser = _clientDeviceUser.IContact();

        IFileReference iFileReference = contactUser.ILogoFileReference();
        string iconPath = string.Empty;
        if (iFileReference != null && iFileReference.ExistsInDatabase)
        {
            iconPath = iFileReference.CopyToTemporaryFile(invoiceReportXml.TempDirectoryPath);
        }
        // File.Exists is false for the empty starting path, so a missing logo reference and a
        // failed copy both fall back to a placeholder JPG.
        if (!File.Exists(iconPath))
        {
            iconPath = _reportsHelper.GetPlaceholderJPG(new FilePathApp(invoiceReportXml.TempDirectoryPath)).Replace("\\", "/");
        }

        if (isPreview)
        {
            invoiceReportXml.ReportName += "_PREVIEW";
        }

        //Create report data

        invoiceReportXml.ReportHeader = new InvoiceReportXMLHeader(iconPath, dateNow,
             _reportsHelper.CleanXML(contactUser.FullName), _reportsHelper.CleanXML("cell:" + contactUser.Cellular), isPreview);


        invoiceReportXml.InvoiceReportData = new InvoiceReportXMLInvoiceData(invoiceDocumentData);

        invoiceReportXml.ReportFooter = new InvoiceReportXMLFooter(dateNow, _reportsHelper.CleanXML(contactUser.FullName), _reportsHelper.CleanXML("cell:" + contactUser.Cellular));

        return invoiceReportXml;
    }
}
