/*
 * Drives work orders against a fresh local database for each test. The constructor saves a farm, a
 * field, a planting on them, a farmer contact, and a 160-acre seed work order with one recommended
 * seed rate of 90 lbs/ac. Dispose removes the database again. Each test then records work, cancels
 * or deletes orders, or adds observations and links, and reloads rows by id to check what was
 * written.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using CropRecordsClientDB;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// Work orders through FieldWorkOrder_Manager on a new local database: recording the work as
/// recommended, work that differs from the recommendation, who may cancel or delete, and the
/// weed observations listed for a scouting job.
/// </summary>
public class FieldWorkOrderTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new class instance for every test, so each test gets its own folder and
    /// database.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-workorder-" + Guid.NewGuid().ToString("N"));
    readonly UserDB userDB;
    readonly DBInfo dbinfo;
    readonly FieldWorkOrder workOrder;
    readonly FarmContact farmer;

    public FieldWorkOrderTests()
    {
        Directory.CreateDirectory(folder);
        // The event source given here is the one the observation test reaches through dbinfo to
        // collect notices.
        userDB = new UserDB(Path.Combine(folder, "user.db"), new CREventSource());
        userDB.dbinfo.UserID = Guid.NewGuid();
        userDB.dbinfo.ClientDeviceID = Guid.NewGuid();
        dbinfo = userDB.dbinfo;

        var farm = new Farm_Desktop(dbinfo) { FarmName = "Work Order Farm" };
        farm.Save();
        var field = new Field(dbinfo) { FieldName = "East Half" };
        field.Save();
        var planting = new CropPlanting(dbinfo) { FarmID = farm.FarmID, FieldID = field.FieldID, CropYear = 2024 };
        planting.Save();
        var contact = new Contact(dbinfo) { FirstName = "Sam", LastName = "Farmer" };
        contact.Save();
        // This contact, marked as the farmer, is the one the tests below let delete and cancel.
        farmer = new FarmContact(dbinfo) { FarmID = farm.FarmID, ContactID = contact.ContactID, IsFarmer = true };
        farmer.Save();

        // The seed rate row saved with this order is the recommendation that recorded work is
        // compared against.
        workOrder = new FieldWorkOrder(dbinfo) { CropPlantingID = planting.CropPlantingID, FieldID = field.FieldID, FarmContactID = farmer.FarmContactID, Acres = 160, IsSeedWorkOrder = true };
        workOrder.Save();
        new FieldWorkOrderSeedRate(dbinfo) { FieldWorkOrderID = workOrder.FieldWorkOrderID, CropVarietyName = "AC Barrie", Rate = 90, RateUnit = "lbs/ac" }.Save();
    }

    public void Dispose()
    {
        // Clearing the SQLite pools releases the database file so the folder can be deleted; a
        // delete that still fails is ignored.
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    [Fact]
    public void CompletedAsRecommended_RecordsTheRecommendedRatesAndCompletesTheOrder()
    {
        // The call saves an operation that copies the recommended 90 lbs/ac seed rate and the
        // order's 160 acres.
        var operation = workOrder.CompletedWorkOrderAsRecommended(farmer.FarmContactID, Guid.Empty);

        // Reading the order back by id checks what was saved, not the object in memory.
        var reloaded = new FieldWorkOrder(dbinfo, workOrder.FieldWorkOrderID);
        Assert.True(reloaded.Completed);
        Assert.False(reloaded.CompletedWithChanges);
        Assert.Equal("Completed", reloaded.StatusString());
        var seedRate = Assert.Single(new FieldOperation(dbinfo, operation.FieldOperationID).FieldOperationSeedRates());
        Assert.Equal(90, seedRate.Rate);
        Assert.Equal(160, reloaded.FieldOperations().Single().Acres);
    }

    [Fact]
    public void WorkThatDiffersFromTheRecommendation_CompletesWithChangesAndListsThem()
    {
        var operation = new FieldOperation(dbinfo) { FieldWorkOrderID = workOrder.FieldWorkOrderID, CropPlantingID = workOrder.CropPlantingID, FarmContactID = farmer.FarmContactID, Acres = 160 };
        operation.Save();
        var recommended = workOrder.FieldWorkOrderSeedRates().Single();
        // The operation's rate points at the recommended rate by id, so 100 can be compared
        // against the recommended 90.
        new FieldOperationSeedRate(dbinfo) { FieldOperationID = operation.FieldOperationID, FieldWorkOrderSeedRateID = recommended.FieldWorkOrderSeedRateID, CropVarietyName = "AC Barrie", Rate = 100, RateUnit = "lbs/ac" }.Save();
        // With work recorded but the order not yet completed, the status reads Partly Complete.
        Assert.Equal("Partly Complete", workOrder.StatusString2());

        // Because 100 differs from 90, the order is marked completed with changes rather than
        // plainly completed.
        workOrder.SetCompleted();

        var reloaded = new FieldWorkOrder(dbinfo, workOrder.FieldWorkOrderID);
        Assert.True(reloaded.CompletedWithChanges);
        Assert.False(reloaded.Completed);
        Assert.Contains(reloaded.GetChangesList(), change => change.Contains("AC Barrie") && change.Contains("100"));
    }

    [Fact]
    public void CancelAndDelete_AreRefusedToASprayOperator_AndDeleteEndsOnceWorkIsRecorded()
    {
        var operatorContact = new FarmContact(dbinfo) { FarmID = farmer.FarmID, ContactID = Guid.NewGuid(), IsSprayOperator = true };
        operatorContact.Save();

        Assert.False(workOrder.DeleteableByFarmContact(operatorContact.FarmContactID));
        Assert.False(workOrder.CancelByFarmContact(operatorContact.FarmContactID));
        Assert.True(workOrder.DeleteableByFarmContact(farmer.FarmContactID));

        workOrder.CompletedWorkOrderAsRecommended(farmer.FarmContactID, Guid.Empty);
        // Once work is recorded, the order can no longer be deleted, even by the farmer.
        Assert.False(new FieldWorkOrder(dbinfo, workOrder.FieldWorkOrderID).DeleteableByFarmContact(farmer.FarmContactID));

        // A second order with no work recorded, which the farmer may still cancel.
        var other = new FieldWorkOrder(dbinfo) { CropPlantingID = workOrder.CropPlantingID, FarmContactID = farmer.FarmContactID };
        other.Save();
        Assert.True(other.CancelByFarmContact(farmer.FarmContactID));
        Assert.True(new FieldWorkOrder(dbinfo, other.FieldWorkOrderID).CancelledByFarmer);
    }

    [Fact]
    public void ObservationAddedOnTheJob_IsListedForTheJob_AndAnnouncedToItsScreen()
    {
        var notices = new List<WeedObservation_EventArgs>();
        // Subscribing before the first save catches the Create notice as well as the later two.
        dbinfo.CREventSource.WeedObservation_Event += (source, args) => notices.Add(args);

        // The scouting job screens save the job's id in the observation's FieldOperationID.
        var observation = new WeedObservation(dbinfo) { CropPlantingID = workOrder.CropPlantingID, FieldID = workOrder.FieldID, FieldOperationID = workOrder.FieldWorkOrderID };
        observation.Save();

        // The job's observations are found through the work order id held in FieldOperationID.
        var listed = Assert.Single(FieldWorkOrder_Manager.WeedObservations(workOrder));
        Assert.Equal(observation.WeedObservationID, listed.WeedObservationID);

        // The work order screen adds the row on Create, refreshes it on Update and drops it on Destroy.
        observation.Notes = "Wild oats in the low spot";
        observation.Save();
        observation.Delete();
        Assert.Equal(new[] { CREventTypeVerb.Create, CREventTypeVerb.Update, CREventTypeVerb.Destroy }, notices.Select(n => n.EventTypeVerb));
        // Every notice carries the observation id, the work order id and the field id.
        Assert.All(notices, n => Assert.Equal((observation.WeedObservationID, workOrder.FieldWorkOrderID, workOrder.FieldID), (n.WeedObservationID, n.FieldOperationID, n.FieldID)));
    }

    [Fact]
    public void ObservationDetail_WriteAccess_FollowsThePlantingOfItsObservation()
    {
        var observation = new WeedObservation(dbinfo) { CropPlantingID = workOrder.CropPlantingID, FieldID = workOrder.FieldID };
        observation.Save();

        // The detail is never saved; only its WeedObservationID ties it to the planting.
        var detail = new WeedObservationDetail(dbinfo) { WeedObservationID = observation.WeedObservationID };
        Assert.True(detail.UserHasWriteAccess(farmer.Contact));
    }

    [Fact]
    public void HarvestOperation_ReadsItsHarvestWorkOrderLink()
    {
        var link = new FieldWorkOrderHarvest(dbinfo) { FieldWorkOrderID = workOrder.FieldWorkOrderID, HarvestOperationType = "Straight cut" };
        link.Save();

        // This harvest operation is not saved; reading FieldWorkOrderHarvest loads the link row by
        // its id.
        var harvest = new FieldOperationHarvest(dbinfo) { FieldWorkOrderHarvestID = link.FieldWorkOrderHarvestID };
        Assert.Equal("Straight cut", harvest.FieldWorkOrderHarvest.HarvestOperationType);
    }

    [Fact]
    public void RecommendedHerbicide_ListsThePlantingsSprayWorkOrders()
    {
        var spray = new FieldWorkOrder(dbinfo) { CropPlantingID = workOrder.CropPlantingID, FieldID = workOrder.FieldID, FarmContactID = farmer.FarmContactID, IsSprayWorkOrder = true };
        spray.Save();

        var planting = new CropPlanting(dbinfo, workOrder.CropPlantingID);
        // Only the spray order is listed, not the seed order the constructor saved on the same
        // planting.
        Assert.Equal(spray.FieldWorkOrderID, Assert.Single(planting.RecommendedHerbicide(false)).FieldWorkOrderID);
    }
}
