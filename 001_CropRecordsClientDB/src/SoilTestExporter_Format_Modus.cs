/*
 * Builds a Modus soil-test result as an XmlDocument by first assembling a tree of ExpandoObjects
 * shaped like the XML, then serializing it to JSON and having Newtonsoft.Json convert that JSON
 * into XML. In that conversion, property names starting with "@" become attributes and "?xml"
 * becomes the XML declaration. The tree nests ModusResult, then Event, then the metadata elements
 * and EventSamples, with the samples built from the whole soil test list.
 */
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Xml;
using Newtonsoft.Json;

namespace CropRecordsClientDB;

public static partial class SoilTestExporter_Format_Modus
{
    public static XmlDocument GenerateModusSoiltTest(string grower, string farm, string field, List<SoilTest> soilTests)
    {
        var jsonObject = GenerateClimateModusSoilTestObject(grower, farm, field, soilTests);
            
        var settings = new JsonSerializerSettings
        {
            Converters = { new FilteredExpandoObjectConverter() }
        };

        // The custom converter takes part only in turning the expando tree into JSON, which
        // happens before the XML conversion reads that JSON.
        var json = JsonConvert.SerializeObject(jsonObject, Newtonsoft.Json.Formatting.Indented, settings);

        return JsonConvert.DeserializeXmlNode(json);
    }

    private static dynamic GenerateClimateModusSoilTestObject(string grower, string farm, string field, List<SoilTest> soilTests)
    {
        dynamic jsonObject = new ExpandoObject();
        // A helper sets these keys because "?xml" and "@Version" are not valid C# member names for
        // dynamic assignment.
        SetAttribute(jsonObject, "?xml", GenerateXMLProlog());

        jsonObject.ModusResult = GenerateElement_ModusResult(grower, farm, field, soilTests);

        return jsonObject;
    }

    private static dynamic GenerateElement_ModusResult(string grower, string farm, string field, List<SoilTest> soilTests)
    {
        dynamic jsonObject = new ExpandoObject();
        SetAttribute(jsonObject, "@Version", "1.0");
        SetAttribute(jsonObject, "@xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
        jsonObject.Event = GenerateElement_Event(grower, farm, field, soilTests);
        return jsonObject;
    }

    private static dynamic GenerateElement_Event(string grower, string farm, string field, List<SoilTest> soilTests)
    {
        dynamic jsonObject = new ExpandoObject();
            
        // The report date and import type come only from the first test, so an empty list throws
        // here.
        jsonObject.EventMetaData = GenerateElement_EventMetaData(soilTests[0].ReportDate);
        jsonObject.LabMetaData = GenerateElement_LabMetaData(soilTests[0].ImportType);
        jsonObject.FMISMetaData = GenerateElement_FMISMetaData(grower, farm, field);

        jsonObject.EventSamples = GenerateElement_EventSamples(soilTests);
        return jsonObject;
    }

    private static ExpandoObject GenerateElement_EventSamples(List<SoilTest> soilTests)
    {
        dynamic jsonObject = new ExpandoObject();
        jsonObject.Soil = GenerateElement_Soil(soilTests);
            
        return jsonObject;
    }
}
