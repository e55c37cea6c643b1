/*
 * Handles a received "fertilizingunit" revision by resolving Obj_FertilizingUnit_V1_Factory from
 * the dependency-injection container on each call and returning its result. The container comes in
 * through the constructor. FastUpdates is passed by reference.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JalmeDor.Core;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    #region Factory

    [Attribute_SyncObjectName_Received("fertilizingunit")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_FertilizingUnit_V1_Factory1 : IObj_Factory
    {
        /// <summary>
        /// Resolution happens per call rather than once here, so the container's registered
        /// lifetime decides whether callers share a factory instance. GetRequiredService throws if
        /// the type is not registered.
        /// </summary>
        IServiceProvider serviceProvider;
        public Obj_FertilizingUnit_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return serviceProvider.GetRequiredService<Obj_FertilizingUnit_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    #endregion
}
