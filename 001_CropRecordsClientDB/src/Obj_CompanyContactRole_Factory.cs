/*
 * Handles received company–contact role sync data by passing each revision to the version-1
 * factory that the constructor receives. The class is tagged with the received object name
 * "companycontactrole" and with the singleton attribute.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging.Abstractions;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("companycontactrole")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CompanyContactRole_Factory : IObj_Factory
    {
        Obj_CompanyContactRole_V1_Factory _companyContactRoleFactory;

        public Obj_CompanyContactRole_Factory(Obj_CompanyContactRole_V1_Factory obj_CompanyContactRole_V1_Factory)
        {
            _companyContactRoleFactory = obj_CompanyContactRole_V1_Factory;
        }

        /// <summary>
        /// Returns the V1 factory's result unchanged; the FastUpdates list goes through by
        /// reference, so anything that factory adds is visible to the caller.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _companyContactRoleFactory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            
        }
    }
}
