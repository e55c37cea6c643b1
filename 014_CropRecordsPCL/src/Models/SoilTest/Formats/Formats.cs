/*
 * Declares three soil-test import formats. Each one maps the column headers of a lab's CSV export
 * onto SoilTestDBColumn targets, and columns the program does not keep are mapped to NotImported.
 * SoilTestFormat_Element and SoilTestFormat_Element2 also assign a PreProcess delegate that
 * rewrites the raw file lines. The first folds two header rows into one header of "name|unit"
 * labels. The second checks for one exact header; when it matches, it has Element2CSVLoader group
 * the rows per sample and writes them back out as one flat CSV row per sample.
 * SoilTestFormat_GreatSoilsAgri only declares its column list. The header text each PreProcess
 * emits is the text listed in its class's SetColumnHeaders call, so a change to either side needs
 * the same change on the other.
 */
using CropRecordsPCL.Models.SoilTest.Formats.Element2;

namespace CropRecordsPCL.Models.SoilTest.Formats;

/// <summary>
/// Handles an export whose header is split over two rows: a row of group names (for example
/// "Nitrate - N") with blank cells under wide groups, then a row of units (for example "ppm").
/// PreProcess turns these into single labels such as "Nitrate - N|ppm", and those are the names the
/// column list below is written against.
/// </summary>
public class SoilTestFormat_Element : SoilTestFormat
{
    /// <summary>
    /// The flags and the column list are set on each new instance, and PreProcessInput is bound to
    /// this instance's private PreProcess method.
    /// </summary>
    public SoilTestFormat_Element()
    {
        ImportType = "Element";
        ExactNumberOfColumns = true;
        ContainsComments = false;
        // No units line is declared because PreProcess has already merged the unit row into the
        // header, leaving one header line above the data.
        UnitsLineCount = 0;

        // Without this delegate the two-row header would reach the column list unmerged, and
        // labels such as "Calcium (Ca)|ppm" would never appear.
        PreProcessInput = PreProcess;

        // Labels containing "|" are group and unit joined by MergeHeaderLines. Odd pairs such as
        // "Clay|Crop", "Goal|Yield", "pH|ppm" or "Buffer pH|T/ac" come from FillHeaderValuesRight
        // copying the last non-blank cell rightward in each row. For example, a top-row "Clay"
        // spills over the blank cells to its right, so the unit-row cell "Crop" beneath one of
        // them becomes "Clay|Crop". Numbered suffixes such as "N2" or "Yield2" are kept exactly as
        // written here.
        SetColumnHeaders(new SoilTestFormatColumnHeader[]
        {
            new SoilTestFormatColumnHeader("Lot Id",                     SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Client Name",                SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Element Sample Id",          SoilTestDBColumn.LabNumber),
            new SoilTestFormatColumnHeader("Date Received",              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Report Id",                  SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Date Reported",              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Agreement Id",               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Project Name",               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Grower Name",                SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Client Sample Id",           SoilTestDBColumn.SampleName),
            new SoilTestFormatColumnHeader("Field Id",                   SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Acres",                      SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Quarter",                    SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Section",                    SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Township",                   SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Range",                      SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Meridian",                   SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Previous Crop",              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Sample Depth",               SoilTestDBColumn.SampleDepth),
            new SoilTestFormatColumnHeader("Irrigated",                  SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Residue Management",         SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Nitrate - N|ppm",            SoilTestDBColumn.NO3_UNK_ppm),
            new SoilTestFormatColumnHeader("Nitrate - N|Total lbs/ac",   SoilTestDBColumn.NO3_UNK_lbs),
            new SoilTestFormatColumnHeader("Nitrate - N|Estimated lbs/ac", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Phosphorous - P|ppm",        SoilTestDBColumn.P_Kelowna_ppm),
            new SoilTestFormatColumnHeader("Phosphorous - P|Total lbs/ac", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Phosphorous - P|Estimated lbs/ac", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Potassium - K|ppm",          SoilTestDBColumn.K_UNK_ppm),
            new SoilTestFormatColumnHeader("Potassium - K|Total lbs/ac", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Potassium - K|Estimated lbs/ac", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Sulphur - S|ppm",            SoilTestDBColumn.S_UNK_ppm),
            new SoilTestFormatColumnHeader("Sulphur - S|Total lbs/ac",   SoilTestDBColumn.S_UNK_lbs),
            new SoilTestFormatColumnHeader("Sulphur - S|Estimated lbs/ac", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Calcium (Ca)|ppm",           SoilTestDBColumn.Ca_UNK_ppm),
            new SoilTestFormatColumnHeader("Magnesium (Mg)|ppm",         SoilTestDBColumn.Mg_UNK_ppm),
            new SoilTestFormatColumnHeader("Iron (Fe)|ppm",              SoilTestDBColumn.Fe_UNK_ppm),
            new SoilTestFormatColumnHeader("Copper (Cu)|ppm",            SoilTestDBColumn.Cu_UNK_ppm),
            new SoilTestFormatColumnHeader("Zinc (Zn)|ppm",              SoilTestDBColumn.Zn_UNK_ppm),
            new SoilTestFormatColumnHeader("Boron (B)|ppm",              SoilTestDBColumn.B_UNK_ppm),
            new SoilTestFormatColumnHeader("Manganese (Mn)|ppm",         SoilTestDBColumn.Mn_UNK_ppm),
            new SoilTestFormatColumnHeader("Chloride (Cl)|ppm",          SoilTestDBColumn.Cl_UNK_ppm),
            new SoilTestFormatColumnHeader("pH|ppm",                     SoilTestDBColumn.pH_1to1Water_pH),
            new SoilTestFormatColumnHeader("EC|dS/m",                    SoilTestDBColumn.EC_UNK_UNK),
            new SoilTestFormatColumnHeader("OM|%",                       SoilTestDBColumn.OM_UNK_Percent),
            new SoilTestFormatColumnHeader("BS|%",                       SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("CEC|meq/100g",               SoilTestDBColumn.CEC_UNK_meq),
            new SoilTestFormatColumnHeader("Ca|%",                       SoilTestDBColumn.BaseSatCa_UNK_Percent),
            new SoilTestFormatColumnHeader("Mg|%",                       SoilTestDBColumn.BaseSatMg_UNK_Percent),
            new SoilTestFormatColumnHeader("Na|%",                       SoilTestDBColumn.BaseSatNa_UNK_Percent),
            new SoilTestFormatColumnHeader("Na|ppm",                     SoilTestDBColumn.Na_UNK_ppm),
            new SoilTestFormatColumnHeader("K|%",                        SoilTestDBColumn.BaseSatK_UNK_Percent),
            new SoilTestFormatColumnHeader("TEC|meq/100g",               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Ammonium|ppm",               SoilTestDBColumn.NH4_UNK_ppm),
            new SoilTestFormatColumnHeader("Lime|T/ac",                  SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Buffer pH|T/ac",             SoilTestDBColumn.pH_Buffer_pH),
            new SoilTestFormatColumnHeader("Est N Release|ppm",          SoilTestDBColumn.EstNRelease_UNK_UNK),
            new SoilTestFormatColumnHeader("Hand Texture|ppm",           SoilTestDBColumn.Texture_UNK_Class),
            new SoilTestFormatColumnHeader("Sand|%",                     SoilTestDBColumn.Sand_UNK_Percent),
            new SoilTestFormatColumnHeader("Silt|%",                     SoilTestDBColumn.Silt_UNK_Percent),
            new SoilTestFormatColumnHeader("Clay|%",                     SoilTestDBColumn.Clay_UNK_Percent),
            new SoilTestFormatColumnHeader("Clay|Crop",                  SoilTestDBColumn.Crop),
            new SoilTestFormatColumnHeader("Clay|Uom",                   SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Goal|Yield",                 SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|N", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|P", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|K", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|S", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Average|Yield",              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|N2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|P2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|K2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|S2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Excellent|Yield",            SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|N3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|P3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|K3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|S3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|Yield", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|N", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|P", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|K", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|S", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Fe", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Cu", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Zn", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|B", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Mn", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Crop", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Uom", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Goal|Yield2",                SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|N4", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|P4", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|K4", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|S4", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Average|Yield2",             SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|N5", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|P5", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|K5", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|S5", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Excellent|Yield2",           SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|N6", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|P6", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|K6", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec To be Added (lbs/ac)|S6", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|Yield2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|N2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|P2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|K2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Removal Rate (seed/total)|S2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Fe2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Cu2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Zn2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|B2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Micro-nutrient to be added (lbs/ac)|Mn2", SoilTestDBColumn.NotImported)

        });
    }

    /// <summary>
    /// Expects the first header row at index 1, the unit row at index 2 and data from index 3 on;
    /// whatever is at index 0 is dropped. The result is the merged header followed by the untouched
    /// data lines.
    /// </summary>
    private List<string> PreProcess(List<string> importFileLines)
    {
        // Stays empty unless the input has more than three lines, so a file with only header lines
        // and no data comes back as an empty list.
        List<string> preProcessLines = [];

        // With four or more lines, indexes 1 and 2 are read as header rows and index 3 onward as
        // data. For example, a 10-line file yields 1 header plus 7 data lines.
        if (importFileLines.Count > 3)
        {
            // Holds the two header rows after blank cells have been filled, in file order: group
            // row first, then unit row. MergeHeaderLines relies on that order to put the group
            // before the "|".
            List<string> filledHeaderLines = [];

            // Fix the columns in the two header lines to fill in units to the right
            for (int i = 1; i < 3; i++)
            {
                string line = importFileLines[i];
                // The quoted label carries a comma inside it. FillHeaderValuesRight rejoins cells
                // with plain commas and no quoting, so without this replace the label would come
                // back as two cells. The replacement text is also the exact prefix used by the
                // "Micro-nutrient to be added (lbs/ac)|..." entries in the column list.
                line = line.Replace("\"Micro-nutrient, to be added (lbs/ac)\"", "Micro-nutrient to be added (lbs/ac)");
                // Each row is filled on its own, so a blank group cell takes the group to its left
                // and a blank unit cell takes the unit to its left.
                filledHeaderLines.Add(FillHeaderValuesRight(line));
            }

            // Merge them into one header line with each unit column separated by |
            string headerLine = MergeHeaderLines(filledHeaderLines);
            // The merged header becomes the only header line in the output, ahead of every data
            // line.
            preProcessLines.Add(headerLine);

            // Add the rest of the lines
            for (int i = 3; i < importFileLines.Count; i++)
            {
                // Data lines are copied as-is; only the header is rewritten.
                preProcessLines.Add(importFileLines[i]);
            }
        }

        return preProcessLines;
    }

    /// <summary>
    /// Carries each non-blank cell rightward over the blank cells that follow it. For example,
    /// cells "Nitrate - N", "", "" become "Nitrate - N", "Nitrate - N", "Nitrate - N". Blank cells
    /// before the first value stay blank.
    /// </summary>
    private string FillHeaderValuesRight(string headerLine)
    {
        // Split the header line into columns
        List<string> columns = CsvParsingHelper.SplitColumnHeaders(headerLine);

        // Iterate through the columns and fill empty values with the last non-empty value
        string lastValue = string.Empty;
        for (int i = 0; i < columns.Count; i++)
        {
            // A cell counts as blank when it is empty or only whitespace. A blank cell is filled
            // only when the previous cell has real text, so leading blanks are never filled.
            if (string.IsNullOrWhiteSpace(columns[i]) && !string.IsNullOrWhiteSpace(lastValue))
            {
                columns[i] = lastValue;
            }
            // lastValue follows the possibly filled cell, so one value spreads over any number of
            // consecutive blanks, not just the next one.
            lastValue = columns[i];
        }

        // Join the columns back into a header line
        return string.Join(",", columns);
    }

    /// <summary>
    /// Zips the rows cell by cell into "row1|row2" labels. For example, "Potassium - K" over "ppm"
    /// gives "Potassium - K|ppm". When the first row's cell is empty, no separator is written, so
    /// "" over "Lot Id" gives just "Lot Id".
    /// </summary>
    private string MergeHeaderLines(List<string> headerLines)
    {
        // Split the header lines into columns
        List<List<string>> headerColumns = [];
        foreach (string line in headerLines)
        {
            // Each row is split again with the same helper that FillHeaderValuesRight used, so
            // cell positions match between the two rows.
            List<string> columns = CsvParsingHelper.SplitColumnHeaders(line);
            headerColumns.Add(columns);
        }

        // Merge the header columns
        List<string> mergedColumns = [];
        // The widest row sets the number of merged columns, so a shorter row only contributes
        // cells up to its own length.
        for (int i = 0; i < headerColumns.Max(x => x.Count); i++)
        {
            // The separator test is on the text built so far, not on a position. An empty cell in
            // the first row therefore adds nothing and causes no leading "|".
            string mergedColumn = string.Empty;
            foreach (List<string> columns in headerColumns)
            {
                // Skips rows that have no cell at this index, so unequal row lengths do not throw.
                if (i < columns.Count)
                {
                    if (!string.IsNullOrEmpty(mergedColumn))
                    {
                        // Added before every cell after the first non-empty one. A non-empty top
                        // cell over an empty unit cell therefore gives a trailing "|", as in "Lot
                        // Id|".
                        mergedColumn += "|";
                    }
                    mergedColumn += columns[i];
                }
            }
            // Merged labels are kept in column order, so position i in the merged header lines up
            // with position i in every data line.
            mergedColumns.Add(mergedColumn);
        }

        // Join the merged columns into a header line
        return string.Join(",", mergedColumns);
    }
}


/// <summary>
/// Handles an export whose header must match one fixed text exactly. PreProcess turns it into one
/// row per sample with named result columns. The column list below names the Element2Sample
/// properties that the rebuilt header uses, not the raw file's headers.
/// </summary>
public class SoilTestFormat_Element2 : SoilTestFormat
{
    public SoilTestFormat_Element2()
    {
        ImportType = "Element 2";
        ExactNumberOfColumns = true;
        ContainsComments = false;
        UnitsLineCount = 0;
        // The delegate does the whole reshaping; the column list only ever sees the rebuilt header
        // and rows.
        PreProcessInput = PreProcess;

        // These are the columns in the new CSV File
        SetColumnHeaders(new SoilTestFormatColumnHeader[]
        {
            new SoilTestFormatColumnHeader("ReportId",                   SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("SampleId",                   SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("SiteId",                     SoilTestDBColumn.SampleName),

            new SoilTestFormatColumnHeader("BaseSaturation_Percentage",  SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Boron_PPM",                  SoilTestDBColumn.B_UNK_ppm),
            new SoilTestFormatColumnHeader("Calcium_PPM",                SoilTestDBColumn.Ca_UNK_ppm),
            new SoilTestFormatColumnHeader("Calcium_Percentage",         SoilTestDBColumn.BaseSatCa_UNK_Percent),
            new SoilTestFormatColumnHeader("CEC_MeqPer100g",             SoilTestDBColumn.CEC_UNK_meq),
            new SoilTestFormatColumnHeader("Chloride_MgPerKg",           SoilTestDBColumn.Cl_UNK_ppm),
            new SoilTestFormatColumnHeader("Copper_PPM",                 SoilTestDBColumn.Cu_UNK_ppm),
            new SoilTestFormatColumnHeader("ElectricalConductivity_dSPerM", SoilTestDBColumn.EC_UNK_UNK),
            new SoilTestFormatColumnHeader("Iron_PPM",                   SoilTestDBColumn.Fe_UNK_ppm),
            new SoilTestFormatColumnHeader("K_MgRatio",                  SoilTestDBColumn.KtoMg_UNK_Ratio),
            new SoilTestFormatColumnHeader("Magnesium_PPM",              SoilTestDBColumn.Mg_UNK_ppm),
            new SoilTestFormatColumnHeader("Magnesium_Percentage",       SoilTestDBColumn.BaseSatMg_UNK_Percent),
            new SoilTestFormatColumnHeader("Manganese_PPM",              SoilTestDBColumn.Mn_UNK_ppm),
            new SoilTestFormatColumnHeader("Nitrate_N_PPM",              SoilTestDBColumn.NO3_UNK_ppm),
            new SoilTestFormatColumnHeader("OrganicMatter_Percentage",   SoilTestDBColumn.OM_UNK_Percent),
            new SoilTestFormatColumnHeader("pH",                         SoilTestDBColumn.pH_1to1Water_pH),
            new SoilTestFormatColumnHeader("Phosphorus_PPM",             SoilTestDBColumn.P_Kelowna_ppm),
            new SoilTestFormatColumnHeader("Potassium_PPM",              SoilTestDBColumn.K_UNK_ppm),
            new SoilTestFormatColumnHeader("Potassium_Percentage",       SoilTestDBColumn.BaseSatK_UNK_Percent),
            new SoilTestFormatColumnHeader("Sodium_PPM",                 SoilTestDBColumn.Na_UNK_ppm),
            new SoilTestFormatColumnHeader("Sodium_Percentage",          SoilTestDBColumn.BaseSatNa_UNK_Percent),
            new SoilTestFormatColumnHeader("Sulfate_S_PPM",              SoilTestDBColumn.S_UNK_ppm),
            new SoilTestFormatColumnHeader("TEC_MeqPer100g",             SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Zinc_PPM",                   SoilTestDBColumn.Zn_UNK_ppm),

            new SoilTestFormatColumnHeader("ElectricalConductivity_dSPerM_Subsoil", SoilTestDBColumn.EC_UNK_UNK__Subsoil),
            new SoilTestFormatColumnHeader("Nitrate_N_PPM_Subsoil",      SoilTestDBColumn.NO3_UNK_ppm__6to24in),
            new SoilTestFormatColumnHeader("pH_Subsoil",                 SoilTestDBColumn.pH_1to1Water_pH__Subsoil),
            new SoilTestFormatColumnHeader("Sulfate_S_PPM_Subsoil",      SoilTestDBColumn.S_UNK_ppm__Subsoil)

        });
    }

    private List<string> PreProcess(List<string> importFileLines)
    {
        // Check if the header line is what we expect
        List<string> headers = CsvParsingHelper.SplitColumnHeaders(importFileLines[0]);

        // The expected raw header includes ParameterName, Unit, DetectionLimit, Result and
        // ResultText columns, and no per-nutrient columns. The nutrient columns in the output come
        // from Element2Sample properties filled by the loader.
        string exampleHeader =
            "ReportId,LabNumber,LotReferenceNumber,SampleID,ClientProjectNumber,ProjectName,ProjectLocation,ProjectLegalLocation,ProjectPO,ProjectAcctCode,SampleLocation,DateSampled,SamplingMethod,SampledBy,SamplingCompany,SiteID,SampleDescription,SampledDate,SampledTime,SampleDepth,DepthUOM,LegalLocation,Description2,CompletedDate,Matrix,ReportResultsGroup,Method,ParameterName,ParameterDescription,Unit,DetectionLimit,Result,ResultText";

        // The split cells are rejoined with plain commas before the compare. Any change in order,
        // spelling or case, or any added or missing column, makes the lines pass through unchanged
        // for the column list to deal with as they are.
        if (string.Join(",", headers) != exampleHeader)
        {
            // Something changed causing this to be the wrong format
            return importFileLines;
        }

        // Let's convert this horrible format into a format that we can import
        CropRecordsPCL.Models.SoilTest.Formats.Element2.Element2CSVLoader loader = new();
        // Samples are keyed by reference number and site id, so all raw rows sharing that pair
        // become one Element2Sample and one output row.
        Dictionary<(string ReferenceNo, string SiteId), Element2Sample> samples = loader.LoadCSV(importFileLines);

        // Convert the values back into CSV, and return it.
        List<string> newImportLines = [];

        // Add the header line
        string header = "";
        // The header is the list of Element2Sample property names from TypeDescriptor, in the
        // order it reports them. These are the names the constructor's column list matches.
        foreach (System.ComponentModel.PropertyDescriptor descriptor in System.ComponentModel.TypeDescriptor.GetProperties(new Element2Sample()))
        {
            string name = descriptor.Name;
            header += name + ",";
        }
        // Drops the trailing comma left by the loop, so "ReportId,SampleId," becomes
        // "ReportId,SampleId".
        header = header.Remove(header.Length - 1);

        // The rebuilt header is the only header line; no line is dropped or skipped ahead of the
        // data.
        newImportLines.Add(header);

        // Add the rows
        foreach (Element2Sample sample in samples.Values)
        {
            // Values are written in a fixed order that mirrors the constructor's column list,
            // while the header comes from reflection. A property added to, removed from or
            // reordered in Element2Sample needs this line changed to match, or values will sit
            // under the wrong header. Each value is formatted by plain string interpolation.
            string line =

                $"{sample.ReportId}," +
                $"{sample.SampleId}," +
                $"{sample.SiteId}," +
                $"{sample.BaseSaturation_Percentage}," +
                $"{sample.Boron_PPM}," +
                $"{sample.Calcium_PPM}," +
                $"{sample.Calcium_Percentage}," +
                $"{sample.CEC_MeqPer100g}," +
                $"{sample.Chloride_MgPerKg}," +
                $"{sample.Copper_PPM}," +
                $"{sample.ElectricalConductivity_dSPerM}," +
                $"{sample.Iron_PPM}," +
                $"{sample.K_MgRatio}," +
                $"{sample.Magnesium_PPM}," +
                $"{sample.Magnesium_Percentage}," +
                $"{sample.Manganese_PPM}," +
                $"{sample.Nitrate_N_PPM}," +
                $"{sample.OrganicMatter_Percentage}," +
                $"{sample.pH}," +
                $"{sample.Phosphorus_PPM}," +
                $"{sample.Potassium_PPM}," +
                $"{sample.Potassium_Percentage}," +
                $"{sample.Sodium_PPM}," +
                $"{sample.Sodium_Percentage}," +
                $"{sample.Sulfate_S_PPM}," +
                $"{sample.TEC_MeqPer100g}," +
                $"{sample.Zinc_PPM}," +
                $"{sample.ElectricalConductivity_dSPerM_Subsoil}," +
                $"{sample.Nitrate_N_PPM_Subsoil}," +
                $"{sample.pH_Subsoil}," +
                $"{sample.Sulfate_S_PPM_Subsoil}";

            newImportLines.Add(line);
        }

        // The returned list holds one header plus one line per grouped sample, however many raw
        // rows the file had.
        return newImportLines;
    }
}

/// <summary>
/// Represents the logic for parsing soil tests from Great Soils Agri.
/// </summary>
public class SoilTestFormat_GreatSoilsAgri : SoilTestFormat
{
    /// <summary>
    /// Only the import type and column list are set. Column-count, comment and units settings are
    /// left as the base class has them, and no PreProcess is assigned, so lines reach the column
    /// list as read.
    /// </summary>
    public SoilTestFormat_GreatSoilsAgri()
    {
        ImportType = "Great Soils Agri";

        // Most nutrients appear twice: a kg/ha column mapped to a __CustomLogic target and a ppm
        // column mapped to the plain ppm target. "Date Reported" is what fills SamplingDate, and
        // "Sample Description #1" is what fills SampleName.
        SetColumnHeaders(new SoilTestFormatColumnHeader[]
        {
            new SoilTestFormatColumnHeader("File Number",                      SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Client Name",                      SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Client Address #1",                SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Client Address #2",                SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Client City",                      SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Client State/Province",            SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Client Postal Code",               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Consultant Number",                SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Consultant Name",                  SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Date Reported",                    SoilTestDBColumn.SamplingDate),
            new SoilTestFormatColumnHeader("Sample Location",                  SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Sample Description #1",           SoilTestDBColumn.SampleName),
            new SoilTestFormatColumnHeader("Sample Description #2",           SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Lab Number",                       SoilTestDBColumn.LabNumber),
            new SoilTestFormatColumnHeader("Sampling Depth",                   SoilTestDBColumn.SampleDepth),
            new SoilTestFormatColumnHeader("Total Exchange Capacity (ME/100 g)", SoilTestDBColumn.CEC_UNK_meq),
            new SoilTestFormatColumnHeader("SMP Buffer",                       SoilTestDBColumn.pH_Buffer_pH),
            new SoilTestFormatColumnHeader("pH",                               SoilTestDBColumn.pH_1to1Water_pH),
            new SoilTestFormatColumnHeader("Organic Matter (%)",               SoilTestDBColumn.OM_UNK_Percent),
            new SoilTestFormatColumnHeader("Estimated Nitrogen Release (kg/ha)", SoilTestDBColumn.EstNRelease_UNK_UNK),
            new SoilTestFormatColumnHeader("Soluble Sulfur (ppm)",             SoilTestDBColumn.S_UNK_ppm),
            new SoilTestFormatColumnHeader("Easily Extractable Phosphorous (kg/ha as P2O5)", SoilTestDBColumn.P_Mehlich3_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Easily Extractable Phosphorous (ppm)", SoilTestDBColumn.TotalP_UNK_ppm),
            new SoilTestFormatColumnHeader("Bray II Phosphorous (kg/ha as P2O5)", SoilTestDBColumn.P_Bray2_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Bray II Phosphorous (ppm)",        SoilTestDBColumn.P_Bray2_ppm),
            new SoilTestFormatColumnHeader("Olsen Phosphorous (kg/ha as P2O5)", SoilTestDBColumn.P_Olsen_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Olsen Phosphorous (ppm)",         SoilTestDBColumn.P_Olsen_ppm),
            new SoilTestFormatColumnHeader("Calcium (kg/ha)",                 SoilTestDBColumn.Ca_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Calcium (ppm)",                   SoilTestDBColumn.Ca_UNK_ppm),
            new SoilTestFormatColumnHeader("Magnesium (kg/ha)",                SoilTestDBColumn.Mg_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Magnesium (ppm)",                  SoilTestDBColumn.Mg_UNK_ppm),
            new SoilTestFormatColumnHeader("Potassium (kg/ha)",                SoilTestDBColumn.K_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Potassium (ppm)",                  SoilTestDBColumn.K_UNK_ppm),
            new SoilTestFormatColumnHeader("Sodium (kg/ha)",                   SoilTestDBColumn.Na_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Sodium (ppm)",                     SoilTestDBColumn.Na_UNK_ppm),
            new SoilTestFormatColumnHeader("Calcium (%)",                      SoilTestDBColumn.BaseSatCa_UNK_Percent),
            new SoilTestFormatColumnHeader("Magnesium (%)",                    SoilTestDBColumn.BaseSatMg_UNK_Percent),
            new SoilTestFormatColumnHeader("Potassium (%)",                    SoilTestDBColumn.BaseSatK_UNK_Percent),
            new SoilTestFormatColumnHeader("Sodium (%)",                        SoilTestDBColumn.BaseSatNa_UNK_Percent),
            new SoilTestFormatColumnHeader("Other Bases (%)",                    SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Hydrogen (%)",                      SoilTestDBColumn.BaseSatH_UNK_Percent),
            new SoilTestFormatColumnHeader("Boron (ppm)",                       SoilTestDBColumn.B_UNK_ppm),
            new SoilTestFormatColumnHeader("Iron (ppm)",                        SoilTestDBColumn.Fe_UNK_ppm),
            new SoilTestFormatColumnHeader("Manganese (ppm)",                   SoilTestDBColumn.Mn_UNK_ppm),
            new SoilTestFormatColumnHeader("Copper (ppm)",                      SoilTestDBColumn.Cu_UNK_ppm),
            new SoilTestFormatColumnHeader("Zinc (ppm)",                        SoilTestDBColumn.Zn_UNK_ppm),
            new SoilTestFormatColumnHeader("Aluminum (ppm)",                     SoilTestDBColumn.Al_UNK_ppm),
            new SoilTestFormatColumnHeader("MgAanb",                             SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("CaAanb",                             SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Mag_mg_kg",                           SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Gips1",                               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Gips2",                               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec_Nprs",                            SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec_Pprs",                            SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Rec_Kprs",                            SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("P_rec_min",                           SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("K_rec",                               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("B_rec",                               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Mn_rec",                              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Cu_rec",                              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Zn_rec",                              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Fe_rec",                              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Ckg_rec",                             SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Digtheid",                            SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Diepte",                              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Ca%Ideaal",                           SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Mg%Ideaal",                           SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("K%Ideaal",                            SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Na%Ideaal",                           SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("OB%Ideaal",                           SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("H%Ideaal",                            SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Gewas",                               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Klei % Geskat",                       SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Gewas_vorige",                        SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("P_rec_ideaal",                        SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("S_rec",                               SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("K_rec2",                              SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Ampli Mag",                           SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Ampli Cal1",                          SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Ampli Cal2",                          SoilTestDBColumn.NotImported)
        });
    }
}
