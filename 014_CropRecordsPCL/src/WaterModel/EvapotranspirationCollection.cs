/*
 * Holds the state for a multi-zone water model: for each zone number from 1 to NumberOfZones it
 * keeps a list of daily Evapotranspiration models and a list of SoilWaterProperties layers. init
 * must run first; until then NumberOfZones is 0, so every getter returns null and every add is
 * dropped. Callers fill the daily models with Add and the layers with
 * AddSoilWaterPropertiesForZone, and a calculator then reads them back zone by zone through the
 * getters.
 */
using CropRecordsPCL.WaterModel.CurveNumber;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.WaterModel;

[SRDITransient]
public class EvapotranspirationCollection
{
    public EvapotranspirationCollection(
        ILogger<EvapotranspirationCollection> logger,
        SoilWaterPropertiesCalculator soilWaterPropertiesCalculator,
        CurveNumberModel curveNumberModel)
    {
        this.soilWaterPropertiesCalculator = soilWaterPropertiesCalculator;
        this.curveNumberModel = curveNumberModel;

        // Both maps start empty; only init creates the zone keys.
        DailyETModelsByZone = new Dictionary<int, List<Evapotranspiration>>();
        SoilWaterPropertiesByZone = new Dictionary<int, List<SoilWaterProperties>>();
    }

    private SoilWaterPropertiesCalculator soilWaterPropertiesCalculator;
    private CurveNumberModel curveNumberModel;

    public EvapotranspirationArgs EvapotranspirationArgs { get; set; }

    public int NumberOfZones { get; set; }

    /// <summary>
    /// (Zone Key, All Evapotranspirations For That DailyWeather Zone)
    /// </summary>
    private Dictionary<int, List<Evapotranspiration>> DailyETModelsByZone { get; set; }

    /// <summary>
    /// (Zone Key, All SoilWaterProperties That Day)
    /// </summary>
    private Dictionary<int, List<SoilWaterProperties>> SoilWaterPropertiesByZone { get; set; }

    /// <summary>
    /// Initializes the the zones and initializes the collection of evapotranspiration.
    /// </summary>
    /// <param name="numberOfZones"></param>
    public void init(int numberOfZones, EvapotranspirationArgs evapotranspirationArgs)
    {
        // Zone numbers are 1-based, so at least one zone is needed for any key to exist.
        if (numberOfZones < 1)
        {
            throw new Exception("EvapotranspirationCollection Number Of Zones Must be >= 1");
        }

        NumberOfZones = numberOfZones;
        EvapotranspirationArgs = evapotranspirationArgs;

        // Keys run from 1 to numberOfZones inclusive; calling init again replaces the lists for
        // those keys with new empty ones.
        for (int i = 1; i <= numberOfZones; i++)
        {
            List<Evapotranspiration> evaporationList = new List<Evapotranspiration>();
            DailyETModelsByZone[i] = evaporationList;

            List<SoilWaterProperties> soilWaterProperties = new List<SoilWaterProperties>();
            SoilWaterPropertiesByZone[i] = soilWaterProperties;
        }
    }

    public Evapotranspiration GetLastEvapotranspirationForZone(int zone)
    {
        // Same range guard as every other accessor: an unknown zone gives null rather than an
        // exception.
        if (zone < 1 || zone > NumberOfZones)
        {
            return null;
        }

        // Index of the newest entry; it is -1 when the zone has no days yet, and then the method
        // returns null.
        int count = this.DailyETModelsByZone[zone].Count - 1;
        if (count < 0)
            return null;
        return this.DailyETModelsByZone[zone][count];
    }

    public List<Evapotranspiration> GetDailyEvapotranspirationsForSingleZone(int zone)
    {
        if (zone < 1 || zone > NumberOfZones)
        {
            return null;
        }

        // Returns the stored list itself, so any change the caller makes to it also changes this
        // collection.
        return this.DailyETModelsByZone[zone];
    }

    public List<SoilWaterProperties> GetSoilWaterPropertiesForZone(int zone)
    {
        if (zone < 1 || zone > NumberOfZones)
        {
            return null;
        }

        return this.SoilWaterPropertiesByZone[zone];
    }

    public List<double> GetDailyRunoffForSingleZone(int zone)
    {
        // Zone 0 falls outside the range and gives null, which is what the calculator receives
        // when it asks for the zone before zone 1.
        if (zone < 1 || zone > NumberOfZones)
        {
            return null;
        }

        // Reads Runoff__mm at call time into a new list, with one value per stored day in the same
        // order.
        return GetDailyEvapotranspirationsForSingleZone(zone)
            .Select(et => et.Runoff__mm)
            .ToList();
    }

    public void Add(Evapotranspiration evapotranspiration, int zone)
    {
        // An out-of-range zone is ignored, so a wrong zone number loses the entry without any
        // error.
        if (zone < 1 || zone > NumberOfZones)
        {
            return;
        }

        DailyETModelsByZone[zone].Add(evapotranspiration);
    }

    public void AddSoilWaterPropertiesForZone(
        EvapotranspirationArgs evapotranspirationArgs,
        SoilTexture soilTexture,
        SoilTextureValues soilTextureValues,
        double layerDepthInches,
        double initialSoilMoisture,
        QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory,
        int zone,
        bool entireBucket)
    {
        if (zone < 1 || zone > NumberOfZones)
        {
            return;
        }

        // Each layer is built with the first-day root depth and the evaporable depth from the args
        // passed in here, not from the args stored by init.
        SoilWaterProperties soilWaterProperties = soilWaterPropertiesCalculator.Calculate(
            evapotranspirationArgs.RootZoneDepthOnFirstDay,
            soilTexture, // Soil Texture Name - Example: "Sandy Loam"
            soilTextureValues, // Conductivity, Ksat, and Void Ratio
            evapotranspirationArgs.DepthSubjectToDryingByEvaporation__m,
            initialSoilMoisture,
            entireBucket);

        // Set the CurveNumber for this soil water properties object
        soilWaterProperties.CurveNumber =
            curveNumberModel.CurveNumber(
                evapotranspirationArgs.CroppingSystem,
                evapotranspirationArgs.SurfaceManagement,
                evapotranspirationArgs.HydrologicCondition,
                soilWaterProperties.SoilTexture.SoilType);

        // Diagnostics are written before the layer is appended, so a failing write leaves the
        // zone's list unchanged.
        QualeVexDiagnosticsDirectory_SoilWaterPropertiesWriter.WriteSoilWaterProperties(qualeVexDiagnosticsDirectory, soilWaterProperties, zone, layerDepthInches);

        // Layers are kept in the order they were added, and the calculator receives them in that
        // order.
        this.SoilWaterPropertiesByZone[zone].Add(soilWaterProperties);
    }
}
