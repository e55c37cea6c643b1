using System.Collections.Generic;
using System.Xml.Serialization;

namespace ElreRa.Models
{
    /// <summary>
    /// A treatment zone is written with short XML names. The code, designator and colour are
    /// attributes; the map features, process data and guidance allocations are repeated child
    /// elements.
    /// </summary>
    public class TreatmentZone
    {
        /// <summary>
        /// * Optional - unique identifier for the treatment zone. If the field does not have treatment zones defined, this
        /// field should be omitted. Treatment Zone Codes will be associated with existing treatment zones when
        /// rescripting. If the treatment zone code of this TreatmentZone is not currently used for this field, a crop
        /// records treatment zone will be created.
        /// </summary>
        [XmlAttribute("A")]
        public string TreatmentZoneCode { get; set; } = string.Empty;

        //Required, or else is removed
        public bool ShouldSerializeTreatmentZoneCode()
        {
            return !string.IsNullOrEmpty(TreatmentZoneCode);
        }

        /// <summary>
        /// * Optional - A descriptive name for the Treatment Zone. If the field does not have treatment zones defined, this
        /// field should be omitted. The Treatment Zone Designator will be associated with existing treatment zones when
        /// rescripting. If the treatment zone designator of this TreatmentZone is not currently used for this field, a crop
        /// records treatment zone will be created.
        /// </summary>
        [XmlAttribute("B")]
        public string TreatmentZoneDesignator { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeTreatmentZoneDesignator()
        {
            return !string.IsNullOrEmpty(TreatmentZoneDesignator);
        }

        [XmlAttribute("C")]
        public string TreatmentZoneColour { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeTreatmentZoneColour()
        {
            return !string.IsNullOrEmpty(TreatmentZoneColour);
        }


        /// <summary>
        /// Each list gets its own element per item, with no wrapping element. An empty list writes
        /// nothing, so the element names must stay unique within a zone.
        /// </summary>
        [XmlElement("PDV")]
        public List<ProcessDataVariable> ProcessDataVariables { get; set; } = new();

        /// <summary>
        /// * Optional - list of polygonal map features.
        /// </summary>
        [XmlElement("PLN")]
        public List<Polygon> Polygons { get; set; } = new();

        /// <summary>
        /// * Optional - list of linear map features.
        /// </summary>
        [XmlElement("LSG")]
        public List<LineString> LineStrings { get; set; } = new();

        /// <summary>
        /// * Optional - list of point Map Features.
        /// </summary>
        [XmlElement("PNT")]
        public List<Point> Points { get; set; } = new();

        /// <summary>
        /// * Optional - list of guidance allocations.
        /// </summary>
        [XmlElement("GAN")]
        public List<GuidanceAllocation> GuidanceAllocations { get; set; } = new();
    }
}
