using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

namespace CropRecordsPCL.WaterModel;

/// <summary>
/// Inputs shared by every zone and day of one run.
/// </summary>
public class EvapotranspirationArgs
{
    //"Water_Model_Data_Source" "SSURGO Soil textures (English), SWAT profiles (English)
    //"Curve_Number_Data+Source" "Soil texture-Based"
    //"Curve_Number_Method" "UseRV1"
    //"Curve_Number_Reference +Condition" "Peterson_Average"
    //"Curve_Number_Use_AWC" "False"

    //"Soil_Map_Source_Label" "SSURGO (English)"
    //"SWAT_Soil_Map_Source_Label" "SWAT (English)"

    #region Using AdvancedSWATFunctionality Sheet from SWAT-WIND-Calibration-Master_v-9.xlsx

    /// <summary>
    /// AdvancedSWATFunctionality!$B$66
    /// </summary>
    public bool UseKeithSaxtonsModel { get; set; } = true;

    /// <summary>
    /// AdvancedSWATFunctionality!$C$66
    /// </summary>
    public string IrrigationMethodName { get; set; } = string.Empty;

    /// <summary>
    /// AdvancedSWATFunctionality!$C$68
    /// Similar to Seeding 2 record.  Determines whether ETAdj is Dryland or Irrigated is calculated.
    /// </summary>
    public string CropSeedType { get; set; } = string.Empty;

    /// <summary>
    /// AdvancedSWATFunctionality!$C$69
    /// Always 0.1 meters per 2009 Tomchuk et. al study.
    /// Top 0-10 cm of soil layer always considered separately from rest of soil layer in SWAT.
    /// Section 2.2.2 "Evaporation" of SWAT Manual passes what is essentially a constant
    /// for the upper soil layer.
    /// </summary>
    public double DepthSubjectToDryingByEvaporation__m { get; set; } = 0.10;

    /// <summary>
    /// Based off 7 step 
    /// </summary>
    public DateTime SeedDate { get; set; } = DateTime.MinValue;

    /// <summary>
    /// AdvancedSWATFunctionality!$C$30/2.54
    /// </summary>
    public double RootZoneDepthOnFirstDay { get; set; } = double.NaN;

    /// <summary>
    /// AdvancedSWATFunctionality!$C$34/2.54
    /// </summary>
    public double RootZoneDepthOnHundredthDay { get; set; } = double.NaN;

    /// <summary>
    /// AdvancedSWATFunctionality!$C$75
    /// IF(CropTypeSalinityResponseTable!$B$9="--","---",CropTypeSalinityResponseTable!$B$9)
    /// </summary>
    public double ECe_Threshold__dS_per_m { get; set; } = double.NaN;
    /// <summary>
    /// Unit is dS/m, NaN until set.
    /// </summary>
    public double ECe_Assumed_EC_of_soil_water__dS_per_m { get; set; } = double.NaN;

    /// <summary>
    /// AdvancedSWATFunctionality!$C$101
    /// </summary>
    public double Maximum_theoretical_yield_corresponding_to_Etc__bushels_per_acre { get; set; } = double.NaN;

    /// <summary>
    /// AdvancedSWATFunctionality!$C$102
    /// </summary>
    public bool CalculateAvailableWaterUsingTopLayerOnly { get; set; } = true;

    /// <summary>
    /// AdvancedSWATFunctionality!$C$103
    /// </summary>
    public bool CalculateETUsingTopLayerOnly { get; set; } = true;

    #endregion Using AdvancedSWATFunctionality Sheet from SWAT-WIND-Calibration-Master_v-9.xlsx

    #region Using GumboDataProcessing Sheet from SWAT-WIND-Calibration-Master_v-9.xlsx
    /// <summary>
    /// GumboDataProcessing!$B$157
    /// Used to calculated the Curve Number
    /// </summary>
    public string CroppingSystem { get; set; } = string.Empty;

    /// <summary>
    /// GumboDataProcessing!$B$158
    /// "RIMA-RD-Research-Brief-34-How-To-Use-The-New-SWAT-CN-Calculator-2_20250630.pdf"
    /// Updated by adding "3. Perennial Forages - Adapted from FIRST Lake CN Values" (they call it HYSASWAT).
    /// </summary>
    public string SurfaceManagement { get; set; } = string.Empty;

    /// <summary>
    /// GumboDataProcessing!$B$157
    /// </summary>
    public string HydrologicCondition { get; set; } = string.Empty;
    #endregion Using GumboDataProcessing Sheet from SWAT-WIND-Calibration-Master_v-9.xlsx



    /// <summary>
    /// Weather for the whole run, in days.
    /// </summary>
    public DailyWeatherCollection DailyWeather { get; set; }

    public HourlyWeatherCollection HourlyWeather { get; set; }

    /// <summary>
    /// In decimal degrees.
    /// </summary>
    public double Latitude { get; set; }

    /// <summary>
    /// In decimal degrees. North America is supposed to be negative.
    /// </summary>
    public double Longitude { get; set; }

    /// <summary>
    /// true to reintroduce streamlines
    /// </summary>
    public bool ReintroduceStreamLines { get; set; }

    /// <summary>
    /// Required from user. Number of pixels to reintroduce streamlines with.
    /// </summary>
    public int ReintroduceStreamLinesPixelBuffer { get; set; }

    public CropType CurrentCropType { get; set; }

    public IrrigationMethod CurrentIrrigationMethod { get; set; }

    /// <summary>
    /// The zone areas that scale runoff passed from one zone to the next.
    /// </summary>
    public SwatMapGridAcresStats SwatZoneAcres { get; set; }

    public bool UseETAdjScalingFactor { get; set; }

    public double Elevation__m { get; set; }

    /// <summary>
    /// Index of the zone that holds the weather station.
    /// </summary>
    public int WeatherStationSwatZone { get; set; }

    /// <summary>
    /// Gets or sets the zone factor. Default is 1.
    /// </summary>
    public double ZoneFactor { get; set; } = 1.0;
}
