using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.Formats;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded;
using CropRecordsPCL.Models.SoilTest.SoilTest;
using LabFormat = CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models.SoilTestFormat;

namespace JalmeDor.Tests.Core;

/// <summary>
/// Lab files as the soil test import reads them: every layout's pre-processing runs over the
/// file's lines and the first layout whose headers fit is used.
/// </summary>
public class SoilTestFormatTests
{
    [Fact]
    public void WardLaboratoriesFiles_WithACompanyNameHoldingACommaAndAShortFooterRow_GetTheirSampleDepths()
    {
        var v1 = Detect(new SoilTestFormat_WardLaboratories(), "Sample ID", "5");
        Assert.IsType<SoilTestFormat_WardLaboratories>(v1.Format);
        Assert.EndsWith(",0-6 in", v1.ProcessedLines[1]);

        var v2 = Detect(new SoilTestFormat_WardLaboratories_V2(), "Sample ID 1", "5T", "5B");
        Assert.IsType<SoilTestFormat_WardLaboratories_V2>(v2.Format);
        Assert.EndsWith(",Standard", v2.ProcessedLines[1]);
        Assert.EndsWith(",Sub-soil", v2.ProcessedLines[2]);
    }

    [Fact]
    public void AWardLaboratoriesV2FileWithoutTopAndBottomSuffixes_KeepsItsSamples()
    {
        var v2 = Detect(new SoilTestFormat_WardLaboratories_V2(), "Sample ID 1", "5");
        var parsed = SoilTestCsvToConsolidatedParser.ParseWithFormat(v2.ProcessedLines, v2.Format, v2.HeaderLineNumber);
        Assert.Equal("5", Assert.Single(parsed!.SampleNameToGuidMap).Key);
    }

    [Fact]
    public void ASoftCodedLabCellAboveTheLimit_KeepsTheLimit_AndAFractionalDepthIsNotADepth()
    {
        var format = new LabFormat
        {
            FormatId = "lab", DisplayName = "Lab",
            Columns = new() { new() { Header = new() { "Sample" }, Role = "SampleName" }, new() { Header = new() { "K" }, Nutrient = "K" } }
        };
        var sample = new RowProcessor(format, new(), new() { "Sample", "K" }).ProcessRow(new() { "1", ">500" }, 2);
        Assert.Equal("500", Assert.Single(sample.Results).Value);

        Assert.False(SoilTestHelper.TryParseSoilTestSampleDepth("6.5", "in", out _, out _, out _));
    }

    [Fact]
    public void AnApal2ChlorideInMgPerKg_IsStoredAsPpm()
    {
        Assert.Equal("12", Read(new SoilTestFormat_APAL2(), "Chloride", "12").Cl_ppm);
    }

    [Fact]
    public void AnAgSource2LimeIndex_IsStoredAsTheBufferPh_NotAsALimeRate()
    {
        var soilTest = Read(new SoilTestFormat_AgSource2(), "Lime_Index", "6.8");
        Assert.Equal("6.8", soilTest.pH_Buffer);
        Assert.Null(soilTest.Recommended_Lime);
    }

    [Fact]
    public void AnEvdaRa4ExportHeadedAsTheLabPrintsIt_IsRecognised()
    {
        // The lab's headings: the third layout's, with the columns the fourth adds.
        var headings = new SoilTestFormat_EvdaRa3().ColumnHeaderList.Select(c => c.ColumnName)
            .Concat(["Mehlich Phosphorus", "Mo", "Mg H3A", "KCl Nitrate", "KCl Ammoniacal"]).ToList();
        Assert.True(new SoilTestFormat_EvdaRa4().VerifyFormat(headings));
    }

    [Fact]
    public void ANutriScan2TotalIronInGPerKg_IsStoredInPpm()
    {
        Assert.Equal("1500.0", Read(new SoilTestFormat_NutriScan2(), "Total Iron", "1.5").Total_Iron);
    }

    /// <summary>
    /// A header line in the layout's own columns and one data row that is empty but for the given
    /// cell, pre-processed, matched and read into a soil test as the import does it.
    /// </summary>
    static SoilTestDto Read(SoilTestFormat layout, string column, string value)
    {
        var columns = layout.ColumnHeaderList.Select(c => c.ColumnName).ToList();
        var lines = new List<string> { string.Join(",", columns), string.Join(",", columns.Select(c => c == column ? value : "")) };
        if (layout.PreProcessInput != null) lines = layout.PreProcessInput(lines);

        Assert.True(layout.VerifyFormat(lines[0].Split(',').ToList()));
        var soilTest = new SoilTestDto();
        Assert.True(SoilTestHelper.TrySetNutrients(soilTest, layout.ColumnHeaderList, lines[1].Split(',').ToList()));
        return soilTest;
    }

    /// <summary>
    /// A file in the layout's own columns (without the "Sample Depth" the import adds), one row per
    /// sample ID, sampled from 0 to 6 in, whose Company cell is quoted because it holds a comma;
    /// a one-cell footer line ends it.
    /// </summary>
    static SoilTestFormatDetector.FormatDetectionResult Detect(SoilTestFormat layout, string sampleIdColumn, params string[] sampleIds)
    {
        var columns = layout.ColumnHeaderList.Select(c => c.ColumnName).Where(c => c != "Sample Depth").ToList();
        var lines = new List<string> { string.Join(",", columns) };
        foreach (var sampleId in sampleIds)
            lines.Add(string.Join(",", columns.Select(c => c switch
            {
                "Company" => "\"Smith Farms, Inc\"",
                "B Depth" => "0",
                "E Depth" => "6",
                _ => c == sampleIdColumn ? sampleId : "1"
            })));
        lines.Add("End of report");

        return SoilTestFormatDetector.TryDetectFormat(lines);
    }
}
