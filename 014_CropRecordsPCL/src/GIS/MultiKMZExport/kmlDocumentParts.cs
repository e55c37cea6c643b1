using System.Collections.Generic;
using CropRecordsPCL.ElnoRex;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
	/// <summary>
	/// The region of the document: the box it covers and the level of detail at which viewers
	/// show it.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentRegion
	{
		public kmlDocumentRegionLatLonAltBox LatLonAltBox { get; set; }

		public kmlDocumentRegionLod Lod { get; set; }
	}

	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentRegionLod
	{
		public int minLodPixels { get; set; }
	}

	/// <summary>
	/// The outline of the overlay, drawn as a line string.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentPlacemark
	{
		public kmlDocumentPlacemarkLineString LineString { get; set; }
	}

	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentPlacemarkLineString
	{
		public int tessellate { get; set; }

		/// <summary>
		/// One "lon,lat" pair a line.
		/// </summary>
		public string coordinates { get; set; }
	}

	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentGroundOverlayIcon
	{
		/// <summary>
		/// The image's path inside the KMZ.
		/// </summary>
		public string href { get; set; }
	}

	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentScreenOverlayIcon
	{
		public string href { get; set; }
	}

	/// <summary>
	/// Written as ExtendedData/SWATStatistics/ZoneStatistics, one element a zone, as CRKmz reads
	/// it back.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentGroundOverlayExtendedData
	{
		public List<ZoneStatistics> SWATStatistics { get; set; }
	}
}
