/*
 * Full record of one login configuration: ids, serial number, credentials with a separate vector
 * string, enabled and deleted flags, token data and a failure counter.
 */
using System;

namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser
{
    public class GeoprospectorsUserDto
    {
        public Guid GeoprospectorsLoginId { get; set; } = Guid.Empty;
        public Guid CompanyId { get; set; } = Guid.Empty;
        public string SerialNumber { get; set; } = string.Empty;
        public string GeoprospectorsUserName { get; set; } = string.Empty;
        public string GeoprospectorsPassword { get; set; } = string.Empty;
        public string GeoprospectorsPasswordVector { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public bool Enabled { get; set; }
        public bool Deleted { get; set; }
        public string AccessToken { get; set; } = string.Empty;
        /// <summary>
        /// Both token times default to DateTime.MinValue, so a record with no token data carries
        /// the earliest possible date in each.
        /// </summary>
        public DateTime AccessTokenCreation { get; set; } = DateTime.MinValue;
        public DateTime AccessTokenExpiration { get; set; } = DateTime.MinValue;
        public int FailedConnectionAttempts { get; set; }
    }
}
