/*
 * Two plain data holders with no behavior: FarmListItem pairs a farm with display strings, and
 * GetMainFarmContactsRow holds one contact row for a farm. String properties start as "" and Guids
 * as Guid.Empty, so a fresh instance has no null strings.
 */
using System;

namespace CropRecordsClientDB
{
    public class FarmListItem
    {
        public Farm_Desktop Farm { get; set; }
        public string PrimaryContact { get; set; } = "";
        public string PrimaryContactPhoneNumber { get; set; } = "";
        public string PrimaryContactEmail { get; set; } = "";
        public string ServiceProvider { get; set; } = "";
        public string ConsultantContact1 { get; set; } = "";
        public string ConsultantContact2 { get; set; } = "";
        public string BusinessRegion { get; set; } = "";
    }


    public class GetMainFarmContactsRow
    {
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public string Cellular { get; set; } = "";
        public string Email { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string Role { get; set; } = "";
    }
}
