/*
 * Turns rows from an Eldafen tissue-test export into TissueTest records, and declares that
 * export's 126 header names. MapRawDataToTissueTests loads the known sample names once, then
 * builds a TissueTest from each row dictionary by looking up headers such as Boron, InterpB, LowB
 * and HighB. It records the import path, file name, farm contact and the "Eldafen" tag on each
 * test, then passes the test with the sample-name list to TissueTest_Manager.AssignField. Each
 * test and its assignment result are returned together, one entry per row in input order. Measured
 * values sit under spelled-out element headers, while rates and bounds use Interp, Low and High
 * prefixes on the element symbol.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Importer for the "Eldafen" export layout. It follows the same steps as the A &amp; L importer
    /// but uses this lab's header names. Rows must be dictionaries keyed by those names.
    /// </summary>
    public class TissueTestRawImportTypeEldafen : TissueTestRawImport
    {
        /// <summary>
        /// Only forwards dbinfo to the base. The dbInfo member read in MapRawDataToTissueTests is
        /// not declared in this class and comes from there.
        /// </summary>
        public TissueTestRawImportTypeEldafen(DBInfo dbinfo) : base(dbinfo)
        {
        }

        /// <summary>
        /// Returns exactly one result per dictionary in tissueTestLines, keeping input order. An
        /// empty input gives an empty list, though the sample-name query still runs first. The
        /// three import arguments are written unchanged onto every test built in the call.
        /// </summary>
        public override List<TissueTestImportResult> MapRawDataToTissueTests(List<Dictionary<string, string>> tissueTestLines, Guid farmContactID, string importFilePath, string importFileName)
        {
            List<TissueTestImportResult> tissueTestImports = new List<TissueTestImportResult>();
            // Fetched once per call, before any row is touched, so every AssignField call in the
            // loop receives this same list.
            List<TissueTestSampleIDInfo> tissueTestIDInfo = TissueTest_Manager.GetTissueTestSampleNames(dbInfo);

            foreach (Dictionary<string, string> tissueTestDict in tissueTestLines)
            {
                // A new TissueTest is built for each row with the shared dbInfo, so no value from
                // one row can carry into the next.
                TissueTest tissueTest = new TissueTest(dbInfo);

                // SampleID comes from the FieldId header, not from SampleId or EditedFieldId,
                // which also appear in the column list. Lookups go by header name, so the order of
                // these assignments does not matter.
                tissueTest.SampleID = GetDictValue("FieldId", tissueTestDict);
                tissueTest.LabNumber = GetDictValue("LabNumber", tissueTestDict);

                // Each key read here also appears letter for letter in InitializeColumns, Choride
                // included. Renaming a header in one place without the other breaks that pairing
                // for that value.
                tissueTest.B_ppm = GetDictValue("Boron", tissueTestDict);
                tissueTest.Ca_Percent = GetDictValue("Calcium", tissueTestDict);
                tissueTest.Cl_Percent = GetDictValue("Choride", tissueTestDict);
                tissueTest.Cu_ppm = GetDictValue("Copper", tissueTestDict);
                tissueTest.GrowthStage = GetDictValue("GrowthStage", tissueTestDict);

                // The Interp-prefixed headers fill the *_Interp properties for the 13 typed
                // elements: B, Ca, Cl, Cu, Fe, K, Mg, Mn, N, Na, P, S and Zn.
                tissueTest.B_Interp = GetDictValue("InterpB", tissueTestDict);
                tissueTest.Ca_Interp = GetDictValue("InterpCa", tissueTestDict);
                tissueTest.Cl_Interp = GetDictValue("InterpCl", tissueTestDict);
                tissueTest.Cu_Interp = GetDictValue("InterpCu", tissueTestDict);
                tissueTest.Fe_Interp = GetDictValue("InterpFe", tissueTestDict);
                tissueTest.K_Interp = GetDictValue("InterpK", tissueTestDict);
                tissueTest.Mg_Interp = GetDictValue("InterpMg", tissueTestDict);
                tissueTest.Mn_Interp = GetDictValue("InterpMn", tissueTestDict);
                tissueTest.N_Interp = GetDictValue("InterpN", tissueTestDict);
                tissueTest.Na_Interp = GetDictValue("InterpNa", tissueTestDict);
                tissueTest.P_Interp = GetDictValue("InterpP", tissueTestDict);
                tissueTest.S_Interp = GetDictValue("InterpS", tissueTestDict);
                tissueTest.Zn_Interp = GetDictValue("InterpZn", tissueTestDict);

                // The Low- and High-prefixed headers fill the bound properties for the same 13
                // elements. For example, Cu gets its low from LowCu and its high from HighCu,
                // alongside its value from Copper and its rate from InterpCu.
                tissueTest.B_ppm_Low = GetDictValue("LowB", tissueTestDict);
                tissueTest.Ca_Percent_Low = GetDictValue("LowCa", tissueTestDict);
                tissueTest.Cl_Percent_Low = GetDictValue("LowCl", tissueTestDict);
                tissueTest.Cu_ppm_Low = GetDictValue("LowCu", tissueTestDict);
                tissueTest.Fe_ppm_Low = GetDictValue("LowFe", tissueTestDict);
                tissueTest.K_Percent_Low = GetDictValue("LowK", tissueTestDict);
                tissueTest.Mg_Percent_Low = GetDictValue("LowMg", tissueTestDict);
                tissueTest.Mn_ppm_Low = GetDictValue("LowMn", tissueTestDict);
                tissueTest.N_Percent_Low = GetDictValue("LowN", tissueTestDict);
                tissueTest.Na_Percent_Low = GetDictValue("LowNa", tissueTestDict);
                tissueTest.P_Percent_Low = GetDictValue("LowP", tissueTestDict);
                tissueTest.S_Percent_Low = GetDictValue("LowS", tissueTestDict);
                tissueTest.Zn_ppm_Low = GetDictValue("LowZn", tissueTestDict);

                tissueTest.B_ppm_High = GetDictValue("HighB", tissueTestDict);
                tissueTest.Ca_Percent_High = GetDictValue("HighCa", tissueTestDict);
                tissueTest.Cl_Percent_High = GetDictValue("HighCl", tissueTestDict);
                tissueTest.Cu_ppm_High = GetDictValue("HighCu", tissueTestDict);
                tissueTest.Fe_ppm_High = GetDictValue("HighFe", tissueTestDict);
                tissueTest.K_Percent_High = GetDictValue("HighK", tissueTestDict);
                tissueTest.Mg_Percent_High = GetDictValue("HighMg", tissueTestDict);
                tissueTest.Mn_ppm_High = GetDictValue("HighMn", tissueTestDict);
                tissueTest.N_Percent_High = GetDictValue("HighN", tissueTestDict);
                tissueTest.Na_Percent_High = GetDictValue("HighNa", tissueTestDict);
                tissueTest.P_Percent_High = GetDictValue("HighP", tissueTestDict);
                tissueTest.S_Percent_High = GetDictValue("HighS", tissueTestDict);
                tissueTest.Zn_ppm_High = GetDictValue("HighZn", tissueTestDict);

                // The remaining nine measured values come from spelled-out headers. With Boron,
                // Calcium, Choride and Copper above, all 13 typed elements now have a value.
                tissueTest.Fe_ppm = GetDictValue("Iron", tissueTestDict);
                tissueTest.Mg_Percent = GetDictValue("Magnesium", tissueTestDict);
                tissueTest.Mn_ppm = GetDictValue("Manganese", tissueTestDict);
                tissueTest.N_Percent = GetDictValue("Nitrogen", tissueTestDict);
                tissueTest.P_Percent = GetDictValue("Phosphorus", tissueTestDict);
                tissueTest.K_Percent = GetDictValue("Potassium", tissueTestDict);
                tissueTest.Na_Percent = GetDictValue("Sodium", tissueTestDict);
                tissueTest.S_Percent = GetDictValue("Sulfur", tissueTestDict);
                tissueTest.Zn_ppm = GetDictValue("Zinc", tissueTestDict);

                // Crop is copied as raw text from the header of the same name, like GrowthStage
                // above.
                tissueTest.Crop = GetDictValue("Crop", tissueTestDict);

                // Import path and file name are the call's own arguments, so they are identical on
                // every row of one import.
                tissueTest.ImportPath = importFilePath;
                tissueTest.ImportFileName = importFileName;
                // ImportType is the literal "Eldafen". Code that tells the two formats apart by
                // this tag must use this exact text.
                tissueTest.ImportType = "Eldafen";
                tissueTest.ImportedByFarmContactID = farmContactID;

                // AssignField receives the fully populated test, including the import tag and
                // contact, plus the list loaded before the loop. Its return value is stored as is
                // and not inspected here, so no row is dropped from the result on its account.
                var assignResult = TissueTest_Manager.AssignField(tissueTest, tissueTestIDInfo);

                // Pairs the test with its own assignment result, so the caller sees both for each
                // input row.
                TissueTestImportResult tissueTestImportResult = new TissueTestImportResult();
                tissueTestImportResult.TissueTest = tissueTest;
                tissueTestImportResult.AssignFieldResult = assignResult;

                tissueTestImports.Add(tissueTestImportResult);
            }

            return tissueTestImports;
        }

        /// <summary>
        /// Lists the Eldafen header names in the order the file is expected to use, which is mostly
        /// alphabetical. Indices are assigned with columnIdx++, so AccountNumber is 0, Boron is 3
        /// and FieldId is 37. Adding a header anywhere shifts every index after it, so the list
        /// must follow the file's real column order. Every column gets the same false flag.
        /// </summary>
        protected override List<TissueTestRawImportColumn> InitializeColumns()
        {
            List<TissueTestRawImportColumn> tissueTestColumns = new List<TissueTestRawImportColumn>();
            int columnIdx = 0;

            // Indices 0 to 9 run from AccountNumber to Crop. Of these, the mapping reads Boron,
            // Calcium (4), Choride (5), Copper (6) and Crop (9).
            tissueTestColumns.Add(new TissueTestRawImportColumn("AccountNumber", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Acres", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Aluminum", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Boron", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Calcium", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Choride", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Copper", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("County", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Created", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Crop", columnIdx++, false));
            // DrisB through DrisZn take indices 10 to 21. The mapping reads none of them, but they
            // occupy the slots that put EditedAcres at 22.
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisB", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisCa", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisCu", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisFe", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisK", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisMg", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisMn", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisN", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisNa", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisS", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("DrisZn", columnIdx++, false));
            // The Edited* headers fill 22 to 35. EditedFieldId at 24 is a separate header from the
            // FieldId the mapping reads.
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedAcres", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedCounty", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedFieldId", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedGrowerAddress1", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedGrowerAddress2", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedGrowerCityState", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedGrowerName", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedGrowerPostalCode", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedQuarter", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedSampleDate", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedSampleId", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedSection", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedTownship", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EditedVariety", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ElectronicID", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("FieldId", columnIdx++, false));
            // The grower headers run from 38 to 43, and GrowthStage sits at 44.
            tissueTestColumns.Add(new TissueTestRawImportColumn("FieldName", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("GrowerAddress1", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("GrowerAddress2", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("GrowerCityState", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("GrowerName", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("GrowerPostalCode", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("GrowthStage", columnIdx++, false));
            // The High* headers span 45 to 60. NO3 sorts after Na and PO4 after P, giving HighNa
            // 55, HighNO3 56, HighP 57, HighPO4 58 and HighZn 60.
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighAl", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighB", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighCa", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighCl", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighCu", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighFe", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighK", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighMg", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighMn", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighN", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighNa", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighNO3", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighPO4", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighS", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("HighZn", columnIdx++, false));
            // The Interp* headers follow at 61 to 76 in the same element order as the High* block,
            // so InterpB is 62, InterpN 70 and InterpZn 76.
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpAl", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpB", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpCa", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpCl", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpCu", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpFe", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpK", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpMg", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpMn", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpN", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpNa", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpNO3", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpPO4", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpS", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("InterpZn", columnIdx++, false));
            // Iron at 77 and LabNumber at 78 fall between the Interp* and Low* blocks because of
            // the alphabetical ordering.
            tissueTestColumns.Add(new TissueTestRawImportColumn("Iron", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LabNumber", columnIdx++, false));
            // The Low* headers mirror the High* block at 79 to 94, from LowAl at 79 and LowB at 80
            // through LowZn at 94.
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowAl", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowB", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowCa", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowCl", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowCu", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowFe", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowK", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowMg", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowMn", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowN", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowNa", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowNO3", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowPO4", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowS", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LowZn", columnIdx++, false));
            // From 95 the spelled-out element names resume: Magnesium 95, Manganese 96, Nitrate 97
            // and Nitrogen 98. Note1 to Note5 then take 99 to 103.
            tissueTestColumns.Add(new TissueTestRawImportColumn("Magnesium", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Manganese", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Nitrate", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Nitrogen", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Note1", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Note2", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Note3", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Note4", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Note5", columnIdx++, false));
            // Phosphate at 104 and Phosphorus at 105 are separate headers. The mapping fills
            // P_Percent from Phosphorus. Potassium follows at 107.
            tissueTestColumns.Add(new TissueTestRawImportColumn("Phosphate", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Phosphorus", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("PlantTissueTestId", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Potassium", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Quarter", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ReceivedDate", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ReferenceNumber", columnIdx++, false));
            // SampleDate is 111 and SampleId 112, Section 113 and Sodium 114. The submitter
            // headers then take 115 to 119.
            tissueTestColumns.Add(new TissueTestRawImportColumn("SampleDate", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("SampleId", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Section", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Sodium", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("SubmitterAddress1", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("SubmitterAddress2", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("SubmitterCityState", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("SubmitterName", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("SubmitterPostalCode", columnIdx++, false));
            // Sulfur sits at 120, between the submitter headers and Township.
            tissueTestColumns.Add(new TissueTestRawImportColumn("Sulfur", columnIdx++, false));
            // The list ends with Township 121, Updated 122, Variety 123, Year 124 and Zinc 125,
            // 126 columns in total. A header appended after Zinc would take index 126 without
            // moving any earlier one.
            tissueTestColumns.Add(new TissueTestRawImportColumn("Township", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Updated", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Variety", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Year", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("Zinc", columnIdx++, false));

            return tissueTestColumns;
        }

    }
}
