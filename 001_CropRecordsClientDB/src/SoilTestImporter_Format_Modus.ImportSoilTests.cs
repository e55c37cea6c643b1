/*
 * Turns a Modus soil-test XML document into SoilTest records. The XML is parsed, serialized to
 * JSON through CustomJsonWriter, and read back as a dynamic ExpandoObject so that elements can be
 * reached as properties. Depth references are indexed by DepthID, then each soil sample is passed
 * with that index to TryImportSoilSample. The tests it returns are gathered until a sample fails,
 * and every call shares one statusMessages list.
 */
using CropRecordsPCL.Models;
using LandMapRLibrary;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.IO;
using Newtonsoft.Json.Linq;
using CropRecordsPCL;


namespace CropRecordsClientDB
{
    public partial class SoilTestImporter_Format_Modus : ISoilTestImporter_Format_Modus
	{
		public bool ImportSoilTests(string xmlData, DBInfo dbinfo, IClientDeviceUser clientDeviceUser, string importFileName, DateTime reportDateUTC, string importDescription, string useForNYear, out List<string> statusMessages, out List<SoilTest> soilTests)
		{
			bool success = false;
			statusMessages = new List<string>();
			soilTests = new List<SoilTest>();



			// Malformed XML makes XDocument.Parse throw, and nothing here catches it.
			XDocument doc = XDocument.Parse(xmlData);
			StringBuilder sb = new StringBuilder();
			JsonSerializer serializer = JsonSerializer.Create();
			serializer.Formatting = Newtonsoft.Json.Formatting.Indented;
			serializer.Serialize(new CustomJsonWriter(new StringWriter(sb)), doc);
			// After this round trip, a repeated element reads as a List<object> and a single
			// element as one object, which is why the sample branches below test for List<object>.
			dynamic obj_hybrid = JsonConvert.DeserializeObject<ExpandoObject>(sb.ToString());



			// If ModusResult or Event is missing, the method returns false with both lists empty.
			if (obj_hybrid != null && obj_hybrid.ModusResult != null && obj_hybrid.ModusResult.Event != null)
			{
				dynamic modusEvent = obj_hybrid.ModusResult.Event;
				success = true;

				DateTime testDate = DateTime.UtcNow;
				if (modusEvent.EventMetaData != null && modusEvent.EventMetaData.EventDate != null)
				{
					DateTime.TryParse(modusEvent.EventMetaData.EventDate, out testDate);
				}

				string lab_name = modusEvent.LabMetaData == null ? string.Empty : modusEvent.LabMetaData.LabName;

                string grower_name = string.Empty;
                string farm_name = string.Empty;
                string field_name = string.Empty;
                // HasProperty guards the access, because reading a member that is absent from an
                // ExpandoObject throws instead of yielding null.
                if (modusEvent.FMISMetaData != null && HasProperty(modusEvent.FMISMetaData, "FMISProfile") && modusEvent.FMISMetaData.FMISProfile != null)
                {
                    grower_name = modusEvent.FMISMetaData.FMISProfile.Grower.text;
                    farm_name = modusEvent.FMISMetaData.FMISProfile.Farm.text;
                    field_name = modusEvent.FMISMetaData.FMISProfile.Field.text;
                }

                // Dictionary.Add throws if two DepthRef elements share a DepthID.
                Dictionary<string, object> sampleNumbers = new Dictionary<string, object>();
                if (modusEvent.EventSamples.Soil.DepthRefs.DepthRef is List<object>)
				{
					foreach (dynamic EventSample in modusEvent.EventSamples.Soil.DepthRefs.DepthRef)
					{
						sampleNumbers.Add(EventSample.DepthID, EventSample);
					}
				}
				else
				{
					dynamic depthRef = modusEvent.EventSamples.Soil.DepthRefs.DepthRef;
					sampleNumbers.Add(depthRef.DepthID, depthRef);
				}


				if (modusEvent.EventSamples.Soil.SoilSample is List<object>)
				{
					foreach (dynamic sample in modusEvent.EventSamples.Soil.SoilSample)
					{
						// The first failing sample stops the loop, but tests added from earlier
						// samples stay in soilTests.
						if (!TryImportSoilSample(dbinfo, clientDeviceUser, importFileName, reportDateUTC, importDescription, useForNYear, sample, sampleNumbers, statusMessages, out List<SoilTest> sampleTests))
						{
							success = false;
							break;
						}
						else
						{
							foreach (SoilTest test in sampleTests)
								soilTests.Add(test);
						}
					}
				}
				else
				{
					if (!TryImportSoilSample(dbinfo, clientDeviceUser, importFileName, reportDateUTC, importDescription, useForNYear, modusEvent.EventSamples.Soil.SoilSample, sampleNumbers, statusMessages, out List<SoilTest> sampleTests))
					{
						success = false;
					}
					else
					{
						foreach (SoilTest test in sampleTests)
							soilTests.Add(test);
					}
				}
			}
			return success;
		}
	}
}
