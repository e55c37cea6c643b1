/*
 * Carries one soil test sample name with its sampling method, the field area it belongs to, and a
 * list of point locations.
 */
using CropRecordsPCL.GIS;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public class SoilTestSampleNameAndFieldArea_Stub
    {
        public Guid SoilTestSampleNameID { get; set; } = Guid.Empty;
        public string SoilTestSampleName { get; set; } = "";

        public string SamplingMethod { get; set; } = string.Empty;

        public Guid SoilTestFieldAreaID { get; set; } = Guid.Empty;
        public string SoilTestFieldArea { get; set; } = "";

        /// <summary>
        /// Starts as an empty list rather than null, so points can be added directly.
        /// </summary>
        public List<CRPointD2> Locations { get; set; } = new List<CRPointD2>();
    }
}
