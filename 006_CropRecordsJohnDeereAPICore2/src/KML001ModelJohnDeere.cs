/*
 * Maps KML elements onto classes for XmlSerializer, nesting a document's style, folder, ground
 * overlay, region, view and placemark types. KML001 types bind elements in the KML 2.2 namespace
 * and KML002 types bind the 2.1 namespace. XmlSerializer matches an element only when both its
 * local name and its namespace agree, so an element from the other namespace is skipped and its
 * property stays null. Every value, including edges, angles and coordinates, is kept as the
 * element's raw text, so callers have to do any numeric parsing.
 */
using System.Xml.Serialization;

namespace CropRecordsJohnDeereAPICore2
{
    /// <summary>
    /// XmlRoot only takes effect when a type is serialized as the document root; once nested, the
    /// containing member's XmlElement name and namespace decide what binds.
    /// </summary>
    [XmlRoot(ElementName = "Lod", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001Lod
    {
        /// <summary>
        /// Level-of-detail limits stay as raw text, so a malformed number does not stop
        /// deserialization, and a missing element leaves its property null.
        /// </summary>
        [XmlElement(ElementName = "minLodPixels", Namespace = "http://www.opengis.net/kml/2.2")]
        public string MinLodPixels { get; set; }
        [XmlElement(ElementName = "maxLodPixels", Namespace = "http://www.opengis.net/kml/2.2")]
        public string MaxLodPixels { get; set; }
        [XmlElement(ElementName = "minFadeExtent", Namespace = "http://www.opengis.net/kml/2.2")]
        public string MinFadeExtent { get; set; }
        [XmlElement(ElementName = "maxFadeExtent", Namespace = "http://www.opengis.net/kml/2.2")]
        public string MaxFadeExtent { get; set; }
    }

    [XmlRoot(ElementName = "Region", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001Region
    {
        [XmlElement(ElementName = "LatLonAltBox", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001LatLonAltBox LatLonAltBox { get; set; }
        [XmlElement(ElementName = "Lod", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001Lod Lod { get; set; }
    }

    /// <summary>
    /// Each child of the overlay is matched by its own element name in the 2.2 namespace, so a
    /// child written in 2.1 is ignored and its property stays null.
    /// </summary>
    [XmlRoot(ElementName = "GroundOverlay", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001GroundOverlay
    {
        [XmlElement(ElementName = "name", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Name { get; set; }
        [XmlElement(ElementName = "LookAt", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001LookAt LookAt { get; set; }
        [XmlElement(ElementName = "Region", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001Region Region { get; set; }
        [XmlElement(ElementName = "Icon", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001Icon Icon { get; set; }
        [XmlElement(ElementName = "LatLonBox", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001LatLonBox LatLonBox { get; set; }
    }

    [XmlRoot(ElementName = "Folder", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001Folder
    {
        /// <summary>
        /// open is kept as text, so no boolean conversion happens and a value such as "1" is read
        /// exactly as written.
        /// </summary>
        [XmlElement(ElementName = "open", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Open { get; set; }
        /// <summary>
        /// A single property rather than a collection, so this type holds only one ground overlay
        /// per folder.
        /// </summary>
        [XmlElement(ElementName = "GroundOverlay", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001GroundOverlay GroundOverlay { get; set; }
    }

    /// <summary>
    /// The Placemark is in the 2.2 namespace, and its LineString is read from the 2.2 namespace as
    /// well.
    /// </summary>
    [XmlRoot(ElementName = "Placemark", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001Placemark
    {
        [XmlElement(ElementName = "LineString", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001LineString LineString { get; set; }
    }

    /// <summary>
    /// Document holds one Style, one Folder and one Placemark, each matched by element name in the
    /// 2.2 namespace.
    /// </summary>
    [XmlRoot(ElementName = "Document", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001Document
    {
        [XmlElement(ElementName = "name", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Name { get; set; }
        [XmlElement(ElementName = "open", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Open { get; set; }
        [XmlElement(ElementName = "Style", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001Style Style { get; set; }
        [XmlElement(ElementName = "Folder", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001Folder Folder { get; set; }
        [XmlElement(ElementName = "Placemark", Namespace = "http://www.opengis.net/kml/2.2")]
        public KML001Placemark Placemark { get; set; }
    }


    /// <summary>
    /// The KML002 types mirror their KML001 counterparts in the 2.1 namespace, so a file in that
    /// namespace has to be read through these types and not the KML001 ones.
    /// </summary>
    [XmlRoot(ElementName = "LatLonAltBox", Namespace = "http://earth.google.com/kml/2.1")]
    public class KML002LatLonAltBox
    {
        [XmlElement(ElementName = "north", Namespace = "http://earth.google.com/kml/2.1")]
        public string North { get; set; }
        [XmlElement(ElementName = "south", Namespace = "http://earth.google.com/kml/2.1")]
        public string South { get; set; }
        [XmlElement(ElementName = "east", Namespace = "http://earth.google.com/kml/2.1")]
        public string East { get; set; }
        [XmlElement(ElementName = "west", Namespace = "http://earth.google.com/kml/2.1")]
        public string West { get; set; }
    }

    /// <summary>
    /// KML002Lod maps only minLodPixels, so any other Lod children in a 2.1 file are dropped on
    /// reading.
    /// </summary>
    [XmlRoot(ElementName = "Lod", Namespace = "http://earth.google.com/kml/2.1")]
    public class KML002Lod
    {
        [XmlElement(ElementName = "minLodPixels", Namespace = "http://earth.google.com/kml/2.1")]
        public string MinLodPixels { get; set; }
    }

    [XmlRoot(ElementName = "Region", Namespace = "http://earth.google.com/kml/2.1")]
    public class KML002Region
    {
        [XmlElement(ElementName = "LatLonAltBox", Namespace = "http://earth.google.com/kml/2.1")]
        public KML002LatLonAltBox LatLonAltBox { get; set; }
        [XmlElement(ElementName = "Lod", Namespace = "http://earth.google.com/kml/2.1")]
        public KML002Lod Lod { get; set; }
    }
    [XmlRoot(ElementName = "LatLonBox", Namespace = "http://earth.google.com/kml/2.1")]
    public class KML002LatLonBox
    {
        [XmlElement(ElementName = "north", Namespace = "http://earth.google.com/kml/2.1")]
        public string North { get; set; }
        [XmlElement(ElementName = "south", Namespace = "http://earth.google.com/kml/2.1")]
        public string South { get; set; }
        [XmlElement(ElementName = "east", Namespace = "http://earth.google.com/kml/2.1")]
        public string East { get; set; }
        [XmlElement(ElementName = "west", Namespace = "http://earth.google.com/kml/2.1")]
        public string West { get; set; }
    }

    /// <summary>
    /// This type has the same four edges as KML002LatLonAltBox but binds 2.2, so swapping one for
    /// the other changes which files populate it.
    /// </summary>
    [XmlRoot(ElementName = "LatLonAltBox", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001LatLonAltBox
    {
        [XmlElement(ElementName = "north", Namespace = "http://www.opengis.net/kml/2.2")]
        public string North { get; set; }
        [XmlElement(ElementName = "south", Namespace = "http://www.opengis.net/kml/2.2")]
        public string South { get; set; }
        [XmlElement(ElementName = "east", Namespace = "http://www.opengis.net/kml/2.2")]
        public string East { get; set; }
        [XmlElement(ElementName = "west", Namespace = "http://www.opengis.net/kml/2.2")]
        public string West { get; set; }
    }

    /// <summary>
    /// The box edges stay as text exactly as the file writes them; nothing here checks that north
    /// lies above south.
    /// </summary>
    [XmlRoot(ElementName = "LatLonBox", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001LatLonBox
    {
        [XmlElement(ElementName = "north", Namespace = "http://www.opengis.net/kml/2.2")]
        public string North { get; set; }
        [XmlElement(ElementName = "south", Namespace = "http://www.opengis.net/kml/2.2")]
        public string South { get; set; }
        [XmlElement(ElementName = "east", Namespace = "http://www.opengis.net/kml/2.2")]
        public string East { get; set; }
        [XmlElement(ElementName = "west", Namespace = "http://www.opengis.net/kml/2.2")]
        public string West { get; set; }
    }

    /// <summary>
    /// Camera values stay as text, so a value such as "45.5" is read verbatim and any
    /// culture-dependent parsing is left to the caller.
    /// </summary>
    [XmlRoot(ElementName = "LookAt", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001LookAt
    {
        [XmlElement(ElementName = "longitude", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Longitude { get; set; }
        [XmlElement(ElementName = "latitude", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Latitude { get; set; }
        [XmlElement(ElementName = "altitude", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Altitude { get; set; }
        [XmlElement(ElementName = "range", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Range { get; set; }
        [XmlElement(ElementName = "tilt", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Tilt { get; set; }
        [XmlElement(ElementName = "heading", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Heading { get; set; }
    }

    [XmlRoot(ElementName = "Icon", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001Icon
    {
        /// <summary>
        /// The image reference is kept exactly as written, whether it is relative or absolute.
        /// </summary>
        [XmlElement(ElementName = "href", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Href { get; set; }
    }

    /// <summary>
    /// The XmlRoot here names the 2.1 namespace, but it applies only when this type is the root;
    /// when reached through KML001Placemark, the enclosing member's XmlElement decides the
    /// namespace.
    /// </summary>
    [XmlRoot(ElementName = "LineString", Namespace = "http://earth.google.com/kml/2.1")]
    public class KML001LineString
    {
        /// <summary>
        /// All the coordinate text is one string, so the tuples are not split: "1.5,52.1,0
        /// 1.6,52.2,0" comes back exactly as written, matched in the 2.2 namespace.
        /// </summary>
        [XmlElement(ElementName = "coordinates", Namespace = "http://www.opengis.net/kml/2.2")]
        public string Coordinates { get; set; }
    }

    [XmlRoot(ElementName = "Style", Namespace = "http://www.opengis.net/kml/2.2")]
    public class KML001Style
    {
        /// <summary>
        /// With no namespace given, this binds the unqualified id attribute, since XML attributes
        /// carry no namespace unless prefixed.
        /// </summary>
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
    }
}
