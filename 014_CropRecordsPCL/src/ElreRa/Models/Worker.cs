using System.Xml.Serialization;

namespace ElreRa.Models
{
    /// <summary>
    /// Worker attributes run from A to M. Every one is optional except WorkerId, which has no
    /// ShouldSerialize method.
    /// </summary>
    public class Worker
    {
        /// <summary>
        /// * Optional - the unique identifier for the worker.
        /// </summary>
        [XmlAttribute("A")]
        public string WorkerId { get; set; } = string.Empty;

        /// <summary>
        /// * Optional - the workers last (surname) name.
        /// </summary>
        [XmlAttribute("B")]
        public string WorkerLastName { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerLastName()
        {
            return !string.IsNullOrEmpty(WorkerLastName);
        }

        /// <summary>
        /// * Optional - the workers first (given) name.
        /// </summary>
        [XmlAttribute("C")]
        public string WorkerFirstName { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerFirstName()
        {
            return !string.IsNullOrEmpty(WorkerFirstName);
        }


        /// <summary>
        /// * Optional - the street address of the worker.
        /// </summary>
        [XmlAttribute("D")]
        public string WorkerStreet { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerStreet()
        {
            return !string.IsNullOrEmpty(WorkerStreet);
        }

        /// <summary>
        /// * Optional - the postal box number of the worker.
        /// </summary>
        [XmlAttribute("E")]
        public string WorkerPOBox { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerPOBox()
        {
            return !string.IsNullOrEmpty(WorkerPOBox);
        }


        /// <summary>
        /// * Optional - the postal code of the worker.
        /// </summary>
        [XmlAttribute("F")]
        public string WorkerPostalCode { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerPostalCode()
        {
            return !string.IsNullOrEmpty(WorkerPostalCode);
        }

        /// <summary>
        /// * Optional - the city of the Worker
        /// </summary>
        [XmlAttribute("G")]
        public string WorkerCity { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerCity()
        {
            return !string.IsNullOrEmpty(WorkerCity);
        }

        /// <summary>
        /// * Optional - the state of the worker
        /// </summary>
        [XmlAttribute("H")]
        public string WorkerState { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerState()
        {
            return !string.IsNullOrEmpty(WorkerState);
        }

        /// <summary>
        /// * Optional - the country of the worker
        /// </summary>
        [XmlAttribute("I")]
        public string WorkerCountry { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerCountry()
        {
            return !string.IsNullOrEmpty(WorkerCountry);
        }

        /// <summary>
        /// * Optional - the worker's phone number
        /// </summary>
        [XmlAttribute("J")]
        public string WorkerPhone { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerPhone()
        {
            return !string.IsNullOrEmpty(WorkerPhone);
        }

        /// <summary>
        /// * Optional - the worker's mobile phone number
        /// </summary>
        [XmlAttribute("K")]
        public string WorkerMobile { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerMobile()
        {
            return !string.IsNullOrEmpty(WorkerMobile);
        }

        /// <summary>
        /// * Optional - the workers license number.
        /// </summary>
        [XmlAttribute("L")]
        public string WorkerLicenseNumber { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerLicenseNumber()
        {
            return !string.IsNullOrEmpty(WorkerLicenseNumber);
        }

        /// <summary>
        /// * Optional - the worker's email address.
        /// </summary>
        [XmlAttribute("M")]
        public string WorkerEmail { get; set; } = string.Empty;
        //Required, or else is removed
        public bool ShouldSerializeWorkerEmail()
        {
            return !string.IsNullOrEmpty(WorkerEmail);
        }
    }
}
