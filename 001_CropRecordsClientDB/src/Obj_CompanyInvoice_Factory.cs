/*
 * Handles received company invoice revisions on the fast-update path by passing each one to the
 * version 1 factory supplied at construction. Rows and revisions the handler queues are appended
 * to the caller's FastUpdates list.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using JalmeDor.Core.Login;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("companyinvoice")]
    [SRDISingleton()]
    internal class Obj_CompanyInvoice_Factory : IObj_Factory
    {
        private Obj_CompanyInvoice_V1_Factory _obj_CompanyInvoice_V1_Factory;

        public Obj_CompanyInvoice_Factory(Obj_CompanyInvoice_V1_Factory obj_CompanyInvoice_V1_Factory)
        {
            _obj_CompanyInvoice_V1_Factory = obj_CompanyInvoice_V1_Factory;
        }
        
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // No version check happens here; every revision is handled as version 1, and the list
            // is passed by reference.
            return _obj_CompanyInvoice_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
