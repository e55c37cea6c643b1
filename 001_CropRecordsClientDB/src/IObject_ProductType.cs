/*
 * Applies received sync revisions for product types to the local database. Obj_ProductType_Factory
 * is registered under the received name "producttype" and hands each revision to the V1 factory,
 * which reads the JSON payload as Obj_ProductType_V1. One V1 path loads the existing ProductType,
 * overwrites its fields and saves it directly. The other, the only one the entry point calls,
 * queues a ProductType_FastUpdate and its revision record on the caller's list for a batch write.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("producttype")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_ProductType_Factory : IObj_Factory
    {
        Obj_ProductType_V1_Factory _obj_producttype_v1_factory;

        public Obj_ProductType_Factory(Obj_ProductType_V1_Factory obj_ProductType_V1_Factory)
        {
            _obj_producttype_v1_factory = obj_ProductType_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_producttype_v1_factory.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_ProductType_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser)
        {
            ProcessRevisionResult retProcessRevisionResult = new ProcessRevisionResult();

            Obj_ProductType_V1 obj_ProductType_V1 = JsonConvert.DeserializeObject<Obj_ProductType_V1>(revision.ObjectData);
            // When no row with this ID exists, loading clears the ID, so the next line restores it
            // and the later save inserts instead of updating.
            ProductType producttype = new ProductType(revision.DBInfo, obj_ProductType_V1.ProductTypeID);
            producttype.ProductTypeID = obj_ProductType_V1.ProductTypeID;

            // For a deleted revision, the name and sort order stay as loaded, or at their defaults
            // for a new row, and only the Deleted flag changes.
            if (revision.Deleted == false)
            {
                Int64 SortOrderTest = 0;
                Int64.TryParse(obj_ProductType_V1.SortOrder, out SortOrderTest);
                producttype.ProductTypeName = obj_ProductType_V1.ProductTypeName;
                producttype.SortOrder = SortOrderTest;
            }

            producttype.Deleted = revision.Deleted;
            Revision rev = revision.ToDatabaseRevision(obj_ProductType_V1.ProductTypeID, producttype);
            producttype.Save(rev);
            
            return retProcessRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retProcessRevisionResult = new ProcessRevisionResult();

            Obj_ProductType_V1 obj_producttype_v1 = JsonConvert.DeserializeObject<Obj_ProductType_V1>(revision.ObjectData);
            ProductType_FastUpdate producttype = new ProductType_FastUpdate();
            producttype.ProductTypeID = obj_producttype_v1.ProductTypeID;

            if (revision.Deleted == false)
            {
                producttype.ProductTypeName = obj_producttype_v1.ProductTypeName;
                Int64 SortOrderTest = 0;
                // An unparsable SortOrder becomes 0; for example "abc" gives 0 rather than an
                // exception.
                Int64.TryParse(obj_producttype_v1.SortOrder, out SortOrderTest);
                producttype.SortOrder = SortOrderTest;
            }

            producttype.Deleted = revision.Deleted;
            // The revision record is keyed by the same ID and by the fast row's table name,
            // "producttypes".
            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj_producttype_v1.ProductTypeID, producttype.TableName);
            FastUpdates.Add(producttype);
            FastUpdates.Add(rev);

            return retProcessRevisionResult;
        }
    }
}
