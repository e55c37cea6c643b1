using CropRecordsPCL.GIS;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Transfer shape of a sample name row, tied to a field and a field area.
    /// </summary>
    public class SoilTestSampleNameDto : ISoilTestSampleNameProperties
    {
        public Guid FieldID { get; set; }
        public bool Obsolete { get; set; }
        public string SampleName { get; set; } = string.Empty;
        
        //note: not sure why bothering with Samplingmethod. if their is ay possibility to combine this the use SamplingMethod should be elondated.
        public string SamplingMethod { get; set; } = string.Empty;
        public Guid SoilTestFieldAreaID { get; set; }
        public Guid SoilTestSampleNameID { get; set; }
        /// <summary>
        /// Ordering key for display; long so it is not bounded by int.
        /// </summary>
        public long SortOrder { get; set; }
        /// <summary>
        /// Defaults to an empty list, never null, so a name with no sample points can still be
        /// sent.
        /// </summary>
        public List<CRPointD2> Locations { get; set; } = new List<CRPointD2>();
    }
}
