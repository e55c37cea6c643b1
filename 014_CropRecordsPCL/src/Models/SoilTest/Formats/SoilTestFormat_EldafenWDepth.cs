/*
 * Declares the Eldafen layout that adds a sample depth: its table matches the plain Eldafen one
 * plus a "Sample Depth" entry, and its PreProcess step builds that column from two depth columns.
 * The detector runs PreProcess on the file's lines before scanning them, so a file holding
 * "Starting Depth 1" and "D1" headers gets a "Sample Depth" header and a value of the form
 * start-end in on each row. If either depth header is missing, the lines come back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models.SoilTest.Formats
    {
    public class SoilTestFormat_EldafenWDepth : SoilTestFormat
        {
        public SoilTestFormat_EldafenWDepth()
            {
            ImportType = "EldafenWDepth";

            // Setting PreProcessInput is what makes the detector pass the lines through PreProcess
            // before looking for the header.
            PreProcessInput = PreProcess;

            base.SetColumnHeaders(
                new SoilTestFormatColumnHeader("Sample ID", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("Sample Depth", SoilTestDBColumn.SampleDepth),
                new SoilTestFormatColumnHeader("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("BpH", SoilTestDBColumn.pH_Buffer_pH),
                new SoilTestFormatColumnHeader("OM", SoilTestDBColumn.OM_UNK_Percent),
                new SoilTestFormatColumnHeader("P-O ppm", SoilTestDBColumn.P_Olsen_ppm),
                new SoilTestFormatColumnHeader("K ppm", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("S1 lb", SoilTestDBColumn.S_UNK_lbs),
                new SoilTestFormatColumnHeader("Zn ppm", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("Salt1", SoilTestDBColumn.EC_UNK_UNK),
                new SoilTestFormatColumnHeader("Cl-1 lb", SoilTestDBColumn.Cl_UNK_lbs),
                new SoilTestFormatColumnHeader("Cu ppm", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("B ppm", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("N1 lb", SoilTestDBColumn.NO3_UNK_lbs),

                new SoilTestFormatColumnHeader("N2 lb", SoilTestDBColumn.NO3_UNK_lbs__Subsoil),
                new SoilTestFormatColumnHeader("S2 lb", SoilTestDBColumn.S_UNK_lbs__Subsoil),

                new SoilTestFormatColumnHeader("Mg ppm", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("Ca ppm", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("Fe ppm", SoilTestDBColumn.Fe_UNK_ppm),
                new SoilTestFormatColumnHeader("Na ppm", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("BS Mg%", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("BS Ca%", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("BS Na%", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("BS K%", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("BS H%", SoilTestDBColumn.BaseSatH_UNK_Percent),

                new SoilTestFormatColumnHeader("Salt2", SoilTestDBColumn.EC_UNK_UNK__Subsoil),

                new SoilTestFormatColumnHeader("CEC meq", SoilTestDBColumn.CEC_UNK_meq),
                new SoilTestFormatColumnHeader("P-B1 ppm", SoilTestDBColumn.P_Bray1_ppm),
                new SoilTestFormatColumnHeader("Mn ppm", SoilTestDBColumn.Mn_UNK_ppm)
            );
            }

        private List<string> PreProcess(List<string> importFileLines)
            {
            // A plain comma split, so header names are compared with exact, untrimmed equality and
            // a quoted or padded name is not found.
            var headerLine = importFileLines[0].Split(',');
            int startCol = Array.IndexOf(headerLine, "Starting Depth 1");
            int endCol = Array.IndexOf(headerLine, "D1");

            if(startCol==-1 || endCol==-1) return importFileLines;

            headerLine = headerLine.Append("Sample Depth").ToArray();

            for (int i = 1; i < importFileLines.Count; i++)
                {
                var fileLine = importFileLines[i].Split(',');
                // A blank start depth becomes 0, so a row with an empty start and 6 as the end
                // yields "0-6 in".
                if (startCol >= 0 && fileLine.Length>startCol) if (string.IsNullOrWhiteSpace(fileLine[startCol])) fileLine[startCol] = "0";

                // Rows too short to reach both columns keep their fields but get no depth value
                // appended.
                if (startCol >= 0 && endCol >= 0 && fileLine.Length > startCol && fileLine.Length > endCol)
                    {
                    string depthValue1 = fileLine[startCol];
                    string depthValue2 = fileLine[endCol];

                    // Example: start 6 and end 12 give "6-12 in"; the values are joined as text,
                    // with no check that they are numbers.
                    var sampleDepth = depthValue1 + "-"+ depthValue2 + " in";
                    fileLine = fileLine.Append(sampleDepth).ToArray();
                    }
                importFileLines[i] = string.Join(",", fileLine);
                }
            // The header is rewritten last, with "Sample Depth" as its final field.
            importFileLines[0] = string.Join(",", headerLine);

            return importFileLines;
            }
        }
    }
