/*
 * Holds the data of a soil test report as the XML root element Report, serializes it for the
 * transform, and picks or generates the stylesheet. GenerateXSL sets xslFileName and
 * xslFileResources to the stylesheet for the report type. ReleaseResources deletes the graph and
 * legend image files the fields point to; the stylesheet reads those images through the same
 * paths, so the files must outlive the rendering.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]
    public class SoilTestReportXML : GenericReport
    {

        public SoilTestReportXMLHeader ReportHeader { get; set; } = new SoilTestReportXMLHeader();
        public SoilTestReportXMLFooter ReportFooter { get; set; } = new SoilTestReportXMLFooter();
        public List<FieldConsolidatedSoilTestResult> Fields { get; set; } = new List<FieldConsolidatedSoilTestResult>();

        /// <summary>
        /// Marked XmlIgnore, so neither this lookup nor ReportComment is written to the report XML.
        /// </summary>
        [XmlIgnore]
        public System.Collections.Generic.Dictionary<string, string> ColumnDisplayFormatLookup = new Dictionary<string, string>();

        [XmlIgnore]
        public String ReportComment { get; set; } = "";

        public static List<string> TopSoilExclusions = new List<string>
        {
            "NO3",
            "Cl",
            "S"
        };

        /// <summary>
        /// Column names that the generated stylesheet drops from its result tables before grouping
        /// the columns by line.
        /// </summary>
        public static List<string> SubSoilExclusions = new List<string>
        {
            "NO3_SubSoil",
            "NO3SubSoil",
            "Salinity_SubSoil",
            "SalinitySubSoil",
            "PH_SubSoil",
            "S_SubSoil_ppm",
            "S_SubSoil_lb",
            "SSubsoil_Consolidated",
            "NO3Subsoil_Consolidated",
            "NO3_6_24"
        };
        public SoilTestReportXML()
        {
            xslFileName = "";
            ReportName = "SoilTestReport";
            // Starts with no stylesheet file; GenerateXSL sets xslFileName and the resource list.
            xslIsGenerated = true;
        }

        public override string toXML()
        {
            return SerializeObject(typeof(SoilTestReportXML));
        }

        public void ReleaseResources()
        {
            // Each path is checked for existence first, so a graph or legend path with no file
            // behind it is skipped.
            foreach (FieldConsolidatedSoilTestResult fieldResult in Fields)
            {
                foreach (GraphConsolidatedSoilTestResult graph in fieldResult.Graphs)
                {
                    if (System.IO.File.Exists(graph.Path))
                        System.IO.File.Delete(graph.Path);
                }

                if (System.IO.File.Exists(fieldResult.ZonesLegend))
                    System.IO.File.Delete(fieldResult.ZonesLegend);
            }
        }

        public void GenerateXSL(ISoilTestReport soilTestReport,
                                SoilTestReportType soilTestReportType,
                                ISoilTestReportFormat soilTestReportFormat)
        {
            // Resources are cleared first, so a repeated call does not keep the previous report
            // type's stylesheet. Eldafen and AandL use prebuilt XSL resources. Any other type
            // writes SoilTestReport.xsl to the temp directory, built from the format's columns and
            // comment.
            xslFileResources.Clear();
            if (soilTestReportType == SoilTestReportType.Eldafen)
            {
                xslFileName = "";
                xslFileResources.Add("SoilTestReport/SoilTestReport1.xsl");
            }
            else if (soilTestReportType == SoilTestReportType.AandL)
            {
                xslFileName = "SoilTestReport_AandL.xsl";
                xslFileResources.Add("SoilTestReport/SoilTestReport_AandL.xsl");
            }
            else
            {
                SoilTestReportStyleSheet stylesheet = new SoilTestReportStyleSheet();
                xslFileName = System.IO.Path.Combine(TempDirectoryPath, "SoilTestReport.xsl");
                stylesheet.SaveAs(xslFileName,
                                  ISoilTestReportFormat_Manager.ReportColumns(soilTestReportFormat),
                                  ISoilTestReportFormat_Manager.GetReportComment(soilTestReportFormat));
            }
        }

    }
}
