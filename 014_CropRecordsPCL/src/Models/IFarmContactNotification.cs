/*
 * Notification addressed to a farm contact, recording the contact who edited it, its type,
 * priority and date, a viewed flag and a RefRowID Guid; Save and Delete return nothing while Load
 * returns bool.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmContactNotification
{
    string Description { get; set; }
    Guid EditedByFarmContactID { get; set; }
    Guid FarmContactID { get; set; }
    Guid FarmContactNotificationID { get; set; }
    DateTime NotificationDate { get; set; }
    string NotificationPriority { get; set; }
    string NotificationType { get; set; }
    Guid RefRowID { get; set; }
    bool Viewed { get; set; }

    void Delete();

    void Delete(bool AddRevision);

    bool Load(Guid FarmContactNotificationIDToLoad);

    Guid RowID();

    void Save();
}
