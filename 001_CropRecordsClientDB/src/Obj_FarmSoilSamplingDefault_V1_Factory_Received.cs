/*
 * Handles received "farmsoilsamplingdefault" sync revisions by resolving
 * Obj_FarmSoilSamplingDefault_V1_Factory from the service provider given to the constructor. Each
 * revision is then forwarded to that factory.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsCore;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("farmsoilsamplingdefault")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_FarmSoilSamplingDefault_V1_Factory_Received : IObj_Factory
    {
        /// <summary>
        /// Queried on each ProcessRevision call to resolve the factory.
        /// </summary>
        IServiceProvider serviceProvider;
        public Obj_FarmSoilSamplingDefault_V1_Factory_Received(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // GetRequiredService throws if the factory is not registered, instead of returning
            // null; FastUpdates goes by reference so the factory works on the caller's list.
            return serviceProvider.GetRequiredService<Obj_FarmSoilSamplingDefault_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

        }
    }
}
