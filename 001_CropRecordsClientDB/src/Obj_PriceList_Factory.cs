/*
 * Receives synced "pricelist" revisions and routes each to a handler by its object version. The
 * caller's fast-update list is passed through by reference, so the chosen handler appends the row
 * and its revision to it.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("pricelist")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_PriceList_Factory : IObj_Factory
    {
        Obj_PriceList_V1_Factory obj_PriceList_V1_Factory;
        Obj_PriceList_V2_Factory obj_PriceList_V2_Factory;

        public Obj_PriceList_Factory(Obj_PriceList_V1_Factory obj_PriceList_V1_Factory, Obj_PriceList_V2_Factory obj_PriceList_V2_Factory)
        {
            this.obj_PriceList_V1_Factory = obj_PriceList_V1_Factory;
            this.obj_PriceList_V2_Factory = obj_PriceList_V2_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only version 1 goes to the first handler; 2 and every other value, including 0 or a
            // higher future number, go to the version-2 handler.
            if (revision.ObjectVersion == 1)
            {                
                return obj_PriceList_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return obj_PriceList_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }
}
