/*
 * Holds the result of a soil test sample name lookup, along with the sample name, field area,
 * field and farm IDs it matched.
 */
using System;

namespace CropRecordsPCL.Models
{
    public class SampleNameMatch
    {
        public string SamplingMethod;

        /// <summary>
        /// Starts as NotFound and the IDs start as Guid.Empty until a match fills them.
        /// </summary>
        public SampleNameSearchStatus result = SampleNameSearchStatus.NotFound;

        public Guid SoilTestSampleNameID = Guid.Empty;
        public Guid SoilTestFieldAreaID = Guid.Empty;
        public Guid FieldID = Guid.Empty; 
        public Guid FarmID = Guid.Empty;
        public string SoilTestSampleNameRaw = "";
    }
}
