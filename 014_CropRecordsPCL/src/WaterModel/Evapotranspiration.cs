using CropRecordsPCL.Helper;
using CropRecordsPCL.WaterModel.ProbeVMC;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using ValueOf;

namespace CropRecordsPCL.WaterModel;

/// <summary>
/// One day of the water balance for one zone: the day's inputs, the depletion and available water
/// per soil layer, and running totals. Quantities start as NaN so a value never set stays visible
/// downstream.
/// </summary>
[SRDITransient]
public class Evapotranspiration
{
    public Evapotranspiration(
        ILogger<Evapotranspiration> logger
    )
    {
    }

    #region Private Fields

    /// <summary>
    /// Set only by Init.
    /// </summary>
    private QualeVexDiagnosticsDirectory _qualeVexDiagnosticsDirectory;

    #endregion Private Fields

    /// <summary>
    /// Layer prefixes: e is the evaporable zone, r the root zone, pr the potential root zone below
    /// the roots, s the subsoil down to Zs.
    /// </summary>
    public double AW_evaporable_zone__mm { get; set; } = double.NaN;

    public double AW_rootzone__mm { get; set; } = double.NaN;

    public double AW_rootzone_noEvap__mm { get; set; } = double.NaN;

    public double AW_potential_rootzone__mm { get; set; } = double.NaN;

    public double AW_subsoil__mm { get; set; } = double.NaN;

    public double AW_evaporable_zone__percent { get; set; } = double.NaN;

    public double AW_rootzone__percent { get; set; } = double.NaN;

    public double AW_rootzone_noEvap__percent { get; set; } = double.NaN;

    public double AW_potential_rootzone__percent { get; set; } = double.NaN;

    public double AW_potential_rootzone_saturation__percent { get; set; } = double.NaN;

    public double AW_subsoil__percent { get; set; } = double.NaN;

    /// <summary>
    /// Depletion of each layer, in mm of water.
    /// </summary>
    public double De__mm { get; set; } = double.NaN;

    public double Dr__mm { get; set; } = double.NaN;

    public double Dpr__mm { get; set; } = double.NaN;

    public double Ds__mm { get; set; } = double.NaN;

    public double FCe__mm { get; set; } = double.NaN;

    public double FCr__mm { get; set; } = double.NaN;

    public double FCpr__mm { get; set; } = double.NaN;

    public double FCs__mm { get; set; } = double.NaN;

    public double WPe__mm { get; set; } = double.NaN;

    public double WPr__mm { get; set; } = double.NaN;

    public double WPpr__mm { get; set; } = double.NaN;

    public double WPs__mm { get; set; } = double.NaN;

    public double TAW_evaporable_zone__mm { get; set; } = double.NaN;

    public double TAW_rootzone__mm { get; set; } = double.NaN;

    public double TAW_potential_rootzone__mm { get; set; } = double.NaN;

    public double TAW_subsoil__mm { get; set; } = double.NaN;

    public double Runoff__mm { get; set; } = double.NaN;

    /// <summary>
    /// In meters.
    /// </summary>
    public double CropHeight__m { get; set; } = double.NaN;

    /// <summary>
    /// Basal Crop Coefficient. FAO-56 Chapter 5.4. Table 17.  Unitless
    /// </summary>
    public double KCB__none { get; set; } = double.NaN;

    public BasalCropCoefficient_Kcb KCB { get; set; } = BasalCropCoefficient_Kcb.From(double.NaN);

    /// <summary>
    /// Maximum Basal Crop Coefficient. FAO-56 Chapter 7.2.2.  Unitless.
    /// </summary>
    public CropCoefficientMax_Kcmax KC_max { get; set; } = CropCoefficientMax_Kcmax.From(double.NaN);

    public double FC { get; set; } = double.NaN;

    /// <summary>
    /// Wetted fraction of soil surface by either irrigation or rainfall. FAO-56 Fig 20. e.q. 73.  Unitless
    /// </summary>
    public WettedFractionOfSoilSurface_fw FW { get; set; } = WettedFractionOfSoilSurface_fw.From(double.NaN);

