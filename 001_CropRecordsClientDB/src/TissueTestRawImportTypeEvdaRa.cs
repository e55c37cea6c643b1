/*
 * Maps the rows of one lab export format into TissueTest objects. InitializeColumns declares the
 * expected headings in file order, with positions counted from 0. MapRawDataToTissueTests reads a
 * subset of those headings from each row, which arrives as a heading-to-value dictionary. The
 * sample-name list is fetched once per call and handed to TissueTest_Manager.AssignField for every
 * test. Each test is returned paired with its field-assignment result, one entry per input row in
 * input order, and an empty input gives an empty list.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB
{
    //2025-01-18: this class is a subclass of TissueTestRawImport. It is used to import tissue test data from the EvdaRa file format.
    //this class functions as the import file format definition and the import logic for this file type
    public class TissueTestRawImportTypeEvdaRa : TissueTestRawImport
    {
        public TissueTestRawImportTypeEvdaRa(DBInfo dbinfo) : base(dbinfo)
        {
        }

        /// <summary>
        /// Values are copied as the strings found in the row, with no number parsing here. The
        /// import path, file name and farm contact ID from this call are stamped on every test.
        /// </summary>
        public override List<TissueTestImportResult> MapRawDataToTissueTests( List<Dictionary<string,string>> tissueTestLines, Guid farmContactID, string importFilePath, string importFileName)
        {
            List<TissueTestImportResult> result = new List<TissueTestImportResult>();
            // The list is loaded once before the loop, so every row is matched against the same
            // list without querying again.
            List<TissueTestSampleIDInfo> lstTissueTestSampleNames = TissueTest_Manager.GetTissueTestSampleNames(dbInfo);

            foreach (Dictionary<string,string> line in tissueTestLines)
            {
                TissueTest tissueTest = new TissueTest(dbInfo);
                // Keys passed to GetDictValue must match the heading text declared in
                // InitializeColumns; for example, Sample ID is declared at position 5.
                tissueTest.SampleID = this.GetDictValue("Sample ID", line);
                tissueTest.Cu_ppm = this.GetDictValue("Cu", line);
                tissueTest.GrowthStage = this.GetDictValue("Crop Stage", line);
                tissueTest.Fe_ppm = this.GetDictValue("Fe", line);
                tissueTest.Mn_ppm = this.GetDictValue("Mn", line);
                tissueTest.Ca_Percent = this.GetDictValue("Ca", line);
                tissueTest.Mg_Percent = this.GetDictValue("Mg", line);
                tissueTest.K_Percent = this.GetDictValue("K", line);
                tissueTest.Na_Percent = this.GetDictValue("Na", line);
                tissueTest.Cl_Percent = this.GetDictValue("Cl", line);
                tissueTest.Zn_ppm = this.GetDictValue("Zn", line);
                tissueTest.S_Percent = this.GetDictValue("S", line);
                tissueTest.K_Interp = this.GetDictValue("K Rating", line);
                tissueTest.N_Interp = this.GetDictValue("N Rating", line);
                tissueTest.P_Interp = this.GetDictValue("P Rating", line);
                // N_Percent is taken from the N1(ppm) heading. The N1, N2, Total N and N2(ppm)
                // columns are declared but not read.
                tissueTest.N_Percent = this.GetDictValue("N1(ppm)", line);

                // Analytes without a property on TissueTest go into a TissueTestResult, which is
                // serialized to Result_JSON. Only Al is filled here, so the other TissueTestResult
                // fields are written as empty strings.
                TissueTestResult resultData = new TissueTestResult();
                resultData.Al_ppm = this.GetDictValue("Al", line);
                tissueTest.Result_JSON = JsonConvert.SerializeObject(resultData);


                tissueTest.Crop = this.GetDictValue("Intended Crop", line);                
                tissueTest.ImportPath = importFilePath;
                tissueTest.ImportFileName = importFileName;
                // This tag is stored on each test to record which importer produced it.
                tissueTest.ImportType = "EvdaRa";

                tissueTest.ImportedByFarmContactID = farmContactID;

                // AssignField is called after SampleID and the other fields are set, so the
                // assignment receives the completed test.
                TissueTestAssignFieldResult fieldAssignResult = TissueTest_Manager.AssignField(tissueTest, lstTissueTestSampleNames);
                TissueTestImportResult importResult = new TissueTestImportResult();
                importResult.TissueTest = tissueTest;
                importResult.AssignFieldResult = fieldAssignResult;
                // One result is appended per input line, whatever the assignment outcome;
                // AssignFieldResult carries that outcome alongside the test.
                result.Add(importResult);
  
            }
            return result;

        }

        /// <summary>
        /// Builds the expected heading list. Each column gets its heading text, its position from
        /// i, and false as the third argument for every entry. The 72 headings take positions 0 to
        /// 71; for example, Grower ID is 0 and Sample ID is 5. Many declared columns, such as OM,
        /// pH and CEC, are not read by MapRawDataToTissueTests.
        /// </summary>
        protected override List<TissueTestRawImportColumn> InitializeColumns()
         {
            List<TissueTestRawImportColumn> resultingColumns = new List<TissueTestRawImportColumn>();
            // Post-increment hands out the current value and then advances, so the first column
            // gets 0. Inserting a line here shifts every later position by one.
            int i = 0;
            resultingColumns.Add(new TissueTestRawImportColumn("Grower ID", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Field ID", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Zone ID/Grid", i++, false));
            // Crop Stage, at position 3, fills GrowthStage.
            resultingColumns.Add(new TissueTestRawImportColumn("Crop Stage", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Layer ID", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Sample ID", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Test Package", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Sample depth", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("OM", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("N1", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("N2", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Total N", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("N1(ppm)", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("N2(ppm)", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("VAST", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("SLAN", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("P-Bray", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("P-Olsen", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("K", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Ca", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Mg", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Zn", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Mn", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Fe", i++, false));
            // Al, at position 24, is the only value this format stores in Result_JSON.
            resultingColumns.Add(new TissueTestRawImportColumn("Al", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Cu", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("S", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Na", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Cl", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Salts 1", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Salts 2", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Excess Lime", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("pH", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Sub pH", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Buffer pH", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("CEC", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Solvita", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("H2O Nitrate", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("H2O Ammoniacal", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("C:N Ratio", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Organic N-WEON", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Inorganic N", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Mac WEON", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("WEOC", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Total Est N-Release", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Total P H3A", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Inorganic P H3A", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Organic P H3A", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Available P2O5", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("P-Sat", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("K H3A", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Ca H3A", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Ca-Sat", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Fe H3A", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Al H3A", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Fe & Al Factor", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("%K", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("%Mg", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("%Ca", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("%Na", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("%H", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Population", i++, false));
            // The three rating columns, at positions 62 to 64, feed N_Interp, P_Interp and
            // K_Interp.
            resultingColumns.Add(new TissueTestRawImportColumn("N Rating", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("P Rating", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("K Rating", i++, false));
            // Intended Crop, at position 65, supplies TissueTest.Crop.
            resultingColumns.Add(new TissueTestRawImportColumn("Intended Crop", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Yield Goal", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Nitrogen Recommendation", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Sulfur Recommendation", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Phosphorus Recomendation", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Potassium Recommendation", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Zinc Recommendation", i++, false));

            return resultingColumns;
        }

        
    }

}
