/*
 * Pairs a soil test sample name with its ID, both set through the constructor.
 */
using System;

namespace CropRecordsPCL.Models
{
    public class SoilTestSampleIDInfo
    {
        public SoilTestSampleIDInfo(Guid SoilTestSampleNameID, string SoilTestSampleName)
        {
            this.SoilTestSampleNameID = SoilTestSampleNameID;
            this.SoilTestSampleName = SoilTestSampleName;
        }
        /// <summary>
        /// The property initializers run before the constructor body, which then overwrites both
        /// values.
        /// </summary>
        public Guid SoilTestSampleNameID { get; set; } = Guid.Empty;
        public string SoilTestSampleName { get; set; } = "";
    }
}
