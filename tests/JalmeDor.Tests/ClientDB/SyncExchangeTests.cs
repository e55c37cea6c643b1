/*
 * Tests that data moves between two devices as the sync carries it. Each device has its own
 * service provider and its own folder under one temporary root. `Exchange` reads the sender's
 * pending changes under one culture and applies them on the receiver under another, then restores
 * the caller's culture. Other tests skip the sender and feed the receiver's `ProcessChanges` JSON
 * messages built by `Change`. Each test then loads rows on the receiver by their IDs to check what
 * was stored.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// Changes made on one device reach another as the sync carries them: the sender's
/// GetLocalChanges2 gives the revisions it would submit, the receiver's ProcessChanges applies
/// them, as it applies changes received from the server (both through each device's own service
/// provider, as after sign-in).
/// </summary>
public class SyncExchangeTests : IDisposable
{
    /// <summary>
    /// The shared root gives each test instance one folder, with each device in its own subfolder.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-sync-" + Guid.NewGuid().ToString("N"));
    readonly ServiceProvider sender, receiver;

    public SyncExchangeTests()
    {
        sender = Device("sender");
        receiver = Device("receiver");
    }

    public void Dispose()
    {
        // Both providers are disposed and the connection pools cleared before the folder is
        // deleted, so no open database file blocks the delete; an `IOException` is swallowed.
        sender.Dispose();
        receiver.Dispose();
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    /// <summary>
    /// Both directions are run, so a value written with a comma decimal separator and one read
    /// expecting a comma are each covered.
    /// </summary>
    [Theory]
    [InlineData("de-DE", "en-US")]
    [InlineData("en-US", "de-DE")]
    public void FractionalAcresAndRates_ArriveUnchanged_BetweenDevicesOfDifferentCultures(string senderCulture, string receiverCulture)
    {
        var dbinfo = sender.GetRequiredService<ClientDeviceUser>().dbinfo;
        // Every number below has a fractional part, so a decimal separator misread between
        // cultures would change the received value.
        var farm = new Farm_Desktop(dbinfo) { FarmName = "Comma Farm", Acres = 12.5 };
        farm.Save();
        var field = new Field(dbinfo) { FieldName = "Decimal Quarter", AcresGPS = 158.25 };
        field.Save();
        var operation = new FieldOperation(dbinfo) { FieldID = field.FieldID, Acres = 40.5 };
        operation.Save();
        var fertilizer = new FieldWorkOrderFertilizer(dbinfo) { Rate = 85.5, TotalQuantityOfProduct = 6.75 };
        fertilizer.Save();
        var blend = new FieldWorkOrderBlend(dbinfo) { Rate = 120.5, TotalQuantityOfProduct = 9.25 };
        blend.Save();
        var seedRate = new FieldWorkOrderSeedRate(dbinfo) { Rate = 1.5, TotalRequired = 240.5 };
        seedRate.Save();
        var variety = new CropPlantingVariety(dbinfo) { Rate = 2.5 };
        variety.Save();
        var workOrder = new FieldWorkOrder(dbinfo) { FieldID = field.FieldID, Acres = 80.5 };
        workOrder.Save();
        var product = new Fertilizer(dbinfo) { FertilizerName = "UAN 28", GallonsUSPerTonne = 205.5 };
        product.Save();
        var operationBlend = new FieldOperationBlend(dbinfo) { FieldOperationID = operation.FieldOperationID, Rate = 110.5 };
        operationBlend.Save();
        var operationFertilizer = new FieldOperationFertilizer(dbinfo) { FieldOperationID = operation.FieldOperationID, Rate = 85.25 };
        operationFertilizer.Save();
        var operationSeedRate = new FieldOperationSeedRate(dbinfo) { FieldOperationID = operation.FieldOperationID, Rate = 1.75 };
        operationSeedRate.Save();
        var planBlend = new FertilityPlanCropPlantingBlend(dbinfo) { Rate = 95.5, TotalQuantityOfProduct = 4.25 };
        planBlend.Save();
        var additiveRate = new AdditiveRate(dbinfo) { AdditiveID = Guid.NewGuid(), Rate = 0.5 };
        additiveRate.Save();

        // Everything saved above is sent in one pass; the receiver gets only what the sender's
        // pending changes contain.
        Exchange(senderCulture, receiverCulture);

        var received = receiver.GetRequiredService<ClientDeviceUser>().dbinfo;
        // The rows are loaded from the receiver's database by the sender's IDs, so equal values
        // mean the row arrived and was stored.
        Assert.Equal(12.5, new Farm_Desktop(received, farm.FarmID).Acres);
        Assert.Equal(158.25, new Field(received, field.FieldID).AcresGPS);
        Assert.Equal(40.5, new FieldOperation(received, operation.FieldOperationID).Acres);
        var fertilizerIn = new FieldWorkOrderFertilizer(received, fertilizer.FieldWorkOrderFertilizerID);
        Assert.Equal((85.5, 6.75), (fertilizerIn.Rate, fertilizerIn.TotalQuantityOfProduct));
        var blendIn = new FieldWorkOrderBlend(received, blend.FieldWorkOrderBlendID);
        Assert.Equal((120.5, 9.25), (blendIn.Rate, blendIn.TotalQuantityOfProduct));
        var seedRateIn = new FieldWorkOrderSeedRate(received, seedRate.FieldWorkOrderSeedRateID);
        Assert.Equal((1.5, 240.5), (seedRateIn.Rate, seedRateIn.TotalRequired));
        Assert.Equal(2.5, new CropPlantingVariety(received, variety.CropPlantingVarietyID).Rate);
        Assert.Equal(80.5, new FieldWorkOrder(received, workOrder.FieldWorkOrderID).Acres);
        Assert.Equal(205.5, new Fertilizer(received, product.FertilizerID).GallonsUSPerTonne);
        Assert.Equal(110.5, new FieldOperationBlend(received, operationBlend.FieldOperationBlendID).Rate);
        Assert.Equal(85.25, new FieldOperationFertilizer(received, operationFertilizer.FieldOperationFertilizerID).Rate);
        Assert.Equal(1.75, new FieldOperationSeedRate(received, operationSeedRate.FieldOperationSeedRateID).Rate);
        var planBlendIn = new FertilityPlanCropPlantingBlend(received, planBlend.FertilityPlanCropPlantingBlendID);
        Assert.Equal((95.5, 4.25), (planBlendIn.Rate, planBlendIn.TotalQuantityOfProduct));
        Assert.Equal(0.5, new AdditiveRate(received, additiveRate.AdditiveRateID).Rate);
    }

    [Fact]
    public void DeletedVRCalcAndBatch_ReceivedFromTheServer_AreStoredAsDeleted()
    {
        Guid calcID = Guid.NewGuid(), batchID = Guid.NewGuid();

        // `ProcessChanges` reports success as a bool; the messages here never existed on this
        // device, as if they came from the server.
        Assert.True(receiver.GetRequiredService<ClientDeviceUser_Sync>().ProcessChanges(new(), new List<string>
        {
            Change("vrcalc", true, new { VRCalcID = calcID, VRCalcBatchID = batchID, Description = "Canola P" }),
            Change("vrcalcbatch", true, new { VRCalcBatchID = batchID, Description = "Spring batch" }),
        }));

        var received = receiver.GetRequiredService<ClientDeviceUser>().dbinfo;
        Assert.True(new VRCalc(received, calcID).Deleted);
        Assert.True(new VRCalcBatch(received, batchID).Deleted);
    }

    [Fact]
    public void FieldOperationProductsAndPlanBlend_ReceivedBesideAWorkOrderFertilizer_AreAllStored()
    {
        Guid operationBlendID = Guid.NewGuid(), operationFertilizerID = Guid.NewGuid(), planBlendID = Guid.NewGuid(), workOrderFertilizerID = Guid.NewGuid();

        Assert.True(receiver.GetRequiredService<ClientDeviceUser_Sync>().ProcessChanges(new(), new List<string>
        {
            Change("fieldoperationblend", false, new { FieldOperationBlendID = operationBlendID, Rate = "110" }),
            Change("fieldoperationfertilizer", false, new { FieldOperationFertilizerID = operationFertilizerID, Rate = "85" }),
            Change("fertilityplancropplantingblend", false, new { FertilityPlanCropPlantingBlendID = planBlendID, Rate = "120" }),
            Change("fieldworkorderfertilizer", false, new { FieldWorkOrderFertilizerID = workOrderFertilizerID, Rate = "75" }),
        }));

        var received = receiver.GetRequiredService<ClientDeviceUser>().dbinfo;
        // All four rows must be stored: a row type sent beside a work order fertilizer is expected
        // too, not only the work order fertilizer.
        Assert.Equal(110, new FieldOperationBlend(received, operationBlendID).Rate);
        Assert.Equal(85, new FieldOperationFertilizer(received, operationFertilizerID).Rate);
        Assert.Equal(120, new FertilityPlanCropPlantingBlend(received, planBlendID).Rate);
        Assert.Equal(75, new FieldWorkOrderFertilizer(received, workOrderFertilizerID).Rate);
    }

    /// <summary>
    /// The fertilizer delete is tried at versions 1 through 4; the blend fertilizer only at version
    /// 1.
    /// </summary>
    [Theory]
    [InlineData("fertilizer", 1)]
    [InlineData("fertilizer", 2)]
    [InlineData("fertilizer", 3)]
    [InlineData("fertilizer", 4)]
    [InlineData("blendfertilizer", 1)]
    public void DeletedFertilizer_ReceivedOnTheBatchPath_IsStoredAsDeleted(string objectType, int version)
    {
        var received = receiver.GetRequiredService<ClientDeviceUser>().dbinfo;
        // Both rows are saved on the receiver first, so the deletes apply to rows it already
        // holds.
        var product = new Fertilizer(received) { FertilizerName = "MAP 11-52-0" };
        product.Save();
        var blended = new BlendFertilizer(received) { FertilizerName = "MAP 11-52-0" };
        blended.Save();

        Assert.True(receiver.GetRequiredService<ClientDeviceUser_Sync>().ProcessChanges(new(), new List<string>
        {
            objectType == "fertilizer"
                ? Change(objectType, true, new { product.FertilizerID }, version)
                : Change(objectType, true, new { blended.BlendFertilizerID }, version),
        }));

        Assert.True(objectType == "fertilizer" ? new Fertilizer(received, product.FertilizerID).Deleted : new BlendFertilizer(received, blended.BlendFertilizerID).Deleted);
    }

    /// <summary>
    /// This builds the message the receiver parses: a `Version` header with the type, version,
    /// deleted flag and zero dates, and a random user and device, plus the object's fields under
    /// `VersionedObject`.
    /// </summary>
    static string Change(string objectType, bool deleted, object data, int version = 1) => JsonConvert.SerializeObject(new
    {
        Version = new { ObjectType = objectType, ObjectVersion = version, UserID = Guid.NewGuid(), ClientDeviceID = Guid.NewGuid(), DateChanged = 0, PreviousDateChanged = 0, Deleted = deleted },
        VersionedObject = data,
    });

    void Exchange(string senderCulture, string receiverCulture)
    {
        var culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo(senderCulture);
            // The changes are read while the sender's culture is current, and the receiver's
            // culture is set before they are applied.
            var changes = sender.GetRequiredService<ClientDeviceUser_Sync>().GetLocalChanges2(100, false).Changes;
            CultureInfo.CurrentCulture = new CultureInfo(receiverCulture);
            Assert.True(receiver.GetRequiredService<ClientDeviceUser_Sync>().ProcessChanges(new(), changes));
        }
        finally
        {
            // The caller's culture is restored even when an assertion throws.
            CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>
    /// A signed-in device: its user and databases and what the program supplies beside the core's
    /// registered classes, as CoreServiceProviderTests builds them.
    /// </summary>
    ServiceProvider Device(string name)
    {
        // Services are added in order: logging first, then what the program supplies for this
        // device's folder, then the core's registrations, before the provider is built.
        var services = new ServiceCollection();
        services.AddNLogLogger();
        JalmeDor.Tests.Core.CoreServiceProviderTests.AddWhatTheProgramSupplies(services, Path.Combine(folder, name));
        services.RegisterDIForCropRecordsCore();
        return services.BuildServiceProvider();
    }
}
