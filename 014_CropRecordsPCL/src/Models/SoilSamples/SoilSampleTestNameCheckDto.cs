/*
 * Result of checking a soil test sample name: whether it is up to date, a reason, and the related
 * name and field-area IDs.
 */
using System;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilSamples
{
    public class SoilSampleTestNameCheckDto
    {
        public bool IsUpToDate { get; set; }
        public string Reason { get; set; } = string.Empty;
        public Guid SoilTestSampleNameID { get; set; }

        public Guid SoilTestFieldAreaID { get; set; }
    }
}
