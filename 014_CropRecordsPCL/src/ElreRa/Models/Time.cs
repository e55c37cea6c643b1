using System.Xml.Serialization;

namespace ElreRa.Models
{
    /// <summary>
    /// Each time entry is written as XML attributes A to D, and every value stays a string. A
    /// ShouldSerialize method drops an attribute whose value is empty or null, so a blank value
    /// never reaches the output.
    /// </summary>
    public class Time
    {
        public Time()
        {
        }

        /// <summary>
        /// Start and Stop are held as text with no parsing or validation here.
        /// </summary>
        [XmlAttribute("A")]
        public string Start { get; set; } = string.Empty;

        //Required, or else is removed
        public bool ShouldSerializeStart()
        {
            return !string.IsNullOrEmpty(Start);
        }

        [XmlAttribute("B")]
        public string Stop { get; set; } = string.Empty;

        //Required, or else is removed
        public bool ShouldSerializeStop()
        {
            return !string.IsNullOrEmpty(Stop);
        }

        [XmlAttribute("C")]
        public string Duration { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeDuration()
        {
            return !string.IsNullOrEmpty(Duration);
        }

        [XmlAttribute("D")]
        public string Type { get; set; } = string.Empty;

        //Required, or else is removed
        public bool ShouldSerializeType()
        {
            return !string.IsNullOrEmpty(Type);
        }
    }
}
