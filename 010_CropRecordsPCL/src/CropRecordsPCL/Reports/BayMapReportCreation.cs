/*
 * Holds the data for one bay map in the report: field and crop names, observation date, and the
 * path and caption for each of three zone map images. BayMapReportCreationLoader fills it, and
 * BayMapReportXML serializes a list of these objects.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Sync;

using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// A single bay map observation inside of a bay map report
    /// </summary>
    [XmlType("BayMapObservation")]
    public class BayMapReportCreation
	{
        public string CropName { get; set; } = "";

        public string FieldName { get; set; } = "";

        public string BayMapObsDate { get; set; } = "";

        public string Zone1MapPath { get; set; } = "";

        public string Zone2MapPath { get; set; } = "";

        public string Zone3MapPath { get; set; } = "";

        public string Zone1MapCaption { get; set; } = "";

        public string Zone2MapCaption { get; set; } = "";

        public string Zone3MapCaption { get; set; } = "";

        public string Notes { get; set; } = "";
    }
}
