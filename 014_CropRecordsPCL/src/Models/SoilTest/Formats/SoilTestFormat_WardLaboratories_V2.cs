/*
 * Defines the Ward Laboratories V2 soil test CSV layout: a map from each header to a
 * SoilTestDBColumn, plus a preprocessing step assigned to PreProcessInput. That step always writes
 * the header with an extra Sample Depth column. SamplesHaveDepths then checks that every non-empty
 * sample ID ends in T or B and that each base ID has both. Only then does AddSampleDepthValues
 * strip the suffix and set the depth from SwatConstants; otherwise each data row just gets an
 * empty trailing field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Models.SoilTest.Formats;

public class SoilTestFormat_WardLaboratories_V2 : SoilTestFormat
{
    /// <summary>
    /// Used both as a header in the map and as the exact string PreProcess searches for in the
    /// first line, so the two stay in step.
    /// </summary>
    private const string sampleIdColumnName = "Sample ID 1";
    private const string sampleDepthColumnName = "Sample Depth";

    /// <summary>
    /// One-letter suffixes on Sample ID 1 that mark the top and bottom depth. The tests are
    /// case-sensitive, so a lowercase t or b is not recognised and blocks the whole rewrite.
    /// </summary>
    private const string topDepthSampleIdSuffix = "T";
    private const string bottomDepthSampleIdSuffix = "B";

    public SoilTestFormat_WardLaboratories_V2()
    {
        ImportType = "WardLaboratoriesV2";
        PreProcessInput = (importFileLines) => PreProcess(importFileLines);
        // Sample Depth is the name PreProcess appends to the first line, so the last entry matches
        // a column added during preprocessing.
        SetColumnHeaders([
            new SoilTestFormatColumnHeader("Customer No", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("First Name", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Last Name", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Company", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Address 1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Address 2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("City", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("State", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Zip", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Date Received", SoilTestDBColumn.SamplingDate),
            new SoilTestFormatColumnHeader("Date Reported", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Lab No", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Results For", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader(sampleIdColumnName, SoilTestDBColumn.SampleName),
            new SoilTestFormatColumnHeader("Sample ID 2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Soil pH 1:1", SoilTestDBColumn.pH_1to1Water_pH),
            new SoilTestFormatColumnHeader("Nitrate-N KCl", SoilTestDBColumn.NO3_UNK_ppm),
            new SoilTestFormatColumnHeader("Nitrate Lbs/Acre", SoilTestDBColumn.NO3_UNK_lbs),
            new SoilTestFormatColumnHeader("BpH Modified WDRF", SoilTestDBColumn.pH_Woodruff_pH),
            new SoilTestFormatColumnHeader("Soluble Salts 1:1 mmho/cm", SoilTestDBColumn.EC_UNK_UNK),
            new SoilTestFormatColumnHeader("Potassium NH4OAc ppm K", SoilTestDBColumn.K_UNK_ppm),
            new SoilTestFormatColumnHeader("Calcium NH4OAc ppm Ca", SoilTestDBColumn.Ca_UNK_ppm),
            new SoilTestFormatColumnHeader("Magnesium NH4OAc ppm Mg", SoilTestDBColumn.Mg_UNK_ppm),
            new SoilTestFormatColumnHeader("Sodium NH4OAc ppm Na", SoilTestDBColumn.Na_UNK_ppm),
            new SoilTestFormatColumnHeader("Sum of Cations me/100g", SoilTestDBColumn.CEC_UNK_meq),
            new SoilTestFormatColumnHeader("H Saturation %", SoilTestDBColumn.BaseSatH_UNK_Percent),
            new SoilTestFormatColumnHeader("K Saturation %", SoilTestDBColumn.BaseSatK_UNK_Percent),
            new SoilTestFormatColumnHeader("Ca Saturation %", SoilTestDBColumn.BaseSatCa_UNK_Percent),
            new SoilTestFormatColumnHeader("Mg Saturation %", SoilTestDBColumn.BaseSatMg_UNK_Percent),
            new SoilTestFormatColumnHeader("Na Saturation %", SoilTestDBColumn.BaseSatNa_UNK_Percent),
            new SoilTestFormatColumnHeader("Organic Matter LOI %", SoilTestDBColumn.OM_UNK_Percent),
            new SoilTestFormatColumnHeader("Sulfate M-3 ppm S", SoilTestDBColumn.S_UNK_ppm),
            new SoilTestFormatColumnHeader("Boron DTPA/Sorb. ppm B", SoilTestDBColumn.B_UNK_ppm),
            new SoilTestFormatColumnHeader("Zinc DTPA/Sorb. ppm Zn", SoilTestDBColumn.Zn_UNK_ppm),
            new SoilTestFormatColumnHeader("Iron DTPA/Sorb. ppm Fe", SoilTestDBColumn.Fe_UNK_ppm),
            new SoilTestFormatColumnHeader("Manganese DTPA/Sorb. ppm Mn", SoilTestDBColumn.Mn_UNK_ppm),
            new SoilTestFormatColumnHeader("Copper DTPA/Sorb. ppm Cu", SoilTestDBColumn.Cu_UNK_ppm),
            new SoilTestFormatColumnHeader("Phosphorus Olsen P ppm P", SoilTestDBColumn.P_Olsen_ppm),
            new SoilTestFormatColumnHeader(sampleDepthColumnName, SoilTestDBColumn.SampleDepth),

        ]);
    }

    /// <summary>
    /// Always emits the header with "Sample Depth" appended. When the sample ID header is found and
    /// every row passes the SamplesHaveDepths check, the data rows get their depth from the suffix;
    /// otherwise they are copied unchanged with an empty depth.
    /// </summary>
    private List<string> PreProcess(List<string> importFileLines)
    {
        var result = new List<string>();
        // The header goes into result first so the output keeps it at index 0. The returned array
        // is the unchanged header split on plain commas, used only for the lookup below.
        var headerArray = AddSampleDepthHeader(importFileLines, result);

        // Array.IndexOf does an exact, case-sensitive match; a header that differs in spacing or
        // case gives -1, and the rows are left as they are.
        var indexOfSampleId = Array.IndexOf(headerArray, sampleIdColumnName);

        // The rewrite is all or nothing. Either every data row gets a depth and a trimmed ID, or
        // every row is kept as it is, with an empty depth.
        if (indexOfSampleId != -1 && SamplesHaveDepths(importFileLines, indexOfSampleId))
        {
            AddSampleDepthValues(importFileLines, indexOfSampleId, result);
        }
        else
        {
            // Appending a comma gives each row an empty last field under the new header; for
            // example, "A,B" becomes "A,B,".
            result.AddRange(importFileLines.Skip(1).Select(line => line + ","));
        }

        return result;
    }

    private static void AddSampleDepthValues(List<string> importFileLines, int sampleIdIndex, List<string> result)
    {
        foreach (var line in importFileLines.Skip(1))
        {
            // Commas inside double quotes do not split, so a quoted field keeps later columns in place.
            var columns = Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
            // A row with fewer columns than the header position of the sample ID gets an empty ID.
            var sampleId = sampleIdIndex < columns.Length ? columns[sampleIdIndex] : string.Empty;
            string mappedSampleDepth = string.Empty;

            // Example: "North7T" becomes ID "North7" with the Standard depth, and "North7B"
            // becomes "North7" with the SubSoil depth. A row with an empty ID, which
            // SamplesHaveDepths skips, matches neither and keeps its empty ID and empty depth.
            if (sampleId.EndsWith(topDepthSampleIdSuffix))
            {
                mappedSampleDepth = SwatConstants.SoilTests.Depths.Standard;
                sampleId = TrimSampleSuffix(sampleId);
            }
            else if (sampleId.EndsWith(bottomDepthSampleIdSuffix))
            {
                mappedSampleDepth = SwatConstants.SoilTests.Depths.SubSoil;
                sampleId = TrimSampleSuffix(sampleId);
            }

            // The depth goes on the end, matching the header. The ID is written back only when the
            // row had that column, and the row is rejoined with commas, so quoted fields keep
            // their quotes.
            var newRowData = columns.Append(mappedSampleDepth).ToList();
            if (sampleIdIndex < columns.Length) newRowData[sampleIdIndex] = sampleId;
            result.Add(string.Join(',', newRowData));
        }
    }

    /// <summary>
    /// Every call comes right after an EndsWith test on a one-letter suffix, so the ID has at least
    /// one character when it is trimmed.
    /// </summary>
    private static string TrimSampleSuffix(string sampleId)
    {
        return sampleId[..^1]; //trim the last character which is the suffix
    }

    /// <summary>
    /// Returns true only when every data row with a non-empty ID ends in T or B and each trimmed ID
    /// appears with both suffixes. Example: IDs 5T, 5B and 6T collect 5 and 6, but 6 has no bottom
    /// row, so the result is false; 5T and 5B alone give true.
    /// </summary>
    private static bool SamplesHaveDepths(List<string> importFileLines, int sampleIdIndex)
    {
        var allSampledIds = new HashSet<string>();
        var sampleIdsWithTopDepth = new HashSet<string>();
        var sampleIdsWithBottomDepth = new HashSet<string>();

        foreach (var line in importFileLines.Skip(1))
        {
            // Splits only on commas followed by an even number of double quotes to the end of the
            // line, that is, commas outside quoted fields.
            var columns = Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
            var sampleId = sampleIdIndex < columns.Length ? columns[sampleIdIndex] : string.Empty;
            if (string.IsNullOrEmpty(sampleId)) { continue; }

            if (sampleId.EndsWith(topDepthSampleIdSuffix))
            {
                var trimmedSampleId = TrimSampleSuffix(sampleId);
                allSampledIds.Add(trimmedSampleId);
                sampleIdsWithTopDepth.Add(trimmedSampleId);
                continue;
            }
            if (sampleId.EndsWith(bottomDepthSampleIdSuffix))
            {
                var trimmedSampleId = TrimSampleSuffix(sampleId);
                allSampledIds.Add(trimmedSampleId);
                sampleIdsWithBottomDepth.Add(trimmedSampleId);
                continue;
            }
            return false; //if any of the rows don't have a top or bottom sample suffix then don't do any preprocessing
        }

        //verify that each sample ID has a top and bottom depth
        foreach (var sampleId in allSampledIds)
        {
            if (!sampleIdsWithTopDepth.Contains(sampleId) || !sampleIdsWithBottomDepth.Contains(sampleId))
            {
                return false;
            }
        }

        // An input with no data rows, or with only empty IDs, gathers no IDs and is treated as
        // having no depths.
        return allSampledIds.Count > 0;
    }

    private static string[] AddSampleDepthHeader(List<string> importFileLines,
        List<string> result)
    {
        // First throws InvalidOperationException on an empty list, so PreProcess needs at least
        // the header line.
        var header = importFileLines.First().Split(',');
        var headerWithSampleDepth = header.Append(sampleDepthColumnName);
        result.Add(String.Join(',', headerWithSampleDepth));
        return header;
    }
}
