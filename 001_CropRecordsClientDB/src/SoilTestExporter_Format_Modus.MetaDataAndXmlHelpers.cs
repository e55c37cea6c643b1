/*
 * Builds pieces of a nested ExpandoObject tree describing lab and soil-event metadata plus an XML
 * prolog, where each property becomes a child element and '@'-prefixed keys mark attributes. Each
 * helper returns a fresh object for the caller to attach. EventMetaData nests an EventType inside
 * itself. SetAttribute writes keys that C# member syntax cannot express, and a shared class logger
 * records info messages.
 */
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Dynamic;
using System.Net.NetworkInformation;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Xml.XPath;

namespace CropRecordsClientDB
{
    public static partial class SoilTestExporter_Format_Modus
    {
        // --- NLog Logger ---
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        // --- XML Generation Helpers ---

        private static ExpandoObject GenerateElement_LabMetaData(string labName)
        {
            dynamic labmd = new ExpandoObject();
            labmd.LabName = labName;
            return labmd;
        }

        // Generates the complete EventMetaData element
        private static ExpandoObject GenerateElement_EventMetaData(DateTime eventDate)
        {
            dynamic evtmd = new ExpandoObject();
            // Only the date part is kept, as a four-digit year, month and day joined by hyphens;
            // the time of day is dropped.
            evtmd.EventDate = eventDate.ToString("yyyy-MM-dd");
            evtmd.EventType = GenereateElement_EventType();
            // An empty ExpandoObject stands for an EventCode element with no content.
            evtmd.EventCode = new ExpandoObject();
            return evtmd;
        }

        // EventType always contains Soil.
        private static ExpandoObject GenereateElement_EventType()
        {
            dynamic et = new ExpandoObject();
            et.Soil = new ExpandoObject();
            return et;
        }

        // GenerateXMLProlog - new version using System.Dynamic.ExpandoObject
        private static dynamic GenerateXMLProlog()
        {
            dynamic m = new ExpandoObject();
            SetAttribute(m, "@encoding", "utf-8");
            SetAttribute(m, "@version", "1.0");
            return m;
        }

        // SetAttribute - new function for System.Dynamic.ExpandoObject
        private static void SetAttribute(dynamic dynamicObject, string property, object value)
        {
            // ExpandoObject implements this dictionary interface, so the cast lets keys such as
            // "@encoding", which are not valid C# identifiers, be set; the indexer overwrites an
            // existing key instead of throwing.
            var dict = (IDictionary<string, object>)dynamicObject;
            dict[property] = value;
        }

        private static void WriteLogEntry(string logEntry)
        {
            logger.Info(logEntry);
        }
    }
}
