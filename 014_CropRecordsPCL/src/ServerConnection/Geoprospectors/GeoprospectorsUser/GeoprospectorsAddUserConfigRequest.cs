/*
 * Request for adding a login configuration, built through its constructor from a user name,
 * password, serial number, description and company id.
 */
using System;

namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser
{
    public class GeoprospectorsAddUserConfigRequest
    {
        public Guid LoginId { get; set; } = Guid.Empty;
        public string UserName { get; set; } = string.Empty;
        public string SerialNumber { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public Guid CompanyId { get; set; } = Guid.Empty;

        public GeoprospectorsAddUserConfigRequest(string userName, string password, string serialNumber, string description, Guid companyId)
        {
            // Each new request gets a fresh random login id here, so two requests built from the
            // same inputs carry different ids.
            LoginId = Guid.NewGuid();
            UserName = userName;
            Password = password;
            SerialNumber = serialNumber;
            Description = description;
            CompanyId = companyId;
        }
    }
}
