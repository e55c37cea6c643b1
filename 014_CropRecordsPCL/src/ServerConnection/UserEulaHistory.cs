/*
 * Holds the data shapes for recording a user's EULA acceptance and for describing one stored
 * acceptance. AddNewUserEulaHistory fills AddNewUserEulaHistoryRequestDTO from its arguments and
 * sends it to the server.
 */
using System;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class AddNewUserEulaHistoryRequestDTO
    {
        public AddNewUserEulaHistoryRequestDTO()
        {
            
        }

        /// <summary>
        /// The id of the user accepting the EULA
        /// </summary>
        public Guid UserID { get; set; }

        public Guid ClientDeviceID { get; set; }

        public string EulaVersion { get; set; }

        public long AcceptedDateUtcTicks { get; set; }

        /// <summary>
        /// AddNewUserEulaHistory always sets ContactID from its argument, so the Guid.Empty default
        /// applies only to other constructions.
        /// </summary>
        public Guid ContactID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// UserEulaHistoryDTO adds readable user, device and company details to the fields of the
    /// request.
    /// </summary>
    public class UserEulaHistoryDTO
    {
        public Guid UserEulaHistoryID { get; set; }

        public Guid UserID { get; set; }

        public string UserName { get; set; }

        public Guid ClientDeviceID { get; set; }

        public string ClientDeviceDescription { get; set; }

        public string EulaVersion { get; set; }

        public long AcceptedDateUtcTicks { get; set; }

        public string CompanyName { get; set; } = "";

        public string CompanyType { get; set; } = "";

        public string UserRoleAtCompany { get; set; } = "";
    }
}
