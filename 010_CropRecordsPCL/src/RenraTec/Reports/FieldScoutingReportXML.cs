/*
 * Root object serialized as the Report element, holding a header, a footer and one entry per
 * field. GenericReport's settings are marked XmlIgnore and stay out of the XML. The constructor
 * leaves xslFileName empty, so the stylesheet comes from xslFileResources, which the loader fills.
 */
using RenraTec.Models;
using System.Collections.Generic;
using System.Xml.Serialization;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;

#nullable disable
namespace RenraTec.Reports
{
  [XmlType("Report")]
  public class FieldScoutingReportXML : GenericReport
  {
    private FieldScoutingReportType fieldScoutingReportType;
    private bool includeNotes;

    public List<FieldReportField> Fields { get; set; } = new List<FieldReportField>();

    public FieldScoutingReportHeader ReportHeader { get; set; } = new FieldScoutingReportHeader();

    public FieldScoutingReportFooter ReportFooter { get; set; } = new FieldScoutingReportFooter();

    public FieldScoutingReportXML()
    {
      this.ReportName = "FieldScoutReport";
      this.xslFileName = "";
      this.xslIsGenerated = false;
    }

    public override string toXML() => this.SerializeObject(typeof (FieldScoutingReportXML));
  }
}
