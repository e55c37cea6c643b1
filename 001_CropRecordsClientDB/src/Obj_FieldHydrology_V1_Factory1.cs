/*
 * Holds two pieces. The first is an extension that lets a contact write a FieldHydrology_Desktop
 * row exactly when FieldManager grants write access to the row's parent Field. The second is a
 * handler for received "fieldhydrology" sync revisions. The handler keeps the service provider
 * given to its constructor. For each revision, it resolves from that provider the factory that
 * matches the revision's ObjectVersion, then forwards the revision, device user and fast-update
 * list to it. Versions 1 to 13 map one to one, and any other value goes to the V14 factory.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FieldHydrology_Manager
    {
        public static bool UserHasWriteAccess(this FieldHydrology_Desktop fieldHydrologyDesktop, Contact contact)
        {
            bool ret = false;

            // The parent Field is built from the row's DBInfo and FieldID and checked directly. No
            // empty-id or existence test runs first, unlike the field-operation checks.
            if (FieldManager.UserHasWriteAccess(new Field(fieldHydrologyDesktop.DBInfo, fieldHydrologyDesktop.FieldID), contact))
            {
                ret = true;
            }

            return ret;
        }
    }

    [Attribute_SyncObjectName_Received("fieldhydrology")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FieldHydrology_V1_Factory1 : IObj_Factory
    {
        /// <summary>
        /// This provider is held for the handler's lifetime. Each ProcessRevision call resolves its
        /// versioned factory from it instead of keeping factory instances.
        /// </summary>
        IServiceProvider serviceProvider;
        public Obj_FieldHydrology_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // GetRequiredService throws when the chosen factory type is not registered, so V1 to
            // V14 each need a registration. For example, ObjectVersion 9 resolves
            // Obj_FieldHydrology_V9_Factory, while 15 or 0 resolves V14.
            if (revision.ObjectVersion == 1)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 2)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V2_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 3)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V3_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 4)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V4_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 5)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V5_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 6)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V6_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 7)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V7_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 8)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V8_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 9)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V9_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 10)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V10_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 11)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V11_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 12)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V12_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 13)
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V13_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return serviceProvider.GetRequiredService<Obj_FieldHydrology_V14_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
