/*
 * Handles received "variableratemapreport" sync revisions by resolving
 * Obj_VariableRateMapReport_V1_Factory from the injected service provider. The revision, device
 * user and FastUpdates are forwarded to it by reference.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsCore;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratemapreport")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_VariableRateMapReport_V1_Factory1 : IObj_Factory
    {
        IServiceProvider serviceProvider;
        public Obj_VariableRateMapReport_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Every ObjectVersion goes to the V1 factory here; GetRequiredService throws if that
            // factory is not registered.
            return serviceProvider.GetRequiredService<Obj_VariableRateMapReport_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
