/*
 * Defines the abstract grid type that every hydrology map kind derives from, plus the argument
 * objects for its evapotranspiration hooks. Flags and labels have protected setters, so subclasses
 * fix them in their constructors; UseMultiLayerWaterModel is the one that can be set from outside.
 * Subclasses must supply a mid value and a calculated-value text. They may override the
 * evapotranspiration value, which defaults to 0, and the legend bounds, which default to 0 through
 * 1000.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.QualeVex.HydrologyGrids;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using GridColor = System.Drawing.Color;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.WaterModel;

public abstract class HydrologyGridType
{
    public string Title { get; protected set; } = "";

    /// <summary>
    /// When true, the file name calculator takes year, month and day from the season end instead of
    /// the current date.
    /// </summary>
    public bool DynamicGrid { get; protected set; } = false;

    public bool StandardGrid { get; protected set; } = false;

    public bool ProductionGrid { get; protected set; } = false;

    public bool EvapoTranspirationConfigured { get; protected set; } = false;

    public bool UsesPercentAvailableWaterDate { get; protected set; } = false;

    public bool UseMultiLayerWaterModel { get; set; } = false;

    public string GridUnits { get; protected set; } = "";

    /// <summary>
    /// Used in the output .grd filename
    /// </summary>
    public string FileName { get; protected set; } = "";

    /// <summary>
    /// Each instance gets its own settings object, so a subclass changing its color map affects
    /// only that instance.
    /// </summary>
    public GridLegendSettings LegendSettings { get; protected set; } = new GridLegendSettings();

    public TotalGridOperation TotalGridOperation { get; protected set; }

    public abstract double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay);

        public abstract string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics);



        /// <param name="args">Arguments necessary to calculate the desired grid</param>
        /// <returns>Single value to be represented in the .grd dataSource int[,]</returns>
        public virtual double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            return 0;
        }

        /// <summary>
        /// The default bounds are 0 and 1000, whatever the arguments hold.
        /// </summary>
        public virtual (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var minLowerBound = 0.0;
            var maxUpperBound = 1000.0;

            return (minLowerBound, maxUpperBound);
        }
}





public class GetWaterModelValuesFromEvapotranspirationArgs
{
    public IHydrologyGridDepth HydrologyGridDepth { get; set; }

    public Evapotranspiration Evapotranspiration { get; set; }

    public SoilWaterProperties SoilWaterProperties { get; set; }
}

/// <summary>
/// Takes a list of soil properties instead of the single entry used for a value, so an override can
/// look across all of them.
/// </summary>
public class GetLegendBoundsFromEvapotranspirationArgs
{
    public IHydrologyGridDepth HydrologyGridDepth { get; set; }

    public Evapotranspiration Evapotranspiration { get; set; }

    public List<SoilWaterProperties> SoilWaterPropertiesList { get; set; }
}
