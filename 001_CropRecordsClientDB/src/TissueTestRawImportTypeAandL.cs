/*
 * Turns rows from an A & L tissue-test export into TissueTest records, and declares the 109 header
 * names that export uses. InitializeColumns gives those headers positions 0 to 108.
 * MapRawDataToTissueTests reads each row as a dictionary and pulls values out by those same header
 * names through the inherited GetDictValue. Each row becomes one TissueTest: 13 elements go onto
 * typed properties, and the NO3N, MO and AL groups are packed into a JSON string. The known sample
 * names are loaded once before the loop. Each finished test is passed with that list to
 * TissueTest_Manager.AssignField, and the test and that call's result are returned together.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Supplies the two A &amp; L-specific pieces of TissueTestRawImport: the column list and the
    /// row mapping. The dbInfo member read by both the sample-name query and each new TissueTest is
    /// not declared in this class, so it comes from the base, which the constructor reaches by
    /// forwarding dbinfo.
    /// </summary>
    public class TissueTestRawImportTypeAandL : TissueTestRawImport
    {
        public TissueTestRawImportTypeAandL(DBInfo dbinfo) : base(dbinfo)
        {
        }

        /// <summary>
        /// Builds exactly one TissueTestImportResult per dictionary in tissueTestLines, in input
        /// order. An empty input gives an empty list, but the sample-name query still runs first.
        /// importFilePath, importFileName and farmContactID are copied unchanged onto every test,
        /// so all records from one call share the same import details.
        /// </summary>
        public override List<TissueTestImportResult> MapRawDataToTissueTests(List<Dictionary<string, string>> tissueTestLines, Guid farmContactID, string importFilePath, string importFileName)
        {
            List<TissueTestImportResult> tissueTestImports = new List<TissueTestImportResult>();

            // Fetched once per call rather than once per row, so every AssignField call in the
            // loop receives this same list.
            List<TissueTestSampleIDInfo> tissueTestIDInfo = TissueTest_Manager.GetTissueTestSampleNames(dbInfo);

            foreach (Dictionary<string, string> tissueTestDict in tissueTestLines)
            {
                // A new TissueTest is created for each row with the shared dbInfo, so no property
                // value from one row can carry into the next.
                TissueTest tissueTest = new TissueTest(dbInfo);

                // Values are looked up by header name, not by position, so these assignments need
                // not follow the order in InitializeColumns. SampleID is filled from ID_1.
                tissueTest.SampleID = GetDictValue("ID_1", tissueTestDict);
                tissueTest.LabNumber = GetDictValue("LABNO", tissueTestDict);

                // The measured values for B, CA, CL and CU are set here. The other nine elements
                // get theirs further down, after the bounds. GrowthStage is filled from GROWCODE
                // rather than from the neighbouring GROW_1 header.
                tissueTest.B_ppm = GetDictValue("B", tissueTestDict);
                tissueTest.Ca_Percent = GetDictValue("CA", tissueTestDict);
                tissueTest.Cl_Percent = GetDictValue("CL", tissueTestDict);
                tissueTest.Cu_ppm = GetDictValue("CU", tissueTestDict);
                tissueTest.GrowthStage = GetDictValue("GROWCODE", tissueTestDict);

                // Each *_RATE header feeds the matching *_Interp property. The 13 elements handled
                // this way are B, Ca, Cl, Cu, Fe, K, Mg, Mn, N, Na, P, S and Zn, the ones with
                // typed properties on TissueTest.
                tissueTest.B_Interp = GetDictValue("B_RATE", tissueTestDict);
                tissueTest.Ca_Interp = GetDictValue("CA_RATE", tissueTestDict);
                tissueTest.Cl_Interp = GetDictValue("CL_RATE", tissueTestDict);
                tissueTest.Cu_Interp = GetDictValue("CU_RATE", tissueTestDict);
                tissueTest.Fe_Interp = GetDictValue("FE_RATE", tissueTestDict);
                tissueTest.K_Interp = GetDictValue("K_RATE", tissueTestDict);
                tissueTest.Mg_Interp = GetDictValue("MG_RATE", tissueTestDict);
                tissueTest.Mn_Interp = GetDictValue("MN_RATE", tissueTestDict);
                tissueTest.N_Interp = GetDictValue("N_RATE", tissueTestDict);
                tissueTest.Na_Interp = GetDictValue("NA_RATE", tissueTestDict);
                tissueTest.P_Interp = GetDictValue("P_RATE", tissueTestDict);
                tissueTest.S_Interp = GetDictValue("S_RATE", tissueTestDict);
                tissueTest.Zn_Interp = GetDictValue("ZN_RATE", tissueTestDict);

                // The *_LOW headers fill the _Low properties for the same 13 elements. The *_HIGH
                // block below does the same for the _High properties, so each element ends up with
                // a value, a rate, a low and a high.
                tissueTest.B_ppm_Low = GetDictValue("B_LOW", tissueTestDict);
                tissueTest.Ca_Percent_Low = GetDictValue("CA_LOW", tissueTestDict);
                tissueTest.Cl_Percent_Low = GetDictValue("CL_LOW", tissueTestDict);
                tissueTest.Cu_ppm_Low = GetDictValue("CU_LOW", tissueTestDict);
                tissueTest.Fe_ppm_Low = GetDictValue("FE_LOW", tissueTestDict);
                tissueTest.K_Percent_Low = GetDictValue("K_LOW", tissueTestDict);
                tissueTest.Mg_Percent_Low = GetDictValue("MG_LOW", tissueTestDict);
                tissueTest.Mn_ppm_Low = GetDictValue("MN_LOW", tissueTestDict);
                tissueTest.N_Percent_Low = GetDictValue("N_LOW", tissueTestDict);
                tissueTest.Na_Percent_Low = GetDictValue("NA_LOW", tissueTestDict);
                tissueTest.P_Percent_Low = GetDictValue("P_LOW", tissueTestDict);
                tissueTest.S_Percent_Low = GetDictValue("S_LOW", tissueTestDict);
                tissueTest.Zn_ppm_Low = GetDictValue("ZN_LOW", tissueTestDict);

                tissueTest.B_ppm_High = GetDictValue("B_HIGH", tissueTestDict);
                tissueTest.Ca_Percent_High = GetDictValue("CA_HIGH", tissueTestDict);
                tissueTest.Cl_Percent_High = GetDictValue("CL_HIGH", tissueTestDict);
                tissueTest.Cu_ppm_High = GetDictValue("CU_HIGH", tissueTestDict);
                tissueTest.Fe_ppm_High = GetDictValue("FE_HIGH", tissueTestDict);
                tissueTest.K_Percent_High = GetDictValue("K_HIGH", tissueTestDict);
                tissueTest.Mg_Percent_High = GetDictValue("MG_HIGH", tissueTestDict);
                tissueTest.Mn_ppm_High = GetDictValue("MN_HIGH", tissueTestDict);
                tissueTest.N_Percent_High = GetDictValue("N_HIGH", tissueTestDict);
                tissueTest.Na_Percent_High = GetDictValue("NA_HIGH", tissueTestDict);
                tissueTest.P_Percent_High = GetDictValue("P_HIGH", tissueTestDict);
                tissueTest.S_Percent_High = GetDictValue("S_HIGH", tissueTestDict);
                tissueTest.Zn_ppm_High = GetDictValue("ZN_HIGH", tissueTestDict);

                // The measured values for the remaining nine elements. With B, CA, CL and CU set
                // above, all 13 typed elements now have a value.
                tissueTest.Fe_ppm = GetDictValue("FE", tissueTestDict);
                tissueTest.Mg_Percent = GetDictValue("MG", tissueTestDict);
                tissueTest.Mn_ppm = GetDictValue("MN", tissueTestDict);
                tissueTest.N_Percent = GetDictValue("N", tissueTestDict);
                tissueTest.P_Percent = GetDictValue("P", tissueTestDict);
                tissueTest.K_Percent = GetDictValue("K", tissueTestDict);
                tissueTest.Na_Percent = GetDictValue("NA", tissueTestDict);
                tissueTest.S_Percent = GetDictValue("S", tissueTestDict);
                tissueTest.Zn_ppm = GetDictValue("ZN", tissueTestDict);

                // Crop takes the CRPNAME header; the CRPNO header next to it in the column list is
                // not consulted.
                tissueTest.Crop = GetDictValue("CRPNAME", tissueTestDict);

                // NO3N, MO and AL have no typed TissueTest properties in this mapping. Their
                // value, rate, low and high are gathered into a TissueTestResult instead, and that
                // object is serialized below.
                var resultModel = new TissueTestResult();

                resultModel.NO3N_ppm = GetDictValue("NO3N", tissueTestDict);
                resultModel.NO3N_Interp = GetDictValue("NO3N_RATE", tissueTestDict);
                resultModel.NO3N_ppm_Low = GetDictValue("NO3N_LOW", tissueTestDict);
                resultModel.NO3N_ppm_High = GetDictValue("NO3N_HIGH", tissueTestDict);

                resultModel.Mo_ppm = GetDictValue("MO", tissueTestDict);
                resultModel.Mo_Interp = GetDictValue("MO_RATE", tissueTestDict);
                resultModel.Mo_ppm_Low = GetDictValue("MO_LOW", tissueTestDict);
                resultModel.Mo_ppm_High = GetDictValue("MO_HIGH", tissueTestDict);

                resultModel.Al_ppm = GetDictValue("AL", tissueTestDict);
                resultModel.Al_Interp = GetDictValue("AL_RATE", tissueTestDict);
                resultModel.Al_ppm_Low = GetDictValue("AL_LOW", tissueTestDict);
                resultModel.Al_ppm_High = GetDictValue("AL_HIGH", tissueTestDict);
                
                // After this line Result_JSON holds those twelve values as one JSON string. Code
                // that needs them back has to deserialize it as a TissueTestResult.
                tissueTest.Result_JSON = Newtonsoft.Json.JsonConvert.SerializeObject(resultModel);

                tissueTest.ImportPath = importFilePath;
                tissueTest.ImportFileName = importFileName;
                // Every row from this importer gets the same fixed tag "A & L", which marks which
                // layout the record was read from.
                tissueTest.ImportType = "A & L";
                tissueTest.ImportedByFarmContactID = farmContactID;
                
                // AssignField runs only after every property, including the import path, file
                // name, tag and contact, has been set, so it receives the complete record along
                // with the sample-name list loaded before the loop. Its return value is stored as
                // is and not inspected here, so no row is dropped from the result on its account.
                var assignResult = TissueTest_Manager.AssignField(tissueTest, tissueTestIDInfo);

                // Pairs each test with its own assignment result, so the caller sees both per row
                // in the same order as the input.
                TissueTestImportResult tissueTestImportResult = new TissueTestImportResult();
                tissueTestImportResult.TissueTest = tissueTest;
                tissueTestImportResult.AssignFieldResult = assignResult;

                tissueTestImports.Add(tissueTestImportResult);
            }

            return tissueTestImports;
        }

        /// <summary>
        /// Builds the A &amp; L header layout. Each index comes from columnIdx++, so a header's
        /// index equals its position in the list, from 0 to 108, 109 columns in all. For example,
        /// RPTNO is 0, LABNO 4, ID_1 5, CRPNAME 11, N 14 and NO3N 18. Every column passes false as
        /// its third argument.
        /// </summary>
        protected override List<TissueTestRawImportColumn> InitializeColumns()
        {
            List<TissueTestRawImportColumn> tissueTestColumns = new List<TissueTestRawImportColumn>();
            int columnIdx = 0;

            // The first 14 headers, indices 0 to 13, describe the report, grower and sample rather
            // than results. Of these, MapRawDataToTissueTests reads only GROWCODE, LABNO, ID_1 and
            // CRPNAME.
            tissueTestColumns.Add(new TissueTestRawImportColumn("RPTNO", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CUSTNO", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("GROW_1", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("GROWCODE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("LABNO", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ID_1", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ID_2", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ID_3", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("FARM", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("FIELD", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CRPNO", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CRPNAME", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("r_sampdate", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ANAL_DATE", columnIdx++, false));

            // From index 14 the elements come in groups of four: value, then _RATE, _LOW and
            // _HIGH. N takes 14 to 17, NO3N 18 to 21, P 22 to 25, K 26 to 29, CA 30 to 33 and MG
            // 34 to 37. Inserting or removing one header here shifts every later index by one.
            tissueTestColumns.Add(new TissueTestRawImportColumn("N", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("N_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("N_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("N_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NO3N", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NO3N_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NO3N_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NO3N_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("P", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("P_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("P_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("P_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("K", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("K_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("K_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("K_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CA", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CA_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CA_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CA_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MG", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MG_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MG_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MG_HIGH", columnIdx++, false));

            // The groups continue without gaps: S takes 38 to 41 and ZN 42 to 45.
            tissueTestColumns.Add(new TissueTestRawImportColumn("S", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("S_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("S_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("S_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ZN", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ZN_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ZN_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("ZN_HIGH", columnIdx++, false));

            // MN starts at 46, FE at 50 and CU at 54, each spanning four indices.
            tissueTestColumns.Add(new TissueTestRawImportColumn("MN", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MN_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MN_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MN_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("FE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("FE_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("FE_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("FE_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CU", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CU_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CU_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CU_HIGH", columnIdx++, false));

            // B takes 58 to 61, MO 62 to 65 and AL 66 to 69, then NA 70 to 73 and CL 74 to 77. The
            // MO and AL groups are the ones the mapping places in Result_JSON.
            tissueTestColumns.Add(new TissueTestRawImportColumn("B", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("B_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("B_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("B_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MO", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MO_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MO_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("MO_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("AL", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("AL_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("AL_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("AL_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NA", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NA_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NA_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NA_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CL", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CL_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CL_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CL_HIGH", columnIdx++, false));

            // Sixteen headers at 78 to 93 come in _ACT and _EXP pairs. The mapping reads none of
            // them, but taking any out would move EX1 and everything after it to lower indices.
            tissueTestColumns.Add(new TissueTestRawImportColumn("NS_ACT", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NS_EXP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NK_ACT", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("NK_EXP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("PS_ACT", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("PS_EXP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("PZN_ACT", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("PZN_EXP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("KMG_ACT", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("KMG_EXP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("KMN_ACT", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("KMN_EXP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CAB_ACT", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("CAB_EXP", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("FEMN_ACT", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("FEMN_EXP", columnIdx++, false));

            // Three groups of five end the list: EX1 at 94, EX2 at 99 and EX3 at 104. EX3_HIGH at
            // 108 is the last index.
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX1", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX1_FEECD", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX1_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX1_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX1_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX2", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX2_FEECD", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX2_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX2_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX2_HIGH", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX3", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX3_FEECD", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX3_RATE", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX3_LOW", columnIdx++, false));
            tissueTestColumns.Add(new TissueTestRawImportColumn("EX3_HIGH", columnIdx++, false));

            return tissueTestColumns;
        }
    }
}
