/*
 * Turns the lines of an Element2 lab CSV into sample records. The first line is dropped as a
 * header, and each later line becomes one Element2RowData. The full list of rows then goes to
 * Element2SampleDictionary, whose SampleDictionary, keyed by name and date, is returned.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.SoilTest.Formats.Element2;

public class Element2CSVLoader
{
    public Dictionary<(string Name, string Date), Element2Sample> LoadCSV(List<string> importFileLines)
    {
        List<Element2RowData> rawDataLines = new List<Element2RowData>();
        // The first line is skipped whatever it contains; an empty input list skips nothing and
        // hands an empty row list on.
        var skipHeader = true;
        foreach (string line in importFileLines)
        {
            if (skipHeader)
            {
                skipHeader = false; // Skip the header on this iteration
                continue;
            }

            // This is a plain split with no quote handling. An empty line yields one empty field,
            // so it falls to the else branch.
            string[] values = line.Split(','); ;
            // Fields map by position, so only a line with exactly 33 comma-separated fields,
            // indexes 0 to 32, is read. A line with a quoted comma or a missing trailing field
            // gets a different count.
            if (values.Length == 33)
            {

                Element2RowData element2Data = new Element2RowData
                {
                    ReportId = values[0],
                    LabNumber = values[1],
                    LotReferenceNumber = values[2],
                    SampleId = values[3],
                    ClientProjectNumber = values[4],
                    ProjectName = values[5],
                    ProjectLocation = values[6],
                    ProjectLegalLocation = values[7],
                    ProjectPO = values[8],
                    ProjectAcctCode = values[9],
                    SampleLocation = values[10],
                    DateSampled = values[11],
                    SamplingMethod = values[12],
                    SampledBy = values[13],
                    SamplingCompany = values[14],
                    SiteId = values[15],
                    SampleDescription = values[16],
                    SampledDate = values[17],
                    SampledTime = values[18],
                    SampleDepth = values[19],
                    DepthUOM = values[20],
                    LegalLocation = values[21],
                    Description2 = values[22],
                    CompletedDate = values[23],
                    Matrix = values[24],
                    ReportResultsGroup = values[25],
                    Method = values[26],
                    ParameterName = values[27],
                    ParameterDescription = values[28],
                    Unit = values[29],
                    DetectionLimit = values[30],
                    Result = values[31],
                    ResultText = values[32]
                };
                rawDataLines.Add(element2Data);
            }
            else
            {
                // A mismatched line still adds a row, with every property left at its empty-string
                // default, so the row list keeps one entry per data line.
                rawDataLines.Add(new Element2RowData());
                continue;
            }
        }

        Element2SampleDictionary sampleDataDict = new Element2SampleDictionary();
        sampleDataDict.AddSamples(rawDataLines);
        return sampleDataDict.SampleDictionary;
    }
}
