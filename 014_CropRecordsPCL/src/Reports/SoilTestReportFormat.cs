/*
 * Defines the JSON-backed layouts of soil test report formats. Each versioned data class opts in
 * to serialization, so only members marked [JsonProperty] go into or come out of JSON. V1 and V2
 * hold column lists, and V2 adds a report comment. Each FromJSON helper returns a freshly
 * constructed default for an empty string or for JSON that fails to parse, and otherwise returns
 * the deserialized object. SoilTestReportFormatProperties pairs a display name with a database
 * name and an id.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Reports
{
    public class SoilTestReportFormatProperties
    {

        /// <summary>
        /// The descriptive name of the Format
        /// </summary>
        public string Name { get; }
        public string DbName { get; }
        public Guid Id { get; }

        public SoilTestReportFormatProperties(string name, string dbName, Guid id)
        {
            this.Name = name;
            this.DbName = dbName;
            this.Id = id;
        }
        /// <summary>
        /// Returning Name lets lists and pickers show the format's display name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }


    /// <summary>
    /// V1 Column 
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SoilTestReportFormat_Column_V1
    {

        [JsonProperty]
        public string ColumnName { get; set; }

        [JsonProperty]
        public string ColumnDescription { get; set; }

        [JsonProperty]
        public int ColumnWidth { get; set; }

        [JsonProperty]
        public string ColumnDisplayFormat { get; set; }
        [JsonProperty]
        public string ColumnGraphStyle { get; set; }

        [JsonProperty]
        public int Row { get; set; }

        /// <summary>
        /// Deserialized columns start from these defaults, so JSON that lacks a member keeps width
        /// 40 and row 0.
        /// </summary>
        public SoilTestReportFormat_Column_V1()
        {
            ColumnName = "";
            ColumnDescription = "";
            ColumnWidth = 40;
            Row = 0;
            ColumnDisplayFormat = null;
            ColumnGraphStyle = null;
        }

    }

    /// <summary>
    /// This class contains a data format definition for use when generating a soil test report.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SoilTestReportFormat_Data_V
    {
        /// <summary>
        /// Newtonsoft ignores unknown JSON members by default, so reading a V1 or V2 document with
        /// this type keeps only FormatVersion.
        /// </summary>
        [JsonProperty]
        public string FormatVersion { get; set; }

        public SoilTestReportFormat_Data_V()
        {
            FormatVersion = "0";
        }
    }
    public static class SoilTestReportFormat_Data_V_Manager
    {
        public static SoilTestReportFormat_Data_V FromJSON(string json)
        {
            var format = new SoilTestReportFormat_Data_V();

            // An empty string skips deserialization and returns the default. A null string reaches
            // DeserializeObject, which throws, and the catch returns the default. The JSON text
            // null instead deserializes to null, which is returned as it is.
            if (json != "")
            {
                try
                {
                    format = JsonConvert.DeserializeObject<SoilTestReportFormat_Data_V>(json);
                }
                catch (Exception)
                {
                    format = new SoilTestReportFormat_Data_V();
                }
            }
            return format;
        }
    }
    /// <summary>
    /// This class contains a data format definition for use when generating a soil test report.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SoilTestReportFormat_Data_V1 : SoilTestReportFormat_Data
    {
        [JsonProperty]
        public string FormatVersion { get; set; }

        [JsonProperty]
        public List<SoilTestReportFormat_Column_V1> Columns { get; set; }

        public SoilTestReportFormat_Data_V1()
        {
            FormatVersion = "1";
            Columns = new List<SoilTestReportFormat_Column_V1>();
        }

        /// <summary>
        /// Serializes only the opt-in members, FormatVersion and Columns.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

    }
    public static class SoilTestReportFormat_Data_V1_Manager
    {
        public static SoilTestReportFormat_Data_V1 FromJSON(string json)
        {
            var format = new SoilTestReportFormat_Data_V1();

            if (json != "")
            {
                try
                {
                    format = JsonConvert.DeserializeObject<SoilTestReportFormat_Data_V1>(json);
                }
                catch (Exception)
                {
                    format = new SoilTestReportFormat_Data_V1();
                }
            }
            return format;
        }

    }
    /// <summary>
    /// This class contains a data format definition for use when generating a soil test report.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SoilTestReportFormat_Data_V2 : SoilTestReportFormat_Data
    {
        [JsonProperty]
        public string FormatVersion { get; set; }

        [JsonProperty]
        public string ReportComment { get; set; }

        [JsonProperty]
        public List<SoilTestReportFormat_Column_V1> Columns { get; set; }

        /// <summary>
        /// ReportComment stays null until it is set or read from JSON.
        /// </summary>
        public SoilTestReportFormat_Data_V2()
        {
            FormatVersion = "2";
            Columns = new List<SoilTestReportFormat_Column_V1>();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public static class SoilTestReportFormat_Data_V2_Manager
    {
        public static SoilTestReportFormat_Data_V2 FromJSON(string json)
        {
            var format = new SoilTestReportFormat_Data_V2();

            if (json != "")
            {
                try
                {
                    format = JsonConvert.DeserializeObject<SoilTestReportFormat_Data_V2>(json);
                }
                catch (Exception)
                {
                    format = new SoilTestReportFormat_Data_V2();
                }
            }
            return format;
        }
    }



    public class StandardSoilTestColumn
    {
        public string ColumnName;
        public string ColumnDescription;
        public int DefaultWidth;

        public StandardSoilTestColumn(string ColumnName, string ColumnDescription, int DefaultWidth)
        {
            this.ColumnName = ColumnName;
            this.ColumnDescription = ColumnDescription;
            this.DefaultWidth = DefaultWidth;
        }
    }
    public class CRSizeLong
    {
        public long Width { get; set; }
        public long Height { get; set; }
    }
}
