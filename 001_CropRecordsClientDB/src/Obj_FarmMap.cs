/*
 * Turns each received "farmmap" sync revision into a FarmMap database row. The registered factory
 * sends every revision to the V1 factory's batch overload, which reads the revision's JSON as
 * version 1 without checking its version. The batch overload writes nothing itself: it builds an
 * insert row and a revision row and leaves both in the caller's list. The other overload builds a
 * FarmMap and saves it straight away. Both overloads catch any exception and return it in the
 * result instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB;

#region Factory

[Attribute_SyncObjectName_Received("farmmap")]
[SRDISingleton]
internal class Obj_FarmMap_Factory : IObj_Factory
{
    /// <summary>
    /// The injected V1 factory, which does all the parsing and row building for this object name.
    /// </summary>
    private Obj_FarmMap_V1_Factory? _obj_FarmMap_V1_Factory;

    public Obj_FarmMap_Factory(Obj_FarmMap_V1_Factory obj_FarmMap_V1_Factory)
    {
        _obj_FarmMap_V1_Factory = obj_FarmMap_V1_Factory;
    }

    /// <summary>
    /// Passes the caller's list through by reference, so the V1 factory adds its rows to the
    /// caller's own batch.
    /// </summary>
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        return _obj_FarmMap_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
}


[SRDISingleton]
internal class Obj_FarmMap_V1_Factory
{
    private readonly ILogger<Obj_FarmMap_V1_Factory> _logger;
    public Obj_FarmMap_V1_Factory(ILogger<Obj_FarmMap_V1_Factory> logger)
    {
        _logger = logger;
    }
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        var result = new ProcessRevisionResult();
        try
        {
            var sv = JsonConvert.DeserializeObject<Obj_FarmMap_V1>(revision.ObjectData);

            var farm = new Field(revision.DBInfo, sv.FarmID);

            var farmMap = new FarmMap(revision.DBInfo, sv.FarmMapID);
            farmMap.FarmMapID = sv.FarmMapID;

            Revision trevision;
            // For a deleted revision only FarmMapID and Deleted are assigned; every other field
            // keeps whatever the FarmMap constructor gave it.
            if (!revision.Deleted)
            {
                farmMap.FarmID = sv.FarmID;
                farmMap.FileReferenceID = sv.FileReferenceID;
                farmMap.FarmMapNotes = sv.FarmMapNotes;
                // SpecifyKind only relabels the value and does not shift the clock: 10:00
                // Unspecified becomes 10:00 Utc.
                farmMap.DateCreated = DateTime.SpecifyKind(sv.DateCreated, DateTimeKind.Utc);
                double dAcresNominal = 0;
                // TryParse writes 0 when it fails, so "12.5" gives 12.5 while "", null or "abc"
                // give 0 instead of an exception.
                double.TryParse(sv.AcresNominal, out dAcresNominal);

                farmMap.AcresNominal = dAcresNominal;

                double dAcresGPS = 0;
                double.TryParse(sv.AcresGPS, out dAcresGPS);
                farmMap.AcresGPS = dAcresGPS;
            }
            farmMap.Deleted = revision.Deleted;

            trevision = revision.ToDatabaseRevision(sv.FarmMapID, farmMap);
            farmMap.Save(trevision);

            result.Success = true;

        }
        catch (Exception ex)
        {
            result.Success = false;
            result.ErrorMessage = "Obj_FarmMap_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            // Only this overload logs; the batch overload reports failures only through its
            // result.
            _logger.LogError(ex.ToString());
        }

        return result;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        var result = new ProcessRevisionResult();
        try
        {
            var sv = JsonConvert.DeserializeObject<Obj_FarmMap_V1>(revision.ObjectData);

            var farm = new Field(revision.DBInfo, sv.FarmID);

            var farmmap_fastupdate = new FarmMap_FastUpdate();
            farmmap_fastupdate.FarmMapID = sv.FarmMapID;

            Revision_FastUpdate trevision;
            // When the revision is deleted, the fast row gets only its ID and the Deleted flag.
            if (!revision.Deleted)
            {
                farmmap_fastupdate.FarmID = sv.FarmID;
                farmmap_fastupdate.FileReferenceID = sv.FileReferenceID;
                farmmap_fastupdate.FarmMapNotes = sv.FarmMapNotes;
                farmmap_fastupdate.DateCreated = DateTime.SpecifyKind(sv.DateCreated, DateTimeKind.Utc);
                double dAcresNominal = 0;
                double.TryParse(sv.AcresNominal, out dAcresNominal);

                farmmap_fastupdate.AcresNominal = dAcresNominal;

                double dAcresGPS = 0;
                double.TryParse(sv.AcresGPS, out dAcresGPS);
                farmmap_fastupdate.AcresGPS = dAcresGPS;
            }
            farmmap_fastupdate.Deleted = revision.Deleted;

            trevision = revision.ToDatabaseRevisionFast(sv.FarmMapID, farmmap_fastupdate.TableName);

            // The row is added before its revision; no database write happens until the caller
            // runs the batch.
            FastUpdates.Add(farmmap_fastupdate);
            FastUpdates.Add(trevision);

            result.Success = true;

        }
        catch (Exception ex)
        {
            result.Success = false;
            result.ErrorMessage = "Obj_FarmMap_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }

        return result;
    }

}
#endregion

#region Event Args
// No Event Args
#endregion
