/*
 * Defines the Farm element for the ownership variant of the acreage report, holding a farm name,
 * text totals and field rows; its unit defaults to "Acres" rather than empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{

    [XmlType("Farm")]
    public class FarmAcreageWithOwnershipReportFarm
    {
        public string FarmName { get; set; } = "";
        public string FarmTotalAcresNominal { get; set; } = "";
        public string FarmTotalAcresGPS { get; set; } = "";
        public string FarmAcresUnit { get; set; } = "Acres";
        public List<FarmAcreageWithOwnershipReportField> Fields { get; set; } = [];
    }

}