    /// <summary>
    /// Fraction of Soil Exposed. FAO-56 Fig 20. e.q. 71.  Unitless
    /// </summary>
    public FractionOfSoilExposed_few FEW { get; set; } = FractionOfSoilExposed_few.From(double.NaN);

    public StressFactorFromWater_Ks KS { get; set; } = StressFactorFromWater_Ks.From(double.NaN);

    public double Zr_Max_adjusted__m { get; set; } = double.NaN;

    /// <summary>
    /// Depth of the evaporable zone. Meters
    /// </summary>
    public double Ze__m { get; set; } = 0.100; // (0-10 cm) per 2009 Tomchuk et al; see page 11, lines 41-45 "calculation of the water balance for
    // 38 the evaporable water zone (the top 0-10 cm of soil) is conducted separately because of disproportionate effect"

    /// <summary>
    /// Root Depth. Meters
    /// </summary>
    public RootZoneDepth Zr__m { get; set; } = RootZoneDepth.From(double.NaN);

    /// <summary>
    /// Root Depth. Meters
    /// </summary>
    public RootZoneDepth Zpr__m { get; set; } = RootZoneDepth.From(double.NaN);

    /// <summary>
    /// Evaporation Constant. FAO-56 Chapter 7.1.3. Unitless
    /// </summary>
    public EvaporationConstant_Kr KR { get; set; } = EvaporationConstant_Kr.From(double.NaN);

    /// <summary>
    /// Soil Evaporation Coefficient.  FAO-56 Chaper 7.1.2. Unitless.
    /// </summary>
    public SoilEvaporationCoefficient_Ke KE { get; set; } = SoilEvaporationCoefficient_Ke.From(double.NaN);

    /// <summary>
    /// Reference Evapotranspiration. mm.  FAO-56 Chapter 4.2 equation 20
    /// </summary>
    public ReferenceEvapotranspirationETref ET_ref { get; set; } = ReferenceEvapotranspirationETref.From(double.NaN);

    /// <summary>
    /// Fraction of the soil surface covered by vegetation, FAO-56 page 188 equation 77.
    /// Earlier FAO-56 formulation used in SWAT (SWAT source code SWAT_Pot_et.for)
    /// </summary>
    public double F_cd { get; set; } = 0.5;

    #region Final Results from SWAT PET Code

    /// <summary>
    /// SWAT. Potential Soil Evaporation (E) mm. FAO-56 Chapter 3.2 eq 9 using FAO-56 Chapter 7.1.3 eq 75
    /// </summary>
    public double E__mm { get; set; } = double.NaN;

    /// <summary>
    /// SWAT Potential Crop Transpiration (ETc asterik). FAO-56 Chapter 3.2 equation #9.  mm.
    /// </summary>
    public AdjustedCropEvapotranspiration_EtcAdj ETc_adj__mm { get; set; } = AdjustedCropEvapotranspiration_EtcAdj.From(double.NaN);

    /// <summary>
    /// SWAT. Water removed from each soil layer due to plant
    /// uptake (T), mm H2O.
    /// </summary>
    public double T__mm { get; set; } = double.NaN;

    #endregion Final Results from SWAT PET Code

    /// <summary>
    /// SWAT. Cumulative Adjusted Crop Evapotranspiration to reach Crop Type Maturity, mm.
    /// </summary>
    public AdjustedCropEvapotranspiration_EtcAdj ETc_adj_Cumulative__mm { get; set; } = AdjustedCropEvapotranspiration_EtcAdj.From(0.0);

    #region Properties and Models

    #region SWAT - Input

    /// <summary>
    /// Set by Init; InitializeLayerCollection reads it, so call Init first.
    /// </summary>
    public DailyWeather Weather { get; set; }

    // point to 0
    public int DayNum { get; set; }

    public int DaysSinceSeeding { get; set; }

    #endregion SWAT - Input

