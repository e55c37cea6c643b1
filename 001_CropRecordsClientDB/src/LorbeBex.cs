using System;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A plain data holder for field-box details, with no database access of its own.
    /// </summary>
    public class LorbeBex : ILorbeBex
    {
        public string LorbeBexName { get; set; }
        public string Notes { get; set; }
        public Double Latitude { get; set; }
        public Double Longitude { get; set; }
        public Int64 LastKnownDateTicks { get; set; }
        public string LandLocation { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string LegalFieldBoundryWKT { get; set; }

        public LorbeBex()
        {
        }
    }
}
