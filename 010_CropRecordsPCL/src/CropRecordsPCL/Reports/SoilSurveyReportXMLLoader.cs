/*
 * Builds an XML-serializable soil survey report for a farm. LoadReport creates the report, fills
 * the header and footer from the consultant contact, then creates one SoilSurveyReportField per
 * requested field and hands each the report's single Legend. The component and layer classes copy
 * survey values into strings, look codes up in the soil survey charts to get display classes, and
 * record chosen chart entries in that shared legend. The legend merges entries by chart name, then
 * category name, then code, so repeated codes across fields appear once. Whether the legend
 * reaches the XML depends on printLegend, checked through ShouldSerializeLegend.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsPCL.SoilSurvey;
using RenraTec.SoilSurvey;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// String copy of one soil component for the report XML. Every string defaults to "" rather
    /// than null, so a component that is never filled still serializes with each element present.
    /// </summary>
    [XmlType("FieldComponent")]
    public class SoilSurveyReportField_CMP
    {
        /// <summary>
        /// Filled only by SetComponent, one entry per soil-name layer in source order.
        /// </summary>
        public List<SoilSurveyReportField_Layer> Layers { get; set; } = new List<SoilSurveyReportField_Layer>();

        public string CMP { get; set; } = "";
        public string Percent { get; set; } = "";

        public string Slope { get; set; } = "";
        public string Stone { get; set; } = "";

        public string LOCSF { get; set; } = "";
        public string Province { get; set; } = "";
        public string SoilCode { get; set; } = "";
        public string Modifier { get; set; } = "";
        public string Profile { get; set; } = "";
        public string SoilID { get; set; } = "";
        public string CMPID { get; set; } = "";
        #region SOIL NAME
        public string SoilName { get; set; } = "";
        public string Kind { get; set; } = "";
        #region property
        public string WaterTBL { get; set; } = "";
        /// <summary>
        /// Each _Formatted property holds the EntryClass that the matching chart returns for the
        /// raw code beside it.
        /// </summary>
        public string WaterTBL_Formatted { get; set; } = "";
        #endregion
        #region property
        public string RootRestri { get; set; } = "";
        public string RootRestri_Formatted { get; set; } = "";
        #endregion
        #region property
        public string RestrType { get; set; } = "";
        public string RestrType_Formatted { get; set; } = "";
        #endregion
        #region property
        public string Drainage { get; set; } = "";
        public string Drainage_Formatted { get; set; } = "";
        #endregion
        #region profile mod
        public string PMTex1 { get; set; } = "";
        public string PMTex1_Formatted { get; set; } = "";
        #endregion
        #region profile mod
        public string PMTex2 { get; set; } = "";
        public string PMTex2_Formatted { get; set; } = "";
        #endregion
        /// <summary>
        /// PMTex3, PMChem2/3, MDep2/3 and the Order2/GGroup2/SGroup2 set are copied raw, with no
        /// chart lookup and no formatted twin.
        /// </summary>
        public string PMTex3 { get; set; } = "";
        #region profile mod
        public string PMChem1 { get; set; } = "";
        public string PMChem1_Formatted { get; set; } = "";
        #endregion
        public string PMChem2 { get; set; } = "";
        public string PMChem3 { get; set; } = "";
        #region profile mod
        public string MDep1 { get; set; } = "";
        public string MDep1_Formatted { get; set; } = "";
        #endregion
        public string MDep2 { get; set; } = "";
        public string MDep3 { get; set; } = "";
        public string Order2 { get; set; } = "";
        public string GGroup2 { get; set; } = "";
        public string SGroup2 { get; set; } = "";
        #region sg3 soil classification
        public string Order3 { get; set; } = "";
        public string Order3_Formatted { get; set; } = "";

        public string GGroup3 { get; set; } = "";
        public string GGroup3_Formatted { get; set; } = "";

        public string SGroup3 { get; set; } = "";
        public string SGroup3_Formatted { get; set; } = "";
        #endregion
        #endregion


        /// <summary>
        /// A null component returns at once and leaves every property at its default. Otherwise
        /// legend must be non-null, since slope and stone are added to it before anything else.
        /// Each call appends to Layers without clearing it, so filling the same object twice
        /// repeats the layers.
        /// </summary>
        public void SetComponent(SoilSurvey_CMP_Obj_V1 component, SoilSurveyReportLegend legend)
        {
            if (component == null)
            {
                return;
            }
            this.CMP = component.CMP.ToString();
            this.Percent = component.Percent.ToString();
            this.Slope = component.Slope;
            // Slope and stone are the only component-level codes written to the legend; the
            // soil-name codes below get a formatted class but no legend entry.
            var slopeChart = SoilSurvey_Charts.Slope;
            var slopeEntry = slopeChart.GetTableEntry(component.Slope);
            legend.AddToLegend(slopeChart.ChartName, slopeChart.ChartDescription, slopeEntry.Category, slopeEntry.Code, slopeEntry.EntryClass, slopeEntry.Description);
            this.Stone = component.Stone;
            var stoneChart = SoilSurvey_Charts.Stone;
            var stoneEntry = stoneChart.GetTableEntry(component.Stone);
            legend.AddToLegend(stoneChart.ChartName, stoneChart.ChartDescription, stoneEntry.Category, stoneEntry.Code, stoneEntry.EntryClass, stoneEntry.Description);

            this.LOCSF = component.LOCSF;
            this.Province = component.Province;
            this.SoilCode = component.SoilCode;
            this.Modifier = component.Modifier;
            this.Profile = component.Profile;
            this.SoilID = component.SoilID;
            this.CMPID = component.CMPID.ToString();
            #region SOIL NAME
            // The soil name may be null; each value read from it then falls back to "", and the
            // chart lookups below run with "" as the code.
            SoilSurvey_SoilName_Obj_V1? soilName = component.SoilName;
            // Only the name with abbreviations replaced is kept; the raw name is not stored.
            this.SoilName = SoilSurvey_SoilName_Manager.ReplaceSoilNameAbbreviations(soilName?.SoilName ?? "");
            this.Kind = soilName?.Kind ?? "";
            #region property
            this.WaterTBL = soilName?.WaterTBL ?? "";
            var WaterTBLChart = SoilSurvey_Charts.WaterTable;
            // The lookup reads this.WaterTBL after the null fallback, so the chart never receives
            // a null code; the later lookups follow the same pattern.
            var WaterTBLEntry = WaterTBLChart.GetTableEntry(this.WaterTBL);
            this.WaterTBL_Formatted = WaterTBLEntry.EntryClass;
            #endregion
            #region property
            this.RootRestri = soilName?.RootRestri ?? "";
            var RootRestriChart = SoilSurvey_Charts.RootRestriction;
            var RootRestriEntry = RootRestriChart.GetTableEntry(this.RootRestri);
            this.RootRestri_Formatted = RootRestriEntry.EntryClass;
            #endregion
            #region property
            this.RestrType = soilName?.RestrType ?? "";
            var RestrTypeChart = SoilSurvey_Charts.RootRestrictionType;
            var RestrTypeEntry = RestrTypeChart.GetTableEntry(this.RestrType);
            this.RestrType_Formatted = RestrTypeEntry.EntryClass;
            #endregion
            #region property
            this.Drainage = soilName?.Drainage ?? "";
            var DrainageTypeChart = SoilSurvey_Charts.Drainage;
            var DrainageTypeEntry = DrainageTypeChart.GetTableEntry(this.Drainage);
            this.Drainage_Formatted = DrainageTypeEntry.EntryClass;
            #endregion
            #region profile mod
            this.PMTex1 = soilName?.PMTex1 ?? "";
            var PMTex1Chart = SoilSurvey_Charts.PMTexture;
            var PMTex1Entry = PMTex1Chart.GetTableEntry(this.PMTex1);
            this.PMTex1_Formatted = PMTex1Entry.EntryClass;
            #endregion
            #region profile mod
            this.PMTex2 = soilName?.PMTex2 ?? "";
            // PMTex2 uses the same texture chart as PMTex1.
            var PMTex2Chart = SoilSurvey_Charts.PMTexture;
            var PMTex2Entry = PMTex2Chart.GetTableEntry(this.PMTex2);
            this.PMTex2_Formatted = PMTex2Entry.EntryClass;
            #endregion
            this.PMTex3 = soilName?.PMTex3 ?? "";
            #region profile mod
            this.PMChem1 = soilName?.PMChem1 ?? "";
            var PMChem1Chart = SoilSurvey_Charts.Chem;
            var PMChem1Entry = PMChem1Chart.GetTableEntry(this.PMChem1);
            this.PMChem1_Formatted = PMChem1Entry.EntryClass;
            #endregion
            this.PMChem2 = soilName?.PMChem2 ?? "";
            this.PMChem3 = soilName?.PMChem3 ?? "";
            #region profile mod
            this.MDep1 = soilName?.MDep1 ?? "";
            var MDep1Chart = SoilSurvey_Charts.ModeOfDeposition;
            var MDep1Entry = MDep1Chart.GetTableEntry(this.MDep1);
            this.MDep1_Formatted = MDep1Entry.EntryClass;
            #endregion
            this.MDep2 = soilName?.MDep2 ?? "";
            this.MDep3 = soilName?.MDep3 ?? "";
            this.Order2 = soilName?.Order2 ?? "";
            this.GGroup2 = soilName?.GGroup2 ?? "";
            this.SGroup2 = soilName?.SGroup2 ?? "";
            #region sg3 soil classification
            this.Order3 = soilName?.Order3 ?? "";
            var Order3Chart = SoilSurvey_Charts.SoilOrder;
            // Order3 and GGroup3 are looked up on their own, each in its own chart, by code alone.
            var Order3Entry = Order3Chart.GetTableEntry(this.Order3);

            this.Order3_Formatted = Order3Entry.EntryClass;

            this.GGroup3 = soilName?.GGroup3 ?? "";
            var GGroup3Chart = SoilSurvey_Charts.SoilGreatGroup;
            var GGroup3Entry = GGroup3Chart.GetTableEntry(this.GGroup3);

            this.GGroup3_Formatted = GGroup3Entry.EntryClass;

            // The subgroup chart is keyed by the great group's formatted class plus the subgroup
            // code, so GGroup3_Formatted must be assigned before this lookup. Moving it later
            // would make the lookup run with "" as the great group.
            this.SGroup3 = soilName?.SGroup3 ?? "";
            var SGroup3Chart = SoilSurvey_Charts.SGroup3;
            var SGroup3Entry = SGroup3Chart.GetTableEntry(GGroup3_Formatted, this.SGroup3);

            this.SGroup3_Formatted = SGroup3Entry.EntryClass;


            #endregion
            #endregion
            // Layers are built only when a soil name exists; each layer shares the same legend, so
            // horizon codes from every layer merge into it.
            if (soilName != null)
            {
                foreach (SoilSurvey_SoilLayer_Obj_V1 layer in soilName.Layers)
                {
                    SoilSurveyReportField_Layer newLayer = new SoilSurveyReportField_Layer();
                    newLayer.SetLayer(layer, legend);
                    this.Layers.Add(newLayer);
                }
            }
        }
    }
    /// <summary>
    /// String copy of one soil layer, with percentages and derived texture and organic matter ready
    /// for display.
    /// </summary>
    [XmlType("Layer")]
    public class SoilSurveyReportField_Layer
    {
        public string LayerNo { get; set; } = "";
        public string UpperDepth { get; set; } = "";
        public string LowerDepth { get; set; } = "";
        public string HZNMAS { get; set; } = "";
        public string HZNSUF { get; set; } = "";
        public string VFSand_Formatted { get; set; } = "";
        public string TSand_Formatted { get; set; } = "";
        public string TSilt_Formatted { get; set; } = "";
        public string TClay_Formatted { get; set; } = "";
        public string Texture { get; set; } = "";
        public string OrgCarb { get; set; } = "";
        public string OrgMatter { get; set; } = "";
        public string PHCA { get; set; } = "";
        public string PH2 { get; set; } = "";
        public string CEC { get; set; } = "";
        public string KSat { get; set; } = "";
        public string BD { get; set; } = "";
        public string EC { get; set; } = "";
        public string CACO3 { get; set; } = "";

        /// <summary>
        /// A null layer returns at once and leaves all properties at "". Otherwise the horizon
        /// codes go to the legend first, then the numeric values are formatted.
        /// </summary>
        public void SetLayer(SoilSurvey_SoilLayer_Obj_V1 layer, SoilSurveyReportLegend legend)
        {
            if (layer == null)
            {
                return;
            }

            this.LayerNo = layer.LayerNo;
            this.UpperDepth = layer.UDepth.ToString();
            this.LowerDepth = layer.LDepth.ToString();
            this.HZNMAS = layer.HznMas;
            // The horizon master code is both stored and recorded in the legend under the horizon
            // master chart.
            var hzmChart = SoilSurvey_Charts.HorizonMasterCode;
            var hzmEntry = hzmChart.GetTableEntry(layer.HznMas);
            legend.AddToLegend(hzmChart.ChartName, hzmChart.ChartDescription, hzmEntry.Category, hzmEntry.Code, hzmEntry.EntryClass, hzmEntry.Description);
            var hzSufChart = SoilSurvey_Charts.HznSuf;
            // The suffix string is split into individual suffixes, and each one is looked up and
            // added separately. The legend therefore lists single suffix codes, while HZNSUF keeps
            // the combined string.
            List<string> suffixes = SoilSurvey_Chart_HznSuf.HznSuf_To_Suffixes(layer.HznSuf);
            foreach (string newSuf in suffixes)
            {

                var hzSufEntry = hzSufChart.GetTableEntry(newSuf);
                legend.AddToLegend(hzSufChart.ChartName, hzSufChart.ChartDescription, hzSufEntry.Category, hzSufEntry.Code, hzSufEntry.EntryClass, hzSufEntry.Description);
            }
            this.HZNSUF = layer.HznSuf;
            // A value of -9 marks a missing measurement and shows as "N/A"; any other value gets a
            // percent sign, e.g. 35 becomes "35%".
            this.VFSand_Formatted = layer.VFSand == -9 ? "N/A" : string.Format("{0}%", layer.VFSand);
            this.TSand_Formatted = layer.TSand == -9 ? "N/A" : string.Format("{0}%", layer.TSand);
            this.TSilt_Formatted = layer.TSilt == -9 ? "N/A" : string.Format("{0}%", layer.TSilt);
            this.TClay_Formatted = layer.TClay == -9 ? "N/A" : string.Format("{0}%", layer.TClay);
            // Texture comes from the texture triangle only when sand, silt and clay are all
            // present. If any of them is -9, Texture stays at its previous value, which is "" on a
            // fresh layer.
            if (layer.TSand != -9 && layer.TSilt != -9 && layer.TClay != -9)
            {
                this.Texture = SoilTextureTriangle.GetTexture(Convert.ToDouble(layer.TSand), Convert.ToDouble(layer.TSilt), Convert.ToDouble(layer.TClay)).Texture;
            }
            this.OrgCarb = layer.Orgcarb.ToString();
            // Organic matter is organic carbon times 1.72, with at most one decimal, e.g. 2.5
            // gives 4.3 and 2.0 gives 3.44, shown as "3.4".
            this.OrgMatter = (layer.Orgcarb * 1.72).ToString("0.#");
            this.PHCA = layer.PHCA.ToString();
            this.PH2 = layer.PH2.ToString();
            this.CEC = layer.CEC.ToString();
            this.KSat = layer.KSat.ToString();
            this.BD = layer.BD.ToString();
            this.EC = layer.EC.ToString();
            this.CACO3 = layer.CACO3.ToString();
        }
    }

    /// <summary>
    /// Footer block of the report; the loader fills only the two consultant lines.
    /// </summary>
    public class SoilSurveyReportFooter
    {
        public string ReportDate { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }

    public class SoilSurveyReportHeader
    {
        public string ConsultantLogo { get; set; } = "";
        public string FarmName { get; set; } = "";
        public string Date { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }
    /// <summary>
    /// Collects the chart entries used anywhere in the report, grouped as chart, then category,
    /// then entry.
    /// </summary>
    public class SoilSurveyReportLegend
    {
        public List<SoilSurveyReportLegend_Chart> Charts { get; set; } = new List<SoilSurveyReportLegend_Chart>();

        public void AddToLegend(string chartName, string chartDescription, string categoryName, string code, string entryClass, string chartEntryDescription)
        {
            // Charts are matched by exact name with a linear scan, so a chart appears once however
            // many times its codes are used.
            SoilSurveyReportLegend_Chart? chart = Charts.FirstOrDefault(t => t.ChartName == chartName);
            if (chart == null)
            {
                // The description comes from the first call for this chart name; descriptions
                // passed in later calls are ignored.
                chart = new SoilSurveyReportLegend_Chart() { ChartName = chartName, ChartDescription = chartDescription };
                Charts.Add(chart);
            }
            chart.AddToCategory(categoryName, code, entryClass, chartEntryDescription);
        }
    }
    [XmlType("Category")]
    public class SoilSurveyReportLegend_Category
    {
        public string CategoryName { get; set; } = "";
        public List<SoilSurveyReportLegend_ChartEntry> ChartEntries { get; set; } = new List<SoilSurveyReportLegend_ChartEntry>();
        /// <summary>
        /// An existing entry with the same code makes this a no-op, so the first call's class and
        /// description win. The comparison is exact, so codes differing only in case are stored as
        /// separate entries.
        /// </summary>
        public void AddToChartEntries(string code, string entryClass, string chartEntryDescription)
        {
            var newItem = ChartEntries.FirstOrDefault(t => t.Code == code);
            if (newItem != null)
                return;
            newItem = new SoilSurveyReportLegend_ChartEntry() { Code = code, EntryClass = entryClass, ChartEntryDescription = chartEntryDescription };
            ChartEntries.Add(newItem);
        }
    }
    [XmlType("Chart")]
    public class SoilSurveyReportLegend_Chart
    {

        public string ChartName { get; set; } = "";
        public string ChartDescription { get; set; } = "";
        public List<SoilSurveyReportLegend_Category> Categories { get; set; } = new List<SoilSurveyReportLegend_Category>();

        /// <summary>
        /// Finds or creates the category by exact name, then adds the entry to it; categories and
        /// entries keep insertion order.
        /// </summary>
        public void AddToCategory(string categoryName, string code, string entryClass, string chartEntryDescription)
        {
            var cat = Categories.FirstOrDefault(t => t.CategoryName == categoryName);
            if (cat == null)
            {
                cat = new SoilSurveyReportLegend_Category() { CategoryName = categoryName };
                Categories.Add(cat);
            }
            cat.AddToChartEntries(code, entryClass, chartEntryDescription);
        }
    }
    [XmlType("ChartEntry")]
    public class SoilSurveyReportLegend_ChartEntry : IComparable<SoilSurveyReportLegend_ChartEntry>
    {
        public string Code { get; set; } = "";
        public string EntryClass { get; set; } = "";
        public string ChartEntryDescription { get; set; } = "";

        /// <summary>
        /// Compares by Code using the string's culture-aware CompareTo. As an explicit interface
        /// member, it is reached only through IComparable, e.g. by List.Sort; other must not be
        /// null.
        /// </summary>
        int IComparable<SoilSurveyReportLegend_ChartEntry>.CompareTo(SoilSurveyReportLegend_ChartEntry other)
        {
            return this.Code.CompareTo(other.Code);
        }
    }
    /// <summary>
    /// Root of the report XML: header, footer, one element per field, a comment and an optional
    /// legend.
    /// </summary>
    [XmlType("Report")]
    public class SoilSurveyReportXML : GenericReport
    {
        public SoilSurveyReportHeader ReportHeader { get; set; } = new SoilSurveyReportHeader();

        public SoilSurveyReportFooter ReportFooter { get; set; } = new SoilSurveyReportFooter();

        public List<SoilSurveyReportField> Fields { get; set; } = new List<SoilSurveyReportField>();

        public string ReportComment { get; set; } = "";

        public SoilSurveyReportLegend Legend { get; set; } = new SoilSurveyReportLegend();

        public bool printLegend = false;
        /// <summary>
        /// XmlSerializer calls a ShouldSerialize method named after a property to decide whether to
        /// write it. The legend is therefore still built but left out of the XML when printLegend
        /// is false.
        /// </summary>
        public bool ShouldSerializeLegend()
        {
            return printLegend;
        }
        /// <summary>
        /// Sets the report name and adds the stylesheet resource path the report is rendered with.
        /// </summary>
        public SoilSurveyReportXML()
        {
            xslFileName = "";
            ReportName = "SoilSurveyReport";
            xslIsGenerated = false;
            xslFileResources.Add("SoilSurveyReport/SoilSurveyReport.xsl");
        }

        public override string toXML()
        {
            // Passing the concrete type makes serialization include this class's members, not just
            // those of GenericReport.
            return SerializeObject(typeof(SoilSurveyReportXML));
        }
    }
    /// <summary>
    /// Holds only injected services and no per-report state, so one instance can serve every
    /// LoadReport call.
    /// </summary>
    [SRDISingleton]
    public class SoilSurveyReportXMLLoader
    {
        private ITempDirectoryPaths TempDirectoryPaths;
        private ISoilSurveyPolygonCacheRepository SoilSurveyPolygonCacheRepository;
        private ReportsHelper ReportsHelper;

        public SoilSurveyReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths, ISoilSurveyPolygonCacheRepository soilSurveyPolygonCacheRepository, ReportsHelper reportsHelper)
        {
            TempDirectoryPaths = tempDirectoryPaths;
            SoilSurveyPolygonCacheRepository = soilSurveyPolygonCacheRepository;
            ReportsHelper = reportsHelper;
        }

        /// <summary>
        /// Builds the whole report in memory. The fields list sets both the order and the content
        /// of Fields, and an empty list yields a report with header and footer only.
        /// </summary>
        public SoilSurveyReportXML LoadReport(IFarm farm, List<IField> fields, IClientDeviceUser clientDeviceUser, bool printLegend, bool hideNonAgriculturalLand)
        {
            SoilSurveyReportXML returnReport = new SoilSurveyReportXML();
            returnReport.TempDirectoryPaths = TempDirectoryPaths;
            // The date is read once from the local clock and formatted as a long date in the
            // current culture.
            string dateTime = DateTime.Now.ToLongDateString();

            // Must be set before serialization, since ShouldSerializeLegend reads it then.
            returnReport.printLegend = printLegend;

            #region Header
            IContact consultant = clientDeviceUser.IContact();
            IFileReference? logoReference = consultant.ILogoFileReference();
            // The logo is copied to the report's temp directory only when the contact has a logo
            // reference stored in the database.
            if (logoReference != null && logoReference.ExistsInDatabase)
            {
                returnReport.ReportHeader.ConsultantLogo = logoReference.CopyToTemporaryFile(returnReport.TempDirectoryPath);
            }
            // This covers a missing logo as well as a copy that produced no file, including the
            // default "" path, and substitutes a placeholder JPG in the same temp directory.
            if (!File.Exists(returnReport.ReportHeader.ConsultantLogo))
            {
                returnReport.ReportHeader.ConsultantLogo = ReportsHelper.GetPlaceholderJPG(new FilePathApp(returnReport.TempDirectoryPath));
            }
            // Backslashes become forward slashes, e.g. C:\tmp\logo.jpg becomes C:/tmp/logo.jpg.
            returnReport.ReportHeader.ConsultantLogo = returnReport.ReportHeader.ConsultantLogo.Replace(@"\", @"/");
            returnReport.ReportHeader.FarmName = farm.FarmName;
            returnReport.ReportHeader.Date = dateTime;
            returnReport.ReportHeader.ConsultantInfoLine1 = consultant.FullName;
            // No space follows the prefix, so an empty cellular number yields just "cell:".
            returnReport.ReportHeader.ConsultantInfoLine2 = "cell:" + consultant.Cellular;

            returnReport.ReportFooter.ConsultantInfoLine1 = consultant.FullName;
            returnReport.ReportFooter.ConsultantInfoLine2 = "cell:" + consultant.Cellular;
            #endregion

            // Every field receives the same Legend, so the legend ends up as the union of codes
            // used across all fields.
            foreach (IField field in fields)
            {
                var modelField = new SoilSurveyReportField();
                modelField.SetField(SoilSurveyPolygonCacheRepository, farm, field, returnReport.Legend, hideNonAgriculturalLand);
                returnReport.Fields.Add(modelField);
            }

            return returnReport;
        }
    }
}
