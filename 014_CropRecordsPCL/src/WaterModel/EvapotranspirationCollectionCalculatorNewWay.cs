/*
 * Runs the daily soil-water balance zone by zone over a filled EvapotranspirationCollection. Zones
 * are processed in ascending order, and each zone after the first takes the previous zone's runoff
 * for the same day, rescaled from that zone's area to its own, as extra input. Within a zone, a
 * seed state is built from the first day's model, and then each day is computed from the day
 * before. The list order of the daily models is therefore the time order.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.WaterModel.ProbeVMC;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.WaterModel;

[SRDISingletonAsInterfaces]
public class EvapotranspirationCollectionCalculatorNewWay : IEvapotranspirationCollectionCalculator
{
    public EvapotranspirationCollectionCalculatorNewWay(IServiceProvider serviceProvider)
    {
        this.serviceProvider = serviceProvider;
    }

    private IServiceProvider serviceProvider;

    public void Calculate(EvapotranspirationCollection evapotranspirationCollection)
    {
        // For each zone...
        for (int currentZoneNumber = 1; currentZoneNumber <= evapotranspirationCollection.NumberOfZones; currentZoneNumber++)
        {
            List<Evapotranspiration> dailyEvapotranspirationsForSingleZone = evapotranspirationCollection.GetDailyEvapotranspirationsForSingleZone(currentZoneNumber);
            List<SoilWaterProperties> soilWaterPropertiesList = evapotranspirationCollection.GetSoilWaterPropertiesForZone(currentZoneNumber);
            // This is read after zone k-1 was calculated in the previous pass, so runoff written
            // during that pass is what zone k receives; for zone 1 it is null and is never
            // indexed.
            List<double> dailyRunoffsFromPreviousZone = evapotranspirationCollection.GetDailyRunoffForSingleZone(currentZoneNumber - 1);

            CalculateEvapotranspirationForAllLayersOfSingleZone(dailyEvapotranspirationsForSingleZone, evapotranspirationCollection.EvapotranspirationArgs, soilWaterPropertiesList, dailyRunoffsFromPreviousZone, currentZoneNumber);
        }
    }

    private void CalculateEvapotranspirationForAllLayersOfSingleZone(List<Evapotranspiration> allDailyEvapotranspirationsForSingleZone, EvapotranspirationArgs evapotranspirationArgs, List<CropRecordsPCL.WaterModel.SoilWaterPropertiesModels.SoilWaterProperties> soilWaterPropertiesList, List<double> dailyRunoffsFromPreviousZone, int zone)
    {
        int countOfDays = allDailyEvapotranspirationsForSingleZone.Count();
        // A zone with no days is skipped, and its models stay as they were.
        if (countOfDays == 0)
            return;

        // Resolved afresh for every zone.
        ISoilProfileWaterBalanceCalculator soilProfileWaterBalanceCalculator = serviceProvider.GetRequiredService<ISoilProfileWaterBalanceCalculator>();

        // Init First Day Of ET calculation - E.G. Initalize various values
        SFactorCollection sFactorCollection = SFactorHelper.CalculateSoilMoistureFactors(evapotranspirationArgs, allDailyEvapotranspirationsForSingleZone[0], soilWaterPropertiesList);
        // The seed state is passed as the previous day when day index 0 is processed in the loop
        // below.
        Evapotranspiration previousDayEvapotranspiration = soilProfileWaterBalanceCalculator.CalculateInitialTimestepValues(evapotranspirationArgs, allDailyEvapotranspirationsForSingleZone[0], soilWaterPropertiesList, sFactorCollection, zone);

        // Need to scale elevation between zones.
        double previousZoneArea = evapotranspirationArgs.SwatZoneAcres.GetAcresAtZone(zone - 1).ConvertUnits("ac", "m^2");
        // Zone 1 also asks for the acres of zone 0, although that area is only used for zones
        // after the first.
        double currentZoneArea = evapotranspirationArgs.SwatZoneAcres.GetAcresAtZone(zone).ConvertUnits("ac", "m^2");

        // dayCount is 1-based, so dayCount - 1 indexes the lists; the previous zone's runoff list
        // must hold at least as many days as this zone, or the indexing throws.
        for (int dayCount = 1; dayCount <= countOfDays; dayCount++)
        {
            Evapotranspiration currentDayEvapotranspiration = allDailyEvapotranspirationsForSingleZone[dayCount - 1];

            double previousZoneRunoff__mm = 0.0;
            if (zone != 1)
            {
                previousZoneRunoff__mm = ScaleRunoffToArea(dailyRunoffsFromPreviousZone[dayCount - 1], zone, previousZoneArea, currentZoneArea);
            }

            soilProfileWaterBalanceCalculator.CalculateCurrentProfileWaterBalanceFromPrevious(currentDayEvapotranspiration, previousDayEvapotranspiration, soilWaterPropertiesList, evapotranspirationArgs, previousZoneRunoff__mm);

            // Each day's model becomes the previous day for the next one, chaining the balance
            // through the season.
            previousDayEvapotranspiration = currentDayEvapotranspiration;
        }
    }

    /// <summary>
    /// Keeps the runoff volume while changing the area it spreads over: 10 mm off 20,000 m² onto
    /// 10,000 m² gives 0.01 m × 20,000 / 10,000 = 0.02 m, which is 20 mm.
    /// </summary>
    private double ScaleRunoffToArea(double runoff__mm, int zone, double previousZoneArea__m2, double currentZoneArea__m2)
    {
        // Scale From Zone 1 To Zone 2
        return (runoff__mm.ConvertUnits("mm", "m") * previousZoneArea__m2 / currentZoneArea__m2).ConvertUnits("m", "mm");
        // Assuming 100% efficiency
    }
}
