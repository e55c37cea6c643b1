/*
 * Reports the outcome of importing soil tests: the counts imported and failed, an error flag and
 * message, and a list of per-test results. Each result carries its status, the sample names found
 * and the candidate stored sample names it might match, each with its field and farms.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public class ImportEldafenResults
    {
        /// <summary>
        /// A public field rather than a property, started as an empty list so results can be added
        /// without a null check.
        /// </summary>
        public List<ImportEldafenSoilTestResult> ImportErrors = new();

        public int NumberImported { get; set; }
        public int NumberFailed { get; set; }
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
    }

    public class ImportEldafenSoilTestResult
    {
        public int? ReferenceNumber { get; set; }
        public string ImportIdentifier { get; set; } = "";
        /// <summary>
        /// "None" is the status before any outcome is set.
        /// </summary>
        public string Status { get; set; } = "None";
        public string SoilTestSampleName { get; set; } = "";
        public string AlternateSampleName { get; set; } = "";
        public List<ImportEldafenSoilTestResult_SampleName> MatchingSampleNames { get; set; } = new();
    }

    public class ImportEldafenSoilTestResult_SampleName
    {
        /// <summary>
        /// Guid.Empty is the default, meaning no stored sample name is attached.
        /// </summary>
        public Guid SoilTestSampleNameID { get; set; } = Guid.Empty;
        public string SampleName { get; set; } = "";
        public Guid FieldID { get; set; } = Guid.Empty;
        public string FieldName { get; set; } = "None";
        /// <summary>
        /// All farm names go into one string, which defaults to "None" when none is set.
        /// </summary>
        public string FarmNames { get; set; } = "None";
    }
}
