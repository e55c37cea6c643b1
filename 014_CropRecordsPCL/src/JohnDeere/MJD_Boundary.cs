/*
 * Holds one boundary: its total and workable area, its polygons, and its name, source type and
 * modified time as strings that default to empty.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.JohnDeere
{
	public class MJD_Boundary
	{
		public MJD_MeasurementAsDouble Area { get; set; }
		public MJD_MeasurementAsDouble WorkableArea { get; set; }
		public List<MJD_Polygon> Multipolygons { get; set; }
		public string Name { get; set; } = "";
		public string SourceType { get; set; } = "";
		public string ModifiedTime { get; set; } = "";
	}
}
