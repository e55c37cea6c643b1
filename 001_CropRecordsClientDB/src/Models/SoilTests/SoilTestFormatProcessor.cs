/*
 * Turns one comma-separated line of a soil test file into a SoilTest according to a
 * SoilTestFormat, and reports the outcome through a SoilTest_ImportProgress. The processor borrows
 * the database info and the importer from the SoilTestImporter it is given, so sample-name lookup,
 * error messages and record creation all go through that importer. A line yields a soil test only
 * when all of the following hold: its column count fits the format, its sample name cell is
 * non-blank, the name is found, and the importer accepts the row.
 */
using CropRecordsPCL.Models.SoilTest.Formats;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CropRecordsClientDB.Models.SoilTests
{
    class SoilTestFormatProcessor
    {

        private readonly DBInfo _dbinfo;

        private readonly SoilTestImporter _soilTestImporter;

        private readonly CropRecordsPCL.Models.SoilTest.Formats.SoilTestFormat _format;

        public SoilTestFormatProcessor(CropRecordsPCL.Models.SoilTest.Formats.SoilTestFormat format, SoilTestImporter soilTestImporter)
        {
            _format = format;
            _dbinfo = soilTestImporter._dbinfo;
            _soilTestImporter = soilTestImporter;
        }

        public CropRecordsPCL.Models.SoilTest.Formats.SoilTestFormat Format
        {
            get { return _format; }
        }

        public SoilTest_ImportProgress ProcessSoilTestLine(string line, string importFileName, DateTime reportDateUTC, string importDescription, string useForNYear, DateTime importDate)
        {
            // The split below breaks only on commas followed by an even number of quotes, so
            // a,"b,c",d gives three fields: a, "b,c" and d. Each field is then trimmed and passed
            // to RemoveQuotes.
            SoilTest_ImportProgress progress = new SoilTest_ImportProgress();

            //Split line of text
            List<string> lineSplit = Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)")
                                           .Select(p => CropRecordsPCL.Helper.String_Helper.RemoveQuotes(p.Trim()))
                                           .ToList();

            // When ExactNumberOfColumns is off, the column count is not checked, so a short line
            // may not reach the SampleName column and is skipped.
            if (_format.ColumnHeaderList.Count == lineSplit.Count || !_format.ExactNumberOfColumns)
            {
                CropRecordsPCL.Models.SoilTestFormatColumnHeader sfch = _format.ColumnHeaderList.FirstOrDefault(t => t.SoilTestDBColumn == CropRecordsPCL.Models.SoilTestDBColumn.SampleName);
                // A format without a SampleName header skips every line.
                if (sfch != null && sfch.ColumnInFile < lineSplit.Count)
                {
                    if (!string.IsNullOrWhiteSpace(lineSplit[sfch.ColumnInFile]))
                    {
                        CropRecordsPCL.Models.SampleNameMatch sampleNameMatch;
                        string error;
                        // A failed match only writes the error through the importer; validity is
                        // then decided from sampleNameMatch.result below.
                        bool match = SoilTestImporter.MatchSampleName(_dbinfo, lineSplit[sfch.ColumnInFile].ToString(), out sampleNameMatch, out error);
                        if (!match)
                        {
                            _soilTestImporter.WriteMessage(error);
                        }

                        progress.ValidSoilTest = sampleNameMatch.result == CropRecordsPCL.Models.SampleNameSearchStatus.Found;

                        //We found a matching Sample Name
                        if (progress.ValidSoilTest)
                        {
                            SoilTest soil;
                            bool imported = _soilTestImporter.TryCreateSoilTestFromImportData(_dbinfo, _soilTestImporter.ClientDeviceUser, importFileName, _format.ImportType, reportDateUTC, importDescription, useForNYear, _format.ColumnHeaderList, lineSplit, sampleNameMatch, importDate, out soil);
                            if (imported)
                            {
                                // Only the AandL2 import type derives two extra values. Each value
                                // is set only when both of its inputs parse as floats.
                                if (_format.ImportType == "AandL2")
                                {
                                    float K = 0;
                                    float Mg = 0;
                                    if (float.TryParse(soil.K_Percent, out K) && float.TryParse(soil.Mg_Percent, out Mg))
                                    {
                                        // K divided by Mg, passed to LimitDecimals with 2. For
                                        // example, K 4 and Mg 12 give 0.333… before limiting.
                                        soil.KperMg = CropRecordsPCL.Helper.DoubleString_Helper.LimitDecimals(((K / Mg).ToString()), 2);
                                    }
                                    float BrayP1 = 0;
                                    float Aluminum = 0;
                                    if (float.TryParse(soil.BrayP1_ppm, out BrayP1) && float.TryParse(soil.Aluminum_ppm, out Aluminum))
                                    {
                                        // Worked example: BrayP1 39 and Aluminum 500 give 39 /
                                        // 0.78 = 50, then / 500 = 0.1, then × 100 = 10, which is
                                        // passed to LimitDecimals with 0.
                                        soil.P_SaturationPercent = CropRecordsPCL.Helper.DoubleString_Helper.LimitDecimals(((BrayP1 / 0.78 / Aluminum * 100d).ToString()), 0);
                                    }
                                }

                                progress.SoilTest = soil;
                                // FarmID is set only together with a created soil test, and it
                                // comes from the sample name match.
                                progress.FarmID = sampleNameMatch.FarmID;
                            }
                            else
                                progress.ValidSoilTest = false; // soil imports return false for a valid import file to handle rows with missing values to skip;
                        }
                    }//No sample matched
                }
            }//The right columns weren't in the file
            return progress;
        }

    }

    /// <summary>
    /// A skipped line leaves ValidSoilTest false, SoilTest null and FarmID as Guid.Empty.
    /// </summary>
    class SoilTest_ImportProgress
    {
        public SoilTest SoilTest;
        public bool ValidSoilTest;
        public Guid FarmID;
    }
}
