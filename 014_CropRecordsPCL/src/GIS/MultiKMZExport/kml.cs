/*
 * Object model that XmlSerializer turns into the KML 2.1 document inside the KMZ. KMZCreator fills
 * a kml root with one Document holding a Region, a list of screen overlays, a ground overlay and a
 * placemark. XmlSerializer takes element names from the property names, so lower-case names such
 * as name, north and rotation are the KML element names, and renaming a property changes the
 * output. Every type carries the KML 2.1 namespace, so the whole tree serialises in it.
 * Reference-type properties left null produce no element, while the decimal edges are always
 * written, as 0 when unset.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
	/// <summary>
	/// The root kml element, whose only child is Document.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://earth.google.com/kml/2.1", IsNullable = false)]
	public class kml
	{
		private kmlDocument _documentField;

		public kmlDocument Document
		{
			get
			{
				return this._documentField;
			}
			set
			{
				this._documentField = value;
			}
		}
	}

	/// <summary>
	/// Holds what a viewer shows: the document name, the Region that decides when it is drawn, the
	/// screen overlays, the ground overlay and the outline placemark. There is room for only one
	/// GroundOverlay and one Placemark.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocument
	{

		private string _nameField;

		private kmlDocumentRegion _regionField;

		private List<kmlDocumentScreenOverlay> _screenOverlays;

		private kmlDocumentGroundOverlay _groundOverlay;

		private kmlDocumentPlacemark _placemarkField;

		public string name
		{
			get
			{
				return this._nameField;
			}
			set
			{
				this._nameField = value;
			}
		}

		public kmlDocumentRegion Region
		{
			get
			{
				return this._regionField;
			}
			set
			{
				this._regionField = value;
			}
		}

		/// <summary>
		/// XmlElement on the list writes each item as a sibling ScreenOverlay element directly
		/// under Document, with no wrapping list element. An empty or null list writes none.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("ScreenOverlay")]
		public List<kmlDocumentScreenOverlay> ScreenOverlay
		{
			get
			{
				return this._screenOverlays;
			}
			set
			{
				this._screenOverlays = value;
			}
		}

		public kmlDocumentGroundOverlay GroundOverlay
		{
			get
			{
				return this._groundOverlay;
			}
			set
			{
				this._groundOverlay = value;
			}
		}

		public kmlDocumentPlacemark Placemark
		{
			get
			{
				return this._placemarkField;
			}
			set
			{
				this._placemarkField = value;
			}
		}
	}

	/// <summary>
	/// Drapes one image over the ground: Icon names the image file, and LatLonBox gives the four
	/// edges it is stretched to.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentGroundOverlay
	{

		private string nameField;

		private kmlDocumentGroundOverlayIcon iconField;

		private kmlDocumentGroundOverlayLatLonBox latLonBoxField;

		public string name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public kmlDocumentGroundOverlayIcon Icon
		{
			get
			{
				return this.iconField;
			}
			set
			{
				this.iconField = value;
			}
		}

		public kmlDocumentGroundOverlayLatLonBox LatLonBox
		{
			get
			{
				return this.latLonBoxField;
			}
			set
			{
				this.latLonBoxField = value;
			}
		}
		/// <summary>
		/// KMZCreator sets this only when zone statistics are supplied. Left null, it produces no
		/// ExtendedData element.
		/// </summary>
		public kmlDocumentGroundOverlayExtendedData ExtendedData { get; set; }
	}

	/// <summary>
	/// Edges in decimal degrees: north and south are latitudes, east and west are longitudes, all
	/// filled from the KMLFile extent.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentGroundOverlayLatLonBox
	{

		private decimal northField;

		private decimal southField;

		private decimal eastField;

		private decimal westField;

		public decimal north
		{
			get
			{
				return this.northField;
			}
			set
			{
				this.northField = value;
			}
		}

		public decimal south
		{
			get
			{
				return this.southField;
			}
			set
			{
				this.southField = value;
			}
		}

		public decimal east
		{
			get
			{
				return this.eastField;
			}
			set
			{
				this.eastField = value;
			}
		}

		public decimal west
		{
			get
			{
				return this.westField;
			}
			set
			{
				this.westField = value;
			}
		}
	}

	/// <summary>
	/// The same four edges for the Region, with no altitude fields, so the box is written without
	/// altitude limits.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentRegionLatLonAltBox
	{

		private decimal northField;

		private decimal southField;

		private decimal eastField;

		private decimal westField;

		public decimal north
		{
			get
			{
				return this.northField;
			}
			set
			{
				this.northField = value;
			}
		}

		public decimal south
		{
			get
			{
				return this.southField;
			}
			set
			{
				this.southField = value;
			}
		}

		public decimal east
		{
			get
			{
				return this.eastField;
			}
			set
			{
				this.eastField = value;
			}
		}

		public decimal west
		{
			get
			{
				return this.westField;
			}
			set
			{
				this.westField = value;
			}
		}
	}

	/// <summary>
	/// A picture fixed to the screen rather than the ground. overlayXY picks a point in the image,
	/// screenXY the screen point it is pinned to, and sizeXY the drawn size.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentScreenOverlay
	{
		private string nameField;
		private kmlDocumentScreenOverlayIcon iconField;
		private kmlDocumentScreenOverlayOverlayXY _overlayXY;
		private kmlDocumentScreenOverlayScreenXY _screenXY;
		/// <summary>
		/// Rotation is kept as text and written exactly as given; KMZCreator uses "0".
		/// </summary>
		private string _rotation;
		private kmlDocumentScreenOverlaySizeXY _sizeXY;

		public string name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public kmlDocumentScreenOverlayIcon Icon
		{
			get
			{
				return this.iconField;
			}
			set
			{
				this.iconField = value;
			}
		}

		public kmlDocumentScreenOverlayOverlayXY overlayXY
		{
			get
			{
				return this._overlayXY;
			}
			set
			{
				this._overlayXY = value;
			}
		}

		public kmlDocumentScreenOverlayScreenXY screenXY
		{
			get
			{
				return this._screenXY;
			}
			set
			{
				this._screenXY = value;
			}
		}

		public kmlDocumentScreenOverlaySizeXY sizeXY
		{
			get
			{
				return this._sizeXY;
			}
			set
			{
				this._sizeXY = value;
			}
		}

		public string rotation
		{
			get
			{
				return this._rotation;
			}
			set
			{
				this._rotation = value;
			}
		}
	}

	/// <summary>
	/// Screen point for a ScreenOverlay. Fraction units run from 0 to 1 across the view, with y
	/// measured from the bottom, so y 1 is the top edge.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentScreenOverlayScreenXY
	{

		/// <summary>
		/// XmlAttribute writes x, y, xunits and yunits as attributes of the element, which is the
		/// form KML expects for these positions.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double x { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double y { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string xunits { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string yunits { get; set; }
	}

	/// <summary>
	/// Drawn size of a ScreenOverlay. KMZCreator sets 0 pixels on both axes, which KML reads as the
	/// image's native size.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentScreenOverlaySizeXY
	{

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double x { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double y { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string xunits { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string yunits { get; set; }
	}

	/// <summary>
	/// Point within the overlay image that is pinned to screenXY. In fractions, (0, 1) is the
	/// image's top-left corner and (0.5, 1) is its top centre.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
	public class kmlDocumentScreenOverlayOverlayXY
	{

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double x { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double y { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string xunits { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string yunits { get; set; }
	}
}
