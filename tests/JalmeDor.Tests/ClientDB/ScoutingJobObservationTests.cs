using System;
using System.Data.SQLite;
using System.IO;
using CropRecordsClientDB;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// A weed observation added on a scouting job, as the scouting job screens save it (the job's id
/// in its FieldOperationID), is listed among the job's observations.
/// </summary>
public class ScoutingJobObservationTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-scouting-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    [Fact]
    public void ObservationAddedOnAScoutingJob_IsListedForTheJob()
    {
        Directory.CreateDirectory(folder);
        var userDB = new UserDB(Path.Combine(folder, "user.db"), null);
        userDB.dbinfo.UserID = Guid.NewGuid();
        userDB.dbinfo.ClientDeviceID = Guid.NewGuid();
        var dbinfo = userDB.dbinfo;
        var field = new Field(dbinfo) { FieldName = "North Quarter" };
        field.Save();
        var planting = new CropPlanting(dbinfo) { FieldID = field.FieldID, CropYear = 2024 };
        planting.Save();
        var job = new FieldWorkOrder(dbinfo) { CropPlantingID = planting.CropPlantingID, FieldID = field.FieldID };
        job.Save();

        var observation = new WeedObservation(dbinfo) { CropPlantingID = planting.CropPlantingID, FieldID = field.FieldID, FieldOperationID = job.FieldWorkOrderID };
        observation.Save();

        var listed = Assert.Single(FieldWorkOrder_Manager.WeedObservations(job));
        Assert.Equal(observation.WeedObservationID, listed.WeedObservationID);
    }
}
