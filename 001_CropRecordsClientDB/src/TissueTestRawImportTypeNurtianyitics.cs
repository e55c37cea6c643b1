/*
 * Maps the rows of a second lab export format into TissueTest objects, following the same pattern
 * as the other raw importer. InitializeColumns declares 23 headings at positions 0 to 22.
 * MapRawDataToTissueTests reads a subset of them from each heading-to-value dictionary. Sample
 * names are fetched once per call, every test is passed to TissueTest_Manager.AssignField, and one
 * result per input row is returned in input order.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB
{
    //2025-01-18: this class is a subclass of TissueTestRawImport. It is used to import tissue test data from the Nurtianyitics file format.
    //this class functions as the import file format definition and the import logic for this file type

    public class TissueTestRawImportTypeNurtianyitics : TissueTestRawImport
    {
        public TissueTestRawImportTypeNurtianyitics(DBInfo dbinfo) : base(dbinfo)
        {
        }

        /// <summary>
        /// An empty input list gives an empty result. Values are copied as strings without parsing.
        /// </summary>
        public override List<TissueTestImportResult> MapRawDataToTissueTests(List<Dictionary<string,string>> tissueTestLines, Guid farmContactID, string importFilePath, string importFileName)
        {
            List<TissueTestImportResult> result = new List<TissueTestImportResult>();

            List<TissueTestSampleIDInfo> lstTissueTestSampleNames = TissueTest_Manager.GetTissueTestSampleNames(dbInfo);

            foreach (Dictionary<string,string> line in tissueTestLines)
            {
                    TissueTest tissueTest = new TissueTest(dbInfo);
                    // Id goes to ReportNumber and Sample Timing goes to ImportDescription; the
                    // other raw importer sets neither field.
                    tissueTest.ReportNumber = this.GetDictValue("Id", line);
                    tissueTest.ImportDescription = this.GetDictValue("Sample Timing", line);

                    // The Field Name column becomes SampleID, and AssignField later receives that
                    // value on the test when matching against sample names.
                    tissueTest.SampleID = this.GetDictValue("Field Name", line);

                    tissueTest.N_Percent = this.GetDictValue("Total N %", line);
                    tissueTest.S_Percent = this.GetDictValue("S %", line);
                    tissueTest.S_Percent = this.GetDictValue("S %", line);
                    tissueTest.P_Percent = this.GetDictValue("P %", line);
                    tissueTest.K_Percent = this.GetDictValue("K %", line);
                    tissueTest.Mg_Percent = this.GetDictValue("Mg %", line);
                    tissueTest.Ca_Percent = this.GetDictValue("Ca %", line);
                    tissueTest.Na_Percent = this.GetDictValue("Na ppm", line);
                    // This key has two spaces between B and ppm, matching the declared heading
                    // exactly. The keys here must stay identical to those in InitializeColumns.
                    tissueTest.B_ppm = this.GetDictValue("B  ppm", line);
                    tissueTest.Zn_ppm = this.GetDictValue("Zn ppm", line);
                    tissueTest.Mn_ppm = this.GetDictValue("Mn ppm", line);
                    tissueTest.Fe_ppm = this.GetDictValue("Fe ppm", line);
                    tissueTest.Cu_ppm = this.GetDictValue("Cu ppm", line);                    

                    // Al and Mo have no TissueTest property, so they are kept in the serialized
                    // TissueTestResult; its other fields stay empty strings.
                    TissueTestResult resultData = new TissueTestResult();
                    resultData.Al_ppm = this.GetDictValue("Al ppm", line);
                    resultData.Mo_ppm = this.GetDictValue("Mo ppm", line);
                    tissueTest.Result_JSON = JsonConvert.SerializeObject(resultData);

                    tissueTest.ImportPath = importFilePath;
                    tissueTest.ImportFileName = importFileName;
                    // This tag is stored on each test to record which importer produced it.
                    tissueTest.ImportType = "Nurtianyitics";

                    tissueTest.ImportedByFarmContactID = farmContactID;

                    // AssignField runs after every field is set, using the sample-name list
                    // fetched before the loop.
                    TissueTestAssignFieldResult fieldAssignResult = TissueTest_Manager.AssignField(tissueTest, lstTissueTestSampleNames);
                    TissueTestImportResult importResult = new TissueTestImportResult();
                    importResult.TissueTest = tissueTest;
                    importResult.AssignFieldResult = fieldAssignResult;
                    result.Add(importResult);

            }
            return result;
        }

        /// <summary>
        /// Positions follow declaration order from 0, so Id is 0, Field Name is 2 and Ni ppm is 22.
        /// Every column passes false as the third argument. Sample Date, NO3-N %, Si, Se, Co and Ni
        /// are declared but not read by MapRawDataToTissueTests.
        /// </summary>
        protected override List<TissueTestRawImportColumn> InitializeColumns() { 
            List<TissueTestRawImportColumn> resultingColumns = new List<TissueTestRawImportColumn>();
            int i = 0;
            resultingColumns.Add(new TissueTestRawImportColumn("Id", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Sample Timing", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Field Name", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Sample Date", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Total N %", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("NO3-N %", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("S %", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("P %", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("K %", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Mg %", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Ca %", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Na ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("B  ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Zn ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Mn ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Fe ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Cu ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Al ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Si ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Mo ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Se ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Co ppm", i++, false));
            resultingColumns.Add(new TissueTestRawImportColumn("Ni ppm", i++, false));

            return resultingColumns;

        }

    }


}
