/*
 * Stores the date and two consultant info lines given at construction and writes them as a
 * ReportFooter element, which InvoiceReportXML puts last in the report.
 */
using System.Xml.Linq;

namespace CropRecordsPCL.Reports;

public class InvoiceReportXMLFooter
{
    public InvoiceReportXMLFooter(string reportDate, string consultantInfoLine1, string consultantInfoLine2)
    {
        _reportDate = reportDate;
        _consultantInfoLine1 = consultantInfoLine1;
        _consultantInfoLine2 = consultantInfoLine2;
    }

    private string _reportDate;
    private string _consultantInfoLine1;
    private string _consultantInfoLine2;

    public XElement ToXml()
    {
        // The values become element text, so XElement escapes any XML special characters in them.
        return new XElement("ReportFooter",
            new XElement("Date", _reportDate),
            new XElement("ConsultantInfoLine1", _consultantInfoLine1),
            new XElement("ConsultantInfoLine2", _consultantInfoLine2)
        );
    }
}