    /// <summary>
    /// The evaporable zone is left out because it lies inside the root zone; adding it would count
    /// the top 10 cm twice.
    /// </summary>
    public double AW_totalprofile__mm => AW_rootzone__mm + AW_potential_rootzone__mm + AW_subsoil__mm;
    /// <summary>
    /// Percent values are fractions of layer thickness in mm, not 0-100. Example: 600 mm over the
    /// 2000 mm profile gives 0.3.
    /// </summary>
    public double AW_totalprofile__percent => AW_totalprofile__mm / Zs__mm;

    public double D_totalprofile__mm => Dr__mm + Dpr__mm + Ds__mm;
    public double De__percent => De__mm / Ze__mm;
    public double Dr__percent => Dr__mm / Zr__mm;
    /// <summary>
    /// Thickness is Zpr minus Zr. When the two depths are equal this divides by zero and gives NaN
    /// or infinity.
    /// </summary>
    public double Dpr__percent => Dpr__mm / (Zpr__mm - Zr__mm);
    /// <summary>
    /// Subsoil thickness is Zs minus Zpr, so it is zero or negative whenever Zpr reaches 2 m.
    /// </summary>
    public double Ds__percent => Ds__mm / (Zs__mm - Zpr__mm);
    public double D_totalprofile__percent => D_totalprofile__mm / Zs__mm;

    public double FC_totalprofile__mm => FCr__mm + FCpr__mm + FCs__mm;
    public double FCe__percent => FCe__mm / Ze__mm;
    public double FCr__percent => FCr__mm / Zr__mm;
    public double FCpr__percent => FCpr__mm / (Zpr__mm - Zr__mm);
    public double FCs__percent => FCs__mm / (Zs__mm - Zpr__mm);
    /// <summary>
    /// Weights each layer fraction by its thickness. This comes back to FC_totalprofile__mm /
    /// Zs__mm whenever every layer thickness is nonzero.
    /// </summary>
    public double FC_totalprofile__percent => ((FCr__percent * Zr__mm) + (FCpr__percent * (Zpr__mm - Zr__mm)) + (FCs__percent * (Zs__mm - Zpr__mm))) / Zs__mm;


    public double Pe__mm { get; set; }

    public double Pr__mm { get; set; }

    public double Ppr__mm { get; set; }

    public double Ps__mm { get; set; }

    /// <summary>
    /// SWAT. Subsoil percolation, mm H2O.
    /// </summary>
    public double Ps_Cumulative__mm { get; set; }

    public double WP_totalprofile__mm => WPr__mm + WPpr__mm + WPs__mm;
    public double WPe__percent => WPe__mm / Ze__mm;
    public double WPr__percent => WPr__mm / Zr__mm;
    public double WPpr__percent => WPpr__mm / (Zpr__mm - Zr__mm);
    public double WPs__percent => WPs__mm / (Zs__mm - Zpr__mm);
    public double WP_totalprofile__percent => ((WPr__percent * Zr__mm) + (WPpr__percent * (Zpr__mm - Zr__mm)) + (WPs__percent * (Zs__mm - Zpr__mm))) / Zs__mm;

    public double TAW_totalprofile__mm => TAW_rootzone__mm + TAW_potential_rootzone__mm + TAW_subsoil__mm;
    public double TAW_evaporable_zone__percent => TAW_evaporable_zone__mm / Ze__mm;
    public double TAW_rootzone__percent => TAW_rootzone__mm / Zr__mm;
    public double TAW_potential_rootzone__percent => TAW_potential_rootzone__mm / (Zpr__mm - Zr__mm);
    public double TAW_subsoil__percent => TAW_subsoil__mm / (Zs__mm - Zpr__mm);
    public double TAW_totalprofile__percent => TAW_totalprofile__mm / Zs__mm;

