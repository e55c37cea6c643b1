/*
 * Turns a stored farm storage location link into the version 1 sync payload for sending. The class
 * is registered under the revision name farmstoragelocations. GetSyncObject loads the row for a
 * revision's RowID and ToSyncObject maps it, sending only the ID for deleted rows.
 */
using System.Collections.Concurrent;
using SkiaSharp;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Policy;
using System.Threading.Tasks.Dataflow;
using System.Net.Http;
using Newtonsoft.Json;
using System.Data.SQLite;
using System.Drawing.Text;
using System.Text.Json;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using System.Dynamic;
using JalmeDor.Core;
using System.Data.Common;
using System.Security.Cryptography;
using NLog;
using System.Security.Cryptography.Xml;

using System.Xml.Serialization;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Sync FarmStorageLocation
    /// </summary>
    [Attribute_SyncObjectName_Revision("farmstoragelocations")]
    public class FarmStorageLocation_Sync : IObj_Sync
    {
        /// <summary>
        /// Construct, sets special class variables
        /// </summary>
        public FarmStorageLocation_Sync()
        {
            // Names and version used by the IObj_Sync base; LatestVersion 1 matches the only
            // payload type built here, Obj_FarmStorageLocation_V1.
            ObjectName = "farmstoragelocation";
            ObjectNamePlural = "farmstoragelocations";
            LatestVersion = 1;
        }

        /// <summary>
        /// Get Linked FarmStorageLocation from revision
        /// </summary>
        /// <param name="revision">Revision linked to FarmStorageLocation</param>
        /// <returns>Linked FarmStorageLocation object to sync</returns>
        protected override object GetSyncObject(Revision revision)
        {
            FarmStorageLocation farmstoragelocation = new FarmStorageLocation(revision.DBInfo, revision.RowID);
            // Loading clears the ID to Guid.Empty when no row exists, so the revision's RowID is
            // put back; the payload for a missing row then still carries the right ID, with
            // default link fields.
            farmstoragelocation.FarmStorageLocationID = revision.RowID;
            return ToSyncObject(farmstoragelocation, revision);
        }


        /// <summary>
        /// Get Sync Obj for IObj_Sync
        /// </summary>
        /// <param name="farmstoragelocation">FarmStorageLocation to Sync</param>
        /// <param name="revision">Revision linked to the FarmStorageLocation</param>
        /// <returns></returns>
        public object ToSyncObject(FarmStorageLocation farmstoragelocation, Revision revision)
        {
            // Returns null if building the payload throws.
            object objReturn = null;
            try
            {
                CropRecordsPCL.Sync.Obj_FarmStorageLocation_V1 obj = new CropRecordsPCL.Sync.Obj_FarmStorageLocation_V1();
                obj.FarmStorageLocationID = farmstoragelocation.FarmStorageLocationID;
                // A deletion on either side sends only the ID; the other payload fields stay at
                // their defaults.
                if (farmstoragelocation.Deleted == false && revision.Deleted == false)
                {
                    obj.StorageLocationID = farmstoragelocation.StorageLocationID;
                    obj.FarmID = farmstoragelocation.FarmID;
                    obj.Active = farmstoragelocation.Active;
                }
                objReturn = obj;
            }
            catch
            {
            }
            return objReturn;
        }
    }
}
