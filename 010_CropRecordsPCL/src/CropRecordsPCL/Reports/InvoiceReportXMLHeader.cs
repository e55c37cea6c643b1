/*
 * Stores the consultant logo value, the date, two consultant info lines and a preview flag given
 * at construction. It writes them as the ReportHeader element, which InvoiceReportXML puts first
 * in the report.
 */
using System.Xml.Linq;

namespace CropRecordsPCL.Reports;

public class InvoiceReportXMLHeader
{
    public InvoiceReportXMLHeader(string consultantLogo, string date, string consultantInfoLine1,
        string consultantInfoLine2, bool isPreview)
    {
        _consultantLogo = consultantLogo;
        _date = date;
        _consultantInfoLine1 = consultantInfoLine1;
        _consultantInfoLine2 = consultantInfoLine2;
        _isPreview = isPreview;
    }

    public XElement ToXml()
    {
        // XElement turns the bool preview flag into the text "true" or "false" inside IsPreview.
        return new XElement("ReportHeader", new XElement("ConsultantLogo", _consultantLogo),
            new XElement("Date", _date), new XElement("ConsultantInfoLine1", _consultantInfoLine1),
            new XElement("ConsultantInfoLine2", _consultantInfoLine2),
            new XElement("IsPreview", _isPreview)
        );
    }

    private string _consultantLogo;
    private string _date;
    private string _consultantInfoLine1;
    private string _consultantInfoLine2;
    private bool _isPreview;
}
