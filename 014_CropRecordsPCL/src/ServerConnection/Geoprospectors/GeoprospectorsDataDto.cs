/*
 * Holds the data for one job file: ids, names, a file hash, and two dates whose kind is always
 * forced to Unspecified.
 */
using System;

namespace CropRecordsPCL.ServerConnection.Geoprospectors
{
    public class GeoprospectorsDataDto
    {
        public Guid DataId { get; set; } = Guid.Empty;
        public Guid LoginId { get; set; } = Guid.Empty;
        public string JobId { get; set; } = string.Empty;
        /// <summary>
        /// The backing field starts at DateTime.MinValue marked Unspecified, which is the same
        /// value the setter would store for MinValue.
        /// </summary>
        private DateTime _jobDate = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Unspecified);
        public string FieldName { get; set; } = string.Empty;
        public string FileHash { get; set; } = string.Empty;
        private DateTime _dateAdded = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Unspecified);
        public string AwsFileName { get; set; } = string.Empty;
        public string CompanyName { get; set; } = string.Empty;
        public DateTime JobDate
        {
            get { return _jobDate; }
            // SpecifyKind changes the kind without shifting the ticks, so a value of 10:00 UTC is
            // stored as a plain 10:00 with no zone attached.
            set { _jobDate = DateTime.SpecifyKind(value, DateTimeKind.Unspecified); }
        }
        public DateTime DateAdded
        {
            get { return _dateAdded; }
            set { _dateAdded = DateTime.SpecifyKind(value, DateTimeKind.Unspecified); }
        }
    }
}
