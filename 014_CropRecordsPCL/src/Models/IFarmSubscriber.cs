/*
 * Subscription of a client device to a farm, with flags for allowing edits and for initialization.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmSubscriber
{
    bool AllowEdits { get; set; }
    Guid ClientDeviceID { get; set; }
    Guid FarmID { get; set; }
    Guid FarmSubscriberID { get; set; }
    bool Initialized { get; set; }

    void Delete();

    void Delete(bool AddRevision);

    bool Load(Guid FarmSubscriberIDToLoad);

    Guid RowID();

    void Save();
}
