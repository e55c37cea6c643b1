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

        // The boxes are read from the server and kept there; there is no local row to load, save
        // or delete.
        public Guid RowID() { return Guid.Empty; }
        public bool Load(Guid FarmEquipmentIDToLoad) { return false; }
        public bool Save() { return false; }
        public bool Delete() { return false; }
        public bool Delete(bool AddRevision) { return false; }
    }
}
