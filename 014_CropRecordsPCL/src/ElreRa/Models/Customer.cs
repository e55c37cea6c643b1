/*
 * Maps one customer record to a single XML element through XmlSerializer, with each contact and
 * address field stored as a one-letter attribute. Every property starts as an empty string, so an
 * attribute missing on read leaves its property empty rather than null. The ShouldSerialize
 * methods decide per field whether that attribute is written at all.
 */
using System.Xml.Serialization;

namespace ElreRa.Models
{
    public class Customer
    {
        /// <summary>
        /// CustomerId has no ShouldSerialize method, so its attribute is written even when the
        /// value is empty. All other fields are dropped from the output when they are null or
        /// empty.
        /// </summary>
        [XmlAttribute("A")]
        public string CustomerId { get; set; } = string.Empty;

        [XmlAttribute("B")]
        public string CustomerLastName { get; set; } = string.Empty;

        [XmlAttribute("C")]
        public string CustomerFirstName { get; set; } = string.Empty;

        [XmlAttribute("D")]
        public string CustomerStreet { get; set; } = string.Empty;

        [XmlAttribute("E")]
        public string CustomerPOBox { get; set; } = string.Empty;

        [XmlAttribute("F")]
        public string CustomerPostalCode { get; set; } = string.Empty;

        [XmlAttribute("G")]
        public string CustomerCity { get; set; } = string.Empty;

        [XmlAttribute("H")]
        public string CustomerState { get; set; } = string.Empty;

        [XmlAttribute("I")]
        public string CustomerCountry { get; set; } = string.Empty;

        [XmlAttribute("J")]
        public string CustomerPhone { get; set; } = string.Empty;

        [XmlAttribute("K")]
        public string CustomerMobile { get; set; } = string.Empty;

        [XmlAttribute("L")]
        public string CustomerLicenseNumber { get; set; } = string.Empty;

        [XmlAttribute("M")]
        public string CustomerEmail { get; set; } = string.Empty;

        /// <summary>
        /// Omitting an empty attribute still round-trips correctly. Reading the XML back skips the
        /// missing attribute, and the property keeps its string.Empty default, which matches the
        /// value that was not written.
        /// </summary>
        public bool ShouldSerializeCustomerLastName() => !string.IsNullOrEmpty(CustomerLastName);
        public bool ShouldSerializeCustomerFirstName() => !string.IsNullOrEmpty(CustomerFirstName);
        public bool ShouldSerializeCustomerStreet() => !string.IsNullOrEmpty(CustomerStreet);
        public bool ShouldSerializeCustomerPOBox() => !string.IsNullOrEmpty(CustomerPOBox);
        public bool ShouldSerializeCustomerPostalCode() => !string.IsNullOrEmpty(CustomerPostalCode);
        public bool ShouldSerializeCustomerCity() => !string.IsNullOrEmpty(CustomerCity);
        public bool ShouldSerializeCustomerState() => !string.IsNullOrEmpty(CustomerState);
        public bool ShouldSerializeCustomerCountry() => !string.IsNullOrEmpty(CustomerCountry);
        public bool ShouldSerializeCustomerPhone() => !string.IsNullOrEmpty(CustomerPhone);
        public bool ShouldSerializeCustomerMobile() => !string.IsNullOrEmpty(CustomerMobile);
        public bool ShouldSerializeCustomerLicenseNumber() => !string.IsNullOrEmpty(CustomerLicenseNumber);
        public bool ShouldSerializeCustomerEmail() => !string.IsNullOrEmpty(CustomerEmail);
    }
}
