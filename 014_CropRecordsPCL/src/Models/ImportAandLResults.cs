/*
 * Plain data holders for the results of a soil test import. The top-level result carries counts,
 * an error flag and message, and a list of per-test results. Each per-test result lists candidate
 * sample names together with their field and farm names.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public class ImportAandLResults
    {
        public int NumberImported { get; set; }
        public int NumberFailed { get; set; }
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";    
        /// <summary>
        /// This is a public field, not a property, and it starts as an empty list so entries can be
        /// added without a null check.
        /// </summary>
        public List<ImportAandLSoilTestResult> ImportErrors = new List<ImportAandLSoilTestResult>();

        public ImportAandLResults(){}
    }
    public class ImportAandLSoilTestResult
    {
        public string ImportIdentifier { get; set; } = "";
        public string Status { get; set; } = "None";
        public string SoilTestSampleName { get; set; } = "";
        public string AlternateSampleName { get; set; } = "";
        public List<ImportAandLSoilTestResult_SampleName> MatchingSampleNames { get; set; } = new List<ImportAandLSoilTestResult_SampleName>();

        public ImportAandLSoilTestResult() { }
    }
    public class ImportAandLSoilTestResult_SampleName
    {
        public Guid SoilTestSampleNameID { get; set; } = Guid.Empty;
        public string SampleName { get; set; } = "";
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// Unlike the sample name, which starts empty, the field and farm names start as "None".
        /// </summary>
        public string FieldName { get; set; } = "None";
        public string FarmNames { get; set; } = "None";

        public ImportAandLSoilTestResult_SampleName() { }
    }
}
