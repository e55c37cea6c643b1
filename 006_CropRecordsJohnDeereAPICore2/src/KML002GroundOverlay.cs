/*
 * Maps a KML 2.1 GroundOverlay element for XmlSerializer: a name, an Icon element whose href holds
 * the overlay's image reference, and a LatLonBox element.
 */
using System.Xml.Serialization;

namespace CropRecordsJohnDeereAPICore2;

[XmlRoot(ElementName = "GroundOverlay", Namespace = "http://earth.google.com/kml/2.1")]
public class KML002GroundOverlay
{
    /// <summary>
    /// XmlSerializer matches both element name and namespace, so each lowercase tag here must carry
    /// this exact KML 2.1 URI to be read or written.
    /// </summary>
    [XmlElement(ElementName = "name", Namespace = "http://earth.google.com/kml/2.1")]
    public string Name { get; set; }

    [XmlElement(ElementName = "Icon", Namespace = "http://earth.google.com/kml/2.1")]
    public KML002Icon Icon { get; set; }

    [XmlElement(ElementName = "LatLonBox", Namespace = "http://earth.google.com/kml/2.1")]
    public KML002LatLonBox LatLonBox { get; set; }
}

[XmlRoot(ElementName = "Icon", Namespace = "http://earth.google.com/kml/2.1")]
public class KML002Icon
{
    [XmlElement(ElementName = "href", Namespace = "http://earth.google.com/kml/2.1")]
    public string Href { get; set; }
}
