/*
 * Records one EULA acceptance by a user on a client device, with the acceptance time stored as UTC
 * ticks, and summarizes whether the current EULA has been accepted. UserEulaInformation's
 * AcceptedDateUtcTicks starts at DateTime.MinValue ticks, which is 0, until a date is assigned.
 */
using System;

namespace CropRecordsPCL.Models
{
    public class UserEulaHistory
    {
        public UserEulaHistory(Guid userEulaHistoryId,Guid userId,Guid clientDeviceId,string eulaVersion,long acceptedDateUtcTicks,Guid contactId)
        {
            UserEulaHistoryID = userEulaHistoryId;
            UserID = userId;
            ClientDeviceID = clientDeviceId;
            EulaVersion = eulaVersion;
            AcceptedDateUtcTicks = acceptedDateUtcTicks;
            ContactID = contactId;
        }

        public Guid UserEulaHistoryID { get; set; }
        public Guid UserID { get; set; }
        public Guid ClientDeviceID { get; set; }
        public string EulaVersion { get; set; }
        public long AcceptedDateUtcTicks { get; set; }
        public Guid ContactID { get; set; }
    }

    public class UserEulaInformation
    {
        public bool HasAcceptedCurrentEula { get; set; }
        public Eula CurrentEula { get; set; }
        public long AcceptedDateUtcTicks { get; set; } = DateTime.MinValue.Ticks;
    }
}
