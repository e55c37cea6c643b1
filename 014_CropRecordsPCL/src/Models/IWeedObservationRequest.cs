/*
 * Declares a weed observation request tied to a field work order both by Guid and by a property
 * named IFieldWorkOrder, with synchronous Load, Save and two Delete overloads.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models
{
    public interface IWeedObservationRequest
    {
        string Description { get; set; }
        IFieldWorkOrder IFieldWorkOrder { get; set; }
        Guid FieldWorkOrderID { get; set; }
        string Notes { get; set; }
        Guid WeedObservationRequestID { get; set; }
        string WeedObservationRequestType { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid WeedObservationRequestIDToLoad);
        Guid RowID();
        void Save();
    };
}
