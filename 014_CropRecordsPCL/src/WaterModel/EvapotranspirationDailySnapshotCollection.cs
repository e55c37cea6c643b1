using System;
using System.Collections;
using System.Collections.Generic;
using ValueOf;

namespace CropRecordsPCL.WaterModel
{
    // the daily snapshots are what need to exist between days.
    public class EvapotranspirationDailySnapshot
    {
        #region primary properties

        /// <summary>
        /// Set by the collection constructor to the same weather object for every layer of the day.
        /// </summary>
        public DailyWeather? WeatherForInterval { get; set; }

        /// <summary>
        /// VMC_mm is a post ET value (ie: for the next day)
        /// So it is the actually observed VMC
        /// 
        /// It can not be calulated via MoistureLevelAfterAppliedEvapotranspiration because
        /// SoilEvaporationAmount is not available for post ET days
        /// </summary>
        public double VMC_mm { get; set; } // SWAT


        public double OneMinusFC
        {
            get
            {
                if (CurrentCropGrowthStage == null)
                    return double.NaN;

                return CurrentCropGrowthStage.value_oneMinusFieldCoverage;
            }
        } 

        public RootZoneDepth RootZoneDepth_Zr__m { get; set; }
        #endregion



        #region secondary properties
        /// <summary>
        /// VMC_percent is the post SoilEvaporationAmount
        /// </summary>
        public double VMC_percent { get; set; } = double.NaN; // SWAT

        public double DR__mm { get; set; } // SWAT


		public double DPR__mm { get; set; } // SWAT
		public double Ds__mm { get; set; } // SWAT
        /// <summary>
        /// Set to the 0-based position within the day's collection, which is what the lookups below
        /// match on.
        /// </summary>
        public int Index { get; set; } = -1;  //I believe this is the layer

        public double LayerDepth { get; set; } = double.NaN;  //layer height in inches

        // Refers to the index time slice being simulated
        public double De_i_mm { get; set; } = double.NaN; // SWAT Day


        /// <summary>
        /// ZR_Factor
        /// </summary>
        public double Zr_Factor__m { get; set; } = double.NaN; // SWAT


        /// <summary>
        /// Zr_Adj
        /// </summary>
        public double Zr_Adj__m  { get; set; } = double.NaN; // SWAT


        public double EffectiveRain__mm { get; set; } // SWAT
        public double StoragePot__mm { get; set; } = double.NaN; // SWAT

        public double VMC_At_Field_Capacity__mm { get; set; } = double.NaN; // SWAT

        public InfiltrationPotential Infiltration_Potential__mm { get; set; } = InfiltrationPotential.From(double.NaN);

        // Post Evaporation Storage Value
        public double StorageActual__mm { get; set; } = double.NaN;

        public AdjustedCropEvapotranspiration_EtcAdj EtcAdj__mm_per_hr { get; set; } = AdjustedCropEvapotranspiration_EtcAdj.From(double.NaN); // SWAT On Crop Day

        #endregion

        #region terciary fields
        public double VMC_At_Permanent_Wilting_Point__mm  { get; set; } = double.NaN;
        public double Percolation_rootzone__mm { get; set; }
        public double Percolation_potential_rootzone__mm { get; set; }

        public double RAW_TotalSoFar__mm { get; set; } = double.NaN;

        public CropGrowthStage CurrentCropGrowthStage { get; set; } = new(string.Empty, double.NaN);

        public double CropHeightInMeters { get; set; } = double.NaN;
        public double ReadilyAvailableWater_RAW_At_Field_Capacity__mm { get; set; } = double.NaN;
        public double TotalAvailableWater_TAW_At_Field_Capacity__mm { get; set; } = double.NaN;

        public StressFactorFromWater_Ks Ks_Water { get; set; } = StressFactorFromWater_Ks.From(double.NaN);     //FAO SWAT on CROP DAY
        public StressFactorAdjusted_KsAdj Ks_Adj { get; set; } = StressFactorAdjusted_KsAdj.From(double.NaN);    //FAO SWAT on CROP DAY
        public double RootZoneDepthFactor_Zr_Factor__m  { get; set; } = double.NaN;

        public SoilEvaporationCoefficient_Ke Ke { get; set; } = SoilEvaporationCoefficient_Ke.From(double.NaN);                       //FAO on DAY

                // total available water remaining
        public double TAW_Remaining__mm { get; set; } = double.NaN;

        // readily available water remaining - SWAT
        public double RAW_Remaining__mm { get; set; } = double.NaN;


        public double VMC_At_Temporary_Wilting_Point__mm { get; set; } = double.NaN; 

        public ReferenceEvapotranspirationETref ETRef { get; set; } = ReferenceEvapotranspirationETref.From(double.NaN);         //FAO on DAY

        public double DaysUntilWiltingPoint { get; set; } = double.NaN;

        public double PlantAvailableWaterAtFieldCapacity { get; set; } = double.NaN; // SWAT On Crop Day

        public double SoilEvaporation { get; set; } = double.NaN;

        public double TAW_evaporable_zone__mm { get; set; } = double.NaN;

        public double TAW_rootzone__mm { get; set; } = double.NaN;

        public double TAW_potential_rootzone__mm { get; set; } = double.NaN;
        public double TAW_subsoil__mm { get; set; } = double.NaN;

        #endregion
    }


    // the daily snapshots are what need to exist between days.
    public class EvapotranspirationDailySnapshotCollection : IEnumerable<EvapotranspirationDailySnapshot>
    {

        private readonly List<EvapotranspirationDailySnapshot> _dailySnapshots = new();

        /// <summary>
        /// layerDepths needs at least numLayers entries; each snapshot takes the depth at its own
        /// index.
        /// </summary>
        public EvapotranspirationDailySnapshotCollection(DailyWeather? weather, int numLayers, List<double> layerDepths)
        {
            for (var i = 0; i < numLayers; i++)
            {
                _dailySnapshots.Add(new EvapotranspirationDailySnapshot()
                {
                    Index = i,
                    LayerDepth = layerDepths[i],
                    WeatherForInterval = weather
                });
            }
        }

        /// <summary>
        /// The layer argument is ignored; the snapshot is appended and keeps its own Index.
        /// </summary>
        public void Add(int layer, EvapotranspirationDailySnapshot dailySnapshot)
        {
            _dailySnapshots.Add(dailySnapshot);
        }
        public DailyWeather? GetWeatherDetailsForThisInterval(int interval)
        {
            // No 1 is subtracted despite the name, so the argument is matched directly against the
            // 0-based Index and negatives clamp to 0.
            var intervalMinusOne = interval;

            if (intervalMinusOne < 0)
                intervalMinusOne = 0;

            // Find returns null when no snapshot has that index, and reading the weather from it
            // then throws.
            return _dailySnapshots.Find(x => x.Index == intervalMinusOne).WeatherForInterval;
        }

		public EvapotranspirationDailySnapshot? GetDailySnapShotForInterval(int interval)
        {
			var intervalMinusOne = interval;

			if (intervalMinusOne < 0)
				intervalMinusOne = 0;

			return _dailySnapshots.Find(x => x.Index == intervalMinusOne);
		}

		public int Count => _dailySnapshots.Count;

        public IEnumerator<EvapotranspirationDailySnapshot> GetEnumerator()
        {
            return _dailySnapshots.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
