/*
 * Routes a received "blend" revision to one of three versioned factories, each resolved from the
 * dependency-injection container rather than constructed here. The container is supplied through
 * the constructor and stored. Each call picks a factory by revision.ObjectVersion and returns its
 * result, passing FastUpdates by reference.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using JalmeDor.Core;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    #region Factory

    [Attribute_SyncObjectName_Received("blend")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_Blend_V1_Factory1 : IObj_Factory
    {
        /// <summary>
        /// Set once by the constructor and used on every call to resolve the versioned factory.
        /// </summary>
        IServiceProvider serviceProvider;
        public Obj_Blend_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                // GetRequiredService throws InvalidOperationException if the requested factory
                // type is not registered, so each of the three factories must be registered in the
                // container.
                return serviceProvider.GetRequiredService<Obj_Blend_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 2)
            {
                return serviceProvider.GetRequiredService<Obj_Blend_V2_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                // Reached for any ObjectVersion other than 1 or 2, so 3, 4 and 0 all go to V3.
                return serviceProvider.GetRequiredService<Obj_Blend_V3_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    #endregion
}