    public double VWC_evaporable_zone__mm { get; set; }
    public double VWC_rootzone__mm { get; set; }
    public double VWC_rootzone_noEvap__mm { get; set; }
    public double VWC_potential_rootzone__mm { get; set; }
    public double VWC_subsoil__mm { get; set; }
    public double VWC_totalprofile__mm => VWC_rootzone__mm + VWC_potential_rootzone__mm + VWC_subsoil__mm;
    public double VWC_evaporable_zone__percent => VWC_evaporable_zone__mm / Ze__mm;
    public double VWC_root_zone__percent => VWC_rootzone__mm / Zr__mm;
    public double VWC_potential_rootzone__percent => VWC_potential_rootzone__mm / (Zpr__mm - Zr__mm);
    public double VWC_subsoil__percent => VWC_subsoil__mm / (Zs__mm - Zpr__mm);
    public double VWC_totalprofile__percent => ((VWC_root_zone__percent * Zr__mm) + (VWC_potential_rootzone__percent * (Zpr__mm - Zr__mm)) + (VWC_subsoil__percent * (Zs__mm - Zpr__mm))) / Zs__mm;

    /// <summary>
    /// SWAT. Total amount of rain applied to the surface, mm H2O.
    /// </summary>
    public double EffectiveRain__mm { get; set; }

    public double EffectiveRain_Cumulative__mm { get; set; }

    /// <summary>
    /// SWAT. Cumulative runoff, mm H2O.
    /// </summary>
    public double Runoff_Cumulative__mm { get; set; }

    public CropGrowthStage CurrentCropGrowthStage { get; set; }

    /// <summary>
    /// Converts the layer depths from meters to mm so the per-layer fractions divide mm by mm.
    /// </summary>
    public double Ze__mm => (Ze__m * 1000);
    public double Zr__mm => (Zr__m.Value * 1000);
    public double Zpr__mm => (Zpr__m.Value * 1000);
    /// <summary>
    /// The whole profile is a fixed 2 m deep whatever the root depth.
    /// </summary>
    public double Zs__m => 2; // meters - FAO-56 Chapter 8.1 magic number
    public double Zs__mm => (Zs__m * 1000);

    /// <summary>
    /// SWAT. Cumulative Evaporation of soil water, mm H2O.
    /// </summary>
    public double E_Cumulative__mm { get; set; }

    #endregion Properties and Models

    public EvapotranspirationDailySnapshotCollection DailySnapshotCollection { get; private set; }
    /// <summary>
    /// Set by Init before InitializeLayerCollection uses it.
    /// </summary>
    public int NumberOfLayers { get; set; }

    /// <summary>
    /// Call after Init. The collection is built from the Weather and NumberOfLayers current at that
    /// moment.
    /// </summary>
    public void InitializeLayerCollection(List<double> layerDepths)
    {
        DailySnapshotCollection = new EvapotranspirationDailySnapshotCollection(Weather, NumberOfLayers, layerDepths);
    }

    public void Init(QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory,
        DailyWeather weatherForDay, int numLayers, int day)
    {
        NumberOfLayers = numLayers;

        Weather = weatherForDay;
        DayNum = day;

        this._qualeVexDiagnosticsDirectory = qualeVexDiagnosticsDirectory;
    }


    /// <summary>
    /// Returns the index of the layer whose span (previous depth, LayerDepth] holds the depth.
    /// LayerDepth is compared in inches, so layer depths must be ascending. Example: 30 cm is about
    /// 11.8 in, which falls in a layer spanning 6 to 12 in.
    /// </summary>
    public int GetLayerIndexForDepth(int depth__cm)
    {
        double layer_Prev_Depth = 0.0;
        double depth__in = UnitConversion.ConvertUnits(depth__cm, "cm", "in");

        foreach (var snapshot in DailySnapshotCollection)
        {
            // A depth of zero has no span above it, so it maps to index 0.
            if (depth__in == 0.0)
            {
                return 0;
            }
            else if (depth__in > layer_Prev_Depth && depth__in <= snapshot.LayerDepth)
            {
                return snapshot.Index;
            }
            else
            {
                layer_Prev_Depth = snapshot.LayerDepth;

            }
        }

        // A depth below the deepest layer is clamped to the last layer. This throws if the
        // collection is empty.
        return DailySnapshotCollection.ToList().Last().Index;
    }


}
