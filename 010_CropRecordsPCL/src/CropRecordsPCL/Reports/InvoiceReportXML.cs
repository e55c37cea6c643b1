/*
 * Builds the invoice report as an XML string whose root "Report" holds the header, the invoice
 * data and the footer, in that order, for a GenericReport that renders it with a bundled XSL
 * stylesheet.
 */
using System.Xml.Linq;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports;

public class InvoiceReportXML : GenericReport
{
    public InvoiceReportXMLHeader ReportHeader;
    public InvoiceReportXMLFooter ReportFooter;
    public InvoiceReportXMLInvoiceData InvoiceReportData;

    public InvoiceReportXML()
    {
        ReportName = "InvoiceReport";
        xslIsGenerated = false;
        xslFileResources.Add("InvoiceReport/InvoiceReport.xsl");
    }

    public override string toXML()
    {
        // All three parts must be set before toXML is called, and each returned element is wrapped
        // in a new XElement that copies it.
        var invoiceReportDocument = new XDocument(
            new XDeclaration("1.0", "utf-8", "yes"),
            new XElement("Report",
                new XElement(ReportHeader.ToXml()),
                new XElement(InvoiceReportData.ReportDataToXml()),
                new XElement(ReportFooter.ToXml())
            )
        );

        return invoiceReportDocument.ToString();
    }
}
