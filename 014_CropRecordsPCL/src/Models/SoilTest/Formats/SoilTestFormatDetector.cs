/*
 * Picks the soil-test layout a CSV file uses by trying each format from GetAllFormats, in list
 * order, against every line of the file. It returns the first format whose VerifyFormat accepts a
 * line, together with that line's zero-based index and the lines that were checked. Before
 * scanning, a format may rewrite the lines through its PreProcessInput. Each candidate line is
 * split on commas outside quotes, then trimmed and unquoted, and repeated names are made unique
 * before verification. When more than one format would accept the file, the list order decides the
 * winner.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Models.SoilTest.Formats
    {
    public static class SoilTestFormatDetector
        {
        /// <summary>
        /// Format is null and HeaderLineNumber is -1 when no format matched; otherwise
        /// HeaderLineNumber indexes ProcessedLines, which may be a preprocessed list rather than
        /// the input.
        /// </summary>
        public record FormatDetectionResult(SoilTestFormat Format, int HeaderLineNumber, List<String> ProcessedLines);
        public static FormatDetectionResult TryDetectFormat(List<string> lines)
            {
            List<SoilTestFormat> formats = GetAllFormats();
            return TryDetectFormat(lines, formats);
            }
        private static FormatDetectionResult TryDetectFormat(List<string> lines, List<SoilTestFormat> formats)
            {
            foreach (SoilTestFormat format in formats)
                {
                List<string> fileLineList = lines;
                // The preprocessor receives the caller's list itself, so edits it makes in place
                // are seen by later formats and by the no-match result.
                if (format.PreProcessInput != null) fileLineList = format.PreProcessInput(lines);
                // Every line is tried as a header, so rows above the real header are passed over;
                // the first accepted line wins.
                for (int i = 0; i < fileLineList.Count; i++)
                    {
                    List<string> columnHeaders = SplitColumnHeaders(fileLineList[i]);
                    // Repeated names are told apart before checking, e.g. pH, pH, pH becomes pH,
                    // pH2, pH3.
                    columnHeaders = MakeUniqueHeaders(columnHeaders);
                    if (format.VerifyFormat(columnHeaders))
                        {
                        return new FormatDetectionResult(format, i, fileLineList);
                        }
                    }
                }
            
            return new FormatDetectionResult(null,-1, lines);
            }


        public static List<SoilTestFormat> GetAllFormats()
            {
            return new List<SoilTestFormat>()
                {
                new SoilTestFormat_EldafenWDepth(),
                new SoilTestFormat_Eldafen(),
                new SoilTestFormat_EldafenCustom(),
                new SoilTestFormat_AandL(),
                new SoilTestFormat_AandL2(),
                new SoilTestFormat_AandL3(),
                new SoilTestFormat_AandL4(),
                new SoilTestFormat_SGSAgrifood1(),
                new SoilTestFormat_SGSAgrifood2(),
                new SoilTestFormat_SGSAgrifood3(),
                new SoilTestFormat_SGSNitrateTest(),
                new SoilTestFormat_NviroTek(),
                new SoilTestFormat_EFarmingSolutions(),
                new SoilTestFormat_SynergyAG(),
                new SoilTestFormat_SynergyAG2(),
                new SoilTestFormat_SynergyAG3(),

                new SoilTestFormat_PEIAnalytical(),
                new SoilTestFormat_RadicleAgronomics(),
                new SoilTestFormat_AgSource(),
                new SoilTestFormat_AgSource2(),
                new SoilTestFormat_SASRI_A1(),
                new SoilTestFormat_SASRI_B1(),
                new SoilTestFormat_APAL(),new SoilTestFormat_APAL2(), new SoilTestFormat_APAL3(), new SoilTestFormat_APAL4(), new SoilTestFormat_APAL5(),
                new SoilTestFormat_Element(),new SoilTestFormat_MidwestLaboratories(),
                new SoilTestFormat_ServiTech(),new SoilTestFormat_ServiTech2(),
                new SoilTestFormat_Waypoint(),
                new SoilTestFormat_WardLaboratories(),new SoilTestFormat_WardLaboratories_V2(),
                new SoilTestFormat_Element2(),
                new SoilTestFormat_SGSSouthAfrica(),
                new SoilTestFormat_Harris(),
                new SoilTestFormat_GreatSoilsAgri(),

                new SoilTestFormat_NutrientAdvantage(),new SoilTestFormat_NutriScan(),new SoilTestFormat_CSBP(),new SoilTestFormat_NutriScan2(),new SoilTestFormat_NutriScan3()
                };
            }

        public static List<String> SplitColumnHeaders(String line)
            {
            // The pattern splits only at commas followed by an even number of quote characters up
            // to line end, i.e. commas outside quoted fields: a,"b,c",d gives a, "b,c", d; each
            // piece is then trimmed and passed to RemoveQuotes.
            return Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)").Select(p => Helper.String_Helper.RemoveQuotes(p.Trim())).ToList();
            }
        /// <summary>
        /// Suffixes start at 2 and skip any name already taken: pH, pH2, pH gives pH, pH2, pH3,
        /// because the third pH finds both pH and pH2 in use.
        /// </summary>
        static List<string> MakeUniqueHeaders(List<string> headers)
            {
            var uniqueHeaders = new List<string>();
            foreach (var header in headers)
                {
                string uniqueHeader = header;
                int counter = 2;
                while (uniqueHeaders.Contains(uniqueHeader))
                    {
                    uniqueHeader = header + counter.ToString();
                    counter++;
                    }
                uniqueHeaders.Add(uniqueHeader);
                }
            return uniqueHeaders;
            }
        }
    }
