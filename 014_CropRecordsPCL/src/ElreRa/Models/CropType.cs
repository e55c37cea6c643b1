/*
 * Maps crop types and their varieties to and from XML through XmlSerializer, with each text
 * property read and written as a one-letter attribute. Varieties nest inside their crop type as
 * repeated CVT child elements. Paired ShouldSerialize methods keep empty values out of the written
 * XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ElreRa.Models
{
    public class CropType
    {
        [XmlAttribute("A")]
        public string CropTypeId { get; set; } = string.Empty;

        [XmlAttribute("B")]
        public string CropTypeDesignator { get; set; } = string.Empty;

        [XmlAttribute("C")]
        public string ProductGroupIdRef { get; set; } = string.Empty;

        /// <summary>
        /// Each CVT child element becomes one list item. A crop type with no CVT children keeps
        /// this empty list rather than null.
        /// </summary>
        [XmlElement("CVT")]
        public List<CropVariety> CropVarieties { get; set; } = new List<CropVariety>();

        /// <summary>
        /// XmlSerializer calls these methods before writing each attribute, so a null or empty
        /// value is left out instead of being written as an empty attribute.
        /// </summary>
        public bool ShouldSerializeCropTypeId() => !string.IsNullOrEmpty(CropTypeId);
        public bool ShouldSerializeCropTypeDesignator() => !string.IsNullOrEmpty(CropTypeDesignator);
        public bool ShouldSerializeProductGroupIdRef() => !string.IsNullOrEmpty(ProductGroupIdRef);
    }

    public class CropVariety
    {
        [XmlAttribute("A")]
        public string CropVarietyId { get; set; } = string.Empty;

        [XmlAttribute("B")]
        public string CropVarietyDesignator { get; set; } = string.Empty;

        [XmlAttribute("C")]
        public string ProductIdRef { get; set; } = string.Empty;

        public bool ShouldSerializeCropVarietyId() => !string.IsNullOrEmpty(CropVarietyId);
        public bool ShouldSerializeCropVarietyDesignator() => !string.IsNullOrEmpty(CropVarietyDesignator);
        public bool ShouldSerializeProductIdRef() => !string.IsNullOrEmpty(ProductIdRef);
    }
}
