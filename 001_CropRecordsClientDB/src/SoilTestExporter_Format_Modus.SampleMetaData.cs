/*
 * Builds a dynamic sample metadata element holding the sample number and a point geometry tagged
 * with its EPSG code.
 */
using Newtonsoft.Json;
using System.Xml.XPath;
using ExcelDataReader.Exceptions;
using System.Xml.Serialization;
using CropRecordsCore;
using System.Dynamic;
using SkiaSharp;
using System.Collections.Generic;
using System.Globalization;
using Record = System.Collections.Generic.Dictionary<string, object>;

namespace CropRecordsClientDB
{
    public static partial class SoilTestExporter_Format_Modus
    {
        private static ExpandoObject GenerateElement_SampleMetaData(int sampleNumber, int epsg, double lon, double lat)
        {
            dynamic element = new ExpandoObject();

            element.SampleNumber = sampleNumber;

            // Geometry is a nested expando whose "@epsg" and "#text" keys are set through
            // SetAttribute.
            element.Geometry = new ExpandoObject();
            SetAttribute(element.Geometry, "@epsg", epsg);
            // Invariant culture keeps a period as the decimal separator in any locale, with
            // longitude first: lon -93.5, lat 41.2 gives "POINT(-93.5 41.2)".
            SetAttribute(element.Geometry, "#text", "POINT(" + lon.ToString(CultureInfo.InvariantCulture) + " " + lat.ToString(CultureInfo.InvariantCulture) + ")");

            return element;
        }
    }
}
