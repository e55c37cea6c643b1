/*
 * Applies synced income and expense rate revisions to the local yppincomeexpenserates table. The
 * outer factory carries the received sync object name and forwards every call to the fast-update
 * path of the V1 factory it gets through its constructor. The V1 factory deserializes ObjectData
 * into Obj_YppIncomeExpenseRates_V1. It then either saves a YppIncomeExpenseRates row at once or
 * queues a YppIncomeExpenseRates_FastUpdate plus a revision row for a batch write. Exceptions are
 * caught and returned in ProcessRevisionResult.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using static System.Runtime.InteropServices.JavaScript.JSType;  //-V3190 Needed for WASM
using DataTable = System.Data.DataTable;  //-V3190 Needed for WASM

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("yppincomeexpenserate")]
    [SRDISingleton]
    internal class Obj_YppIncomeExpenseRates_Factory : IObj_Factory
    {
        /// <summary>
        /// The V1 factory supplied by the constructor; each call is handed to it.
        /// </summary>
        Obj_YppIncomeExpenseRates_V1_Factory ass;

        public Obj_YppIncomeExpenseRates_Factory(Obj_YppIncomeExpenseRates_V1_Factory obj_YppIncomeExpenseRates_V1_Factory)
        {
            this.ass = obj_YppIncomeExpenseRates_V1_Factory;
        }

        /// <summary>
        /// Only the fast-update overload is forwarded, so revisions arriving through this entry
        /// point always go to the caller's batch list rather than straight to the database.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return ass.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    #region Obj_YppIncomeExpenseRates_V1_Factory
    [SRDISingleton]
    internal class Obj_YppIncomeExpenseRates_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                var objToSave = JsonConvert.DeserializeObject<Obj_YppIncomeExpenseRates_V1>(revision.ObjectData);

                // The row is loaded by RowID first; when none exists, the object is cleared but
                // keeps that id, so the Save below inserts it.
                var yppExpenseRates = new YppIncomeExpenseRates(revision.DBInfo, objToSave.RowID);

                // A deleted revision copies none of these fields, so the stored values are kept,
                // or the cleared defaults for a new row (Guid.Empty, 0, empty strings), and only
                // the deleted flag changes.
                if (!revision.Deleted)
                {
                    yppExpenseRates.FarmId = objToSave.FarmId;
                    yppExpenseRates.CropYear = objToSave.CropYear;
                    yppExpenseRates.Description = objToSave.Description;
                    yppExpenseRates.YppIncomeExpenseRatesJson = objToSave.YppIncomeExpenseRatesJson;
                    yppExpenseRates.CreatedByUserId = objToSave.CreatedByUserId;
                    yppExpenseRates.ModifiedByUserId = objToSave.ModifiedByUserId;
                    yppExpenseRates.CreatedDate = objToSave.CreatedDate;
                    yppExpenseRates.UpdatedDate = objToSave.UpdatedDate;
                }

                yppExpenseRates.Deleted = revision.Deleted;

                // Apply the revision to the local database rows as well
                var newDBRevision = revision.ToDatabaseRevision(objToSave.RowID, yppExpenseRates);

                // Passing a revision saves without calling NewRevision; SaveObject checks whether
                // the id has a row and then updates or inserts.
                yppExpenseRates.Save(newDBRevision);

                processRevisionResult.Success = true;
            }

            catch (Exception ex)
            {
                // Any exception, including a payload that does not parse or parses to null, is
                // turned into a failed result carrying the full exception text.
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_YppIncomeExpenseRates_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
        /// <summary>
        /// Called from FastUpdate Sync
        /// </summary>
        /// <param name="revision"></param>
        /// <param name="clientDeviceUser"></param>
        /// <param name="FastUpdates"></param>
        /// <returns></returns>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                var objToSave = JsonConvert.DeserializeObject<Obj_YppIncomeExpenseRates_V1>(revision.ObjectData);

                var yppExpenseRates_FastUpdate = new YppIncomeExpenseRates_FastUpdate();
                // The fast row has its own id property, which takes the payload's RowID.
                yppExpenseRates_FastUpdate.YppIncomeExpenseRatesId = objToSave.RowID;

                // Nothing is read from the database here, so on a delete these fields keep
                // whatever values the new fast row starts with, not the stored ones.
                if (!revision.Deleted)
                {
                    yppExpenseRates_FastUpdate.FarmId = objToSave.FarmId;
                    yppExpenseRates_FastUpdate.CropYear = objToSave.CropYear;
                    yppExpenseRates_FastUpdate.Description = objToSave.Description;
                    yppExpenseRates_FastUpdate.YppIncomeExpenseRatesJson = objToSave.YppIncomeExpenseRatesJson;
                    yppExpenseRates_FastUpdate.CreatedByUserId = objToSave.CreatedByUserId;
                    yppExpenseRates_FastUpdate.ModifiedByUserId = objToSave.ModifiedByUserId;
                    yppExpenseRates_FastUpdate.CreatedDate = objToSave.CreatedDate;
                    yppExpenseRates_FastUpdate.UpdatedDate = objToSave.UpdatedDate;
                }

                yppExpenseRates_FastUpdate.Deleted = revision.Deleted;

                // Apply the revision to the local database rows as well
                var newDBRevision_FastUpdate = revision.ToDatabaseRevisionFast(objToSave.RowID, yppExpenseRates_FastUpdate.TableName);

                // The row is added first and its revision row second; both are appended only after
                // every field has been set.
                FastUpdates.Add(yppExpenseRates_FastUpdate);
                FastUpdates.Add(newDBRevision_FastUpdate);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_YppIncomeExpenseRates_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
    }
    #endregion
}
