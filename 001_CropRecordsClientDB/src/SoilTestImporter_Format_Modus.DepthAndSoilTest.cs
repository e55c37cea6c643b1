/*
 * Turns Modus-format soil test data into SoilTest records. A sample's depth is read from a
 * reference lookup and formatted as a label. Its nutrient results are appended to shared column
 * header and value lists. The sample name is then matched and a SoilTest is built from those
 * lists. Failures return false and add a status message.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;


namespace CropRecordsClientDB;

public partial class SoilTestImporter_Format_Modus : ISoilTestImporter_Format_Modus
{

    private string GetSampleDepth(Dictionary<string, dynamic> depthRefs, dynamic depth)
    {
        // Depth references are keyed by the depth's DepthID, so an unknown ID throws rather than
        // returning an empty label.
        dynamic depthRef = depthRefs[depth.DepthID];
        // For example, StartingDepth 0, EndingDepth 6 and DepthUnit "in" give "0-6 in".
        return $"{depthRef.StartingDepth}" + "-" + $"{depthRef.EndingDepth}" + " " + $"{depthRef.DepthUnit}";
    }

    private bool TryAddSoilTest(DBInfo dbinfo, IClientDeviceUser clientDeviceUser, string importFileName, DateTime reportDateUTC, string importDescription, string useForNYear, string sampleName, string sampleDepth,
        List<string> statusMessages, List<SoilTest> soilTests, List<SoilTestFormatColumnHeader> columnHeaders, List<string> columnValues)
    {
        bool returnValue = true;

        if (SoilTestImporter.MatchSampleName(dbinfo, sampleName, out SampleNameMatch match, out string errorMSg))
        {
            string soilTestFormatPrefix = "Modus";
            if (_soilTestImporter.TryCreateSoilTestFromImportData(dbinfo, clientDeviceUser, importFileName, soilTestFormatPrefix, reportDateUTC, importDescription, useForNYear, columnHeaders, columnValues, match, DateTime.Now, out SoilTest soilTest))
            {
                // The depth label is set after creation because the creation call does not receive
                // it.
                soilTest.SampleDepth = sampleDepth;
                soilTests.Add(soilTest);
            }
            else
            {
                returnValue = false;
                statusMessages.Add("Invalid test data");
            }
        }
        else
        {
            returnValue = false;
            statusMessages.Add(errorMSg);
        }
        return returnValue;
    }

    private bool TryImportDepth(dynamic depth, List<SoilTestFormatColumnHeader> columnHeaders, List<string> columnValues)
    {
        bool returnValue = true;

        // NutrientResult is either a list of results or a single result object, and both shapes
        // are handled.
        if (depth.NutrientResults.NutrientResult is List<object>)
        {
            foreach (dynamic nutrientResult in depth.NutrientResults.NutrientResult)
            {
                // Stops at the first failure, and columns added by earlier results stay in the
                // lists.
                returnValue = TryImportNutrientResult(nutrientResult, columnHeaders, columnValues);
                if (!returnValue)
                    break;
            }
        }
        else
        {
            returnValue = TryImportNutrientResult(depth.NutrientResults.NutrientResult, columnHeaders, columnValues);
        }
        return returnValue;
    }
}
