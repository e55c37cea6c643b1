/*
 * Describes a soil test sample name within a field and a field area, with sort order, obsolete
 * flag, sampling method text and a list of CRPointD2 locations.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.GIS;


namespace CropRecordsPCL.Models
{
	public interface ISoilTestSampleNameProperties
	{
		Guid FieldID { get; set; }
		bool Obsolete { get; set; }
		string SampleName { get; set; }
		Guid SoilTestFieldAreaID { get; set; }
		Guid SoilTestSampleNameID { get; set; }
		long SortOrder { get; set; }
		string SamplingMethod { get; set; }  // 1.14.2 added
		List<CRPointD2> Locations { get; set; }

	}
}
