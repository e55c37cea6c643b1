/*
 * Plain data holder for a notification, with public fields only and no database code. Unlike the
 * row class it carries a FarmContactName, and it calls the referenced row RowID.
 */
using System;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    public class FarmContactNotificationStub
    {
        public Guid FarmContactNotificationID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public string FarmContactName = "";
        public bool Viewed;
        public string Description = "";
        public string NotificationType = "";
        public Guid RowID = Guid.Empty;
        public DateTime NotificationDate = DateTime.UtcNow;
        public string NotificationPriority = "";
        public Guid EditedByFarmContactID = Guid.Empty;
    }
}
