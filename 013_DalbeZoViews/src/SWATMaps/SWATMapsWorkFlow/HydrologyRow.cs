/*
 * Holds one soil zone's inputs for a hydrology grid and keeps its calculated columns current.
 * Every input setter (sand, clay, organic matter, gravels, density factor, salinity, starting
 * moisture, grid type) reruns updateAllCalculatedValues. That call rebuilds the available water,
 * field capacity and wilt point strings from HydrologyWaterModel.CalcSoilWaterCharacteristics, the
 * starting moisture fraction from the planting hydrology's first-day root depth, and the range
 * warning. SetFieldSoilPropertiesTable_Zone loads a stored zone record and keeps a reference to
 * it. UpdateFieldSoilPropertiesTable_Zone later writes recalculated values back into that same
 * record, so it changes nothing unless a matching record was loaded first.
 */
using DalbeZo;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.WaterModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
	public class HydrologyRow : ViewModelBase
	{
        public enum HowThisWasEnteredIs { Manually, CalculatedInterpolated, DirectlyFromCANSISData, InterpolatedFromCANSISData }

        /// <summary>
        /// Reset to Manually by ClearRow, which writes these fields directly, so that reset raises
        /// no change notification.
        /// </summary>
        HowThisWasEnteredIs _sandMethodOfEntry;
        HowThisWasEnteredIs _clayMethodOfEntry;
        HowThisWasEnteredIs _organicMatterMethodOfEntry;

        #region private variables
        /// <summary>
        /// Supplies RootZoneDepthOnFirstDay_m for the starting moisture fraction; while it is null
        /// the fraction is 0.
        /// </summary>
        ICropPlantingHydrology _cph;
        /// <summary>
        /// An empty string means no warning, which is exactly what ShowWarning tests.
        /// </summary>
        string _warningMessage = "";
        int _zone;
		string _depth;
        double? _sand, _clay, _organicMatter;
        double _gravels = 0;
        double _densityFactor = 1;
        double _salinity = 0;
        double _startingMoisture;
        string _soilClassification;
        /// <summary>
        /// Shown until the first recalculation, because the constructor does not run
        /// updateAllCalculatedValues.
        /// </summary>
        string _availableWater = "EnterValue";
        string _fieldCapacity = "EnterValue";
		string _wiltPoint = "EnterValue";
        string _startingMoistureFraction;
        /// <summary>
        /// These three start at double.MinValue, but ClearRow sets them to 0.
        /// </summary>
        double _assumedMoistureIfCalculatingMOPOrMP = double.MinValue;
        double _matricPotential = double.MinValue;
        double _matricPlusOsmoticPotential = double.MinValue;
        HydrologyGridType _hydrologyGridType;
        /// <summary>
        /// The record last loaded for this zone; set to null when a record for another zone is
        /// offered, so later write-backs are skipped.
        /// </summary>
        FieldSoilPropertiesTable_Zone? _fieldSoilPropertiesTableZone;
        #endregion

        public HydrologyRow(int zone, ICropPlantingHydrology cropPlantingHydrology)
        {
            Zone = zone;
            _cph = cropPlantingHydrology;
        }
        /// <summary>
        /// Recalculates everything because the starting moisture fraction divides by the new
        /// hydrology's root depth.
        /// </summary>
        public void SetCropPlantingHydrology(ICropPlantingHydrology cropPlantingHydrology)
        {
            _cph = cropPlantingHydrology;
            updateAllCalculatedValues();
        }
        /// <summary>
        /// ShowWarning is derived from this text, so both notifications are raised.
        /// </summary>
        public string WarningMessage { get { return _warningMessage;  } set { _warningMessage = value;  RaisePropertyChanged("WarningMessage"); RaisePropertyChanged("ShowWarning");  } }
        public bool ShowWarning { get { return _warningMessage != ""; } }
        
            [ListColumn(0, Caption = "\n\nZone", Width = 32, IsEditable = false)]
		public int Zone { get { return _zone; } set { _zone = value; RaisePropertyChanged("Zone"); } }
        public string Depth { get { return _depth;} set { _depth = value; RaisePropertyChanged("Depth"); } }
        
            [ListColumn(1, Caption = "  2 - 96%\n   Sand:\nREQUIRED", Width = 68)]
        public double? Sand { get { return _sand; } set { _sand = value; updateSoilClassification(); updateAllCalculatedValues();  RaisePropertyChanged("Sand"); } }
        public HowThisWasEnteredIs SandMethodOfEntry { get { return _sandMethodOfEntry; } set { _sandMethodOfEntry = value; RaisePropertyChanged("SandMethodOfEntry"); } }
        public HowThisWasEnteredIs ClayMethodOfEntry{ get { return _clayMethodOfEntry; } set { _clayMethodOfEntry = value; RaisePropertyChanged("ClayMethodOfEntry"); } }
        public HowThisWasEnteredIs OrganicMatterMethodOfEntry { get { return _organicMatterMethodOfEntry; } set { _organicMatterMethodOfEntry = value; RaisePropertyChanged("OrganicMatterMethodOfEntry"); } }
        /// <summary>
        /// Lifted comparisons are false for null, so a null or zero sand or clay gives an empty
        /// classification; for example, sand 40 and clay 20 go to getTexture(40, 20).
        /// </summary>
        void updateSoilClassification()
        {
            SoilClassification = (Sand > 0 && Clay > 0) ? SoilTextureCalculator.getTexture((double)Sand, (double)Clay) : "";
        }
            [ListColumn(2, Caption = "  2 - 96%\n    Clay:\nREQUIRED", Width = 68)]
        public double? Clay { get { return _clay; } set { _clay = value; updateSoilClassification(); updateAllCalculatedValues(); RaisePropertyChanged("Clay"); } }
            [ListColumn(3, Caption = "     0 - 8%\nOrg Matter:\n REQUIRED", Width = 68)]
        public double? OrganicMatter { get { return _organicMatter; } set { _organicMatter = value; updateAllCalculatedValues(); RaisePropertyChanged("OrganicMatter"); } }
            [ListColumn(4, Caption = " 0 - 65%\n Gravels:\nOptional", Width = 66)]
        public double Gravels { get { return _gravels; } set { _gravels = value; updateAllCalculatedValues(); RaisePropertyChanged("Gravels"); } }
            [ListColumn(5, Caption = "     0.9 - 1.3\nDensity Factor:\n     Optional", Width = 82)]
        public double DensityFactor { get { return _densityFactor; } set { _densityFactor = value; updateAllCalculatedValues(); RaisePropertyChanged("DensityFactor"); } }
            [ListColumn(6, Caption = " 0-20 dS/m\n     Salinity:\n    Optional", Width = 72)]
        public double Salinity { get { return _salinity; } set { _salinity = value; updateAllCalculatedValues(); RaisePropertyChanged("Salinity"); } }
            [ListColumn(7, Caption = "    Starting\n   Moisture:\n      (mm)", Width = 82)]
        public double StartingMoisture { get { return _startingMoisture; } set { _startingMoisture = value; updateAllCalculatedValues(); RaisePropertyChanged("StartingMoisture"); } }
            [ListColumn(8, Caption = "        Soil\nClassification:\n   Calculated", Width = 98, IsEditable = false)]
        public string SoilClassification { get { return _soilClassification; } set { _soilClassification = value; RaisePropertyChanged("SoilClassification"); } }
            [ListColumn(9, Caption = "   Available\n      Water\n Calculated", Width = 70, IsEditable = false)]
        public string AvailableWater { get { return _availableWater; } set { _availableWater = value; RaisePropertyChanged("AvailableWater"); } }
            [ListColumn(10, Caption = "     Field\n  Capacity\n Calculated", Width = 70, IsEditable = false)]
        public string FieldCapacity { get { return _fieldCapacity; } set { _fieldCapacity = value; RaisePropertyChanged("FieldCapacity"); } }
            [ListColumn(11, Caption = "      Wilt\n     Point\n Calculated", Width = 70, IsEditable = false)]
		public string WiltPoint{ get { return _wiltPoint; } set { _wiltPoint = value; RaisePropertyChanged("WiltPoint"); } }
            [ListColumn(12, Caption = "    Starting\n   Moisture:\n      (frac)", Width = 90, IsEditable = false)]
        public string StartingMoistureFraction { get { return _startingMoistureFraction; } set { _startingMoistureFraction = value; RaisePropertyChanged("StartingMoistureFraction"); } }

        public double AssumedMoistureIfCalculatingMOPOrMP{ get { return _assumedMoistureIfCalculatingMOPOrMP; } set { _assumedMoistureIfCalculatingMOPOrMP = value;  RaisePropertyChanged("AssumedMoistureIfCalculatingMOPOrMP"); } }
        public double MatricPotential { get { return _matricPotential; } set { _matricPotential = value;  RaisePropertyChanged("MatricPotential"); } }
        public double MatricPlusOsmoticPotential { get { return _matricPlusOsmoticPotential; } set { _matricPlusOsmoticPotential = value; RaisePropertyChanged("MatricPlusOsmoticPotential"); } }
        public HydrologyGridType HydrologyGridType { get { return _hydrologyGridType; } set { _hydrologyGridType = value; updateAllCalculatedValues(); RaisePropertyChanged("HydrologyGridType"); } }

        /// <summary>
        /// Each property assignment triggers a full recalculation, so clearing runs the update
        /// several times. After Sand and Clay are null the calculated columns read "Need C&amp;S".
        /// StartingMoisture is left unchanged.
        /// </summary>
        public void ClearRow()
        {
            Depth = ""; Sand = null; Clay = null; OrganicMatter = null; Gravels = 0; DensityFactor = 1; Salinity = 0;
            MatricPlusOsmoticPotential = 0; MatricPotential = 0; AssumedMoistureIfCalculatingMOPOrMP = 0;
            _sandMethodOfEntry = HowThisWasEnteredIs.Manually; _clayMethodOfEntry = HowThisWasEnteredIs.Manually; _organicMatterMethodOfEntry = HowThisWasEnteredIs.Manually;
        }
        public bool Sand_Clay_OM_AllNullOrZero()
        {
            // True only when each of sand, clay and organic matter is either null or 0.
            return (_sand == null || _sand == 0) && (_clay == null || _clay == 0) && (_organicMatter == null || _organicMatter == 0);
        }
        /// <summary>
        /// Loads only a record whose Zone matches this row; otherwise it detaches any held record.
        /// Every assignment below goes through a setter and recalculates.
        /// </summary>
        public void SetFieldSoilPropertiesTable_Zone(FieldSoilPropertiesTable_Zone z, int inchDepth)
        {
            if (z.Zone == this.Zone)
            {
                _fieldSoilPropertiesTableZone = z;
                // The depth is shown in inches with a double-quote mark, e.g. 12 gives 12".
                Depth = inchDepth.ToString() + "\"";
                Sand = z.Sand_Percentage;
                Clay = z.Clay_Percentage;
                OrganicMatter = z.OrganicMatter_Percentage;
                Gravels = z.Gravels_Percentage;
                DensityFactor = z.DensityFactor_Unitless;
                Salinity = z.Salinity_DsPerM;
                MatricPotential = z.MatricPotential__kPa;
                MatricPlusOsmoticPotential = z.MatricPlusOsmoticPotential__kPa;
                double porosity = .6;
                // Estimate used when the record has no starting moisture: with available water
                // 0.15 and wilting point 10, this gives (0.15 * 100 * 0.6 + 10) * 1.2 = 22.8.
                var eqStartingMoistureIn_cm = (z.AvailableWater_CmPerCm * 100 * porosity + z.WiltingPoint_PercentageVolume) * 1.2;
                var eqStartingMoistureIn_mm = Math.Round(eqStartingMoistureIn_cm, 2);
                // The stored value is kept only if the current StartingMoisture is not negative
                // and the record's value is nonzero; otherwise the estimate is used.
                StartingMoisture = ((StartingMoisture >= 0) && (z.StartingMoisture__mm != 0)) ? z.StartingMoisture__mm : eqStartingMoistureIn_mm;
            }
            else { _fieldSoilPropertiesTableZone = null; }
        }
        /// <summary>
        /// In a row with every other input at its default, an organic matter of 0 is reset to null
        /// and marked Manually, so it reads as not entered.
        /// </summary>
        public void ClearOutInvalidOrganicMatterValues()
        {
            if (Sand == null && Clay == null && OrganicMatter == 0 && Gravels == 0 && DensityFactor == 1 && Salinity == 0)
            { OrganicMatter = null; OrganicMatterMethodOfEntry = HowThisWasEnteredIs.Manually; }
            
        }
        /// <summary>
        /// Casts the nullable inputs, so sand, clay and organic matter must all have values or the
        /// cast throws InvalidOperationException.
        /// </summary>
        public bool InputValuesAreInAcceptableRange()
        {
            return SoilPropertiesRangeChecker.areTheseValuesWithinAccepableRanges((double)_sand, (double)_clay, (double)_organicMatter, _gravels, _densityFactor, _salinity);            
        }
        private void CheckForInputValuesErrors()
        {
            // Missing sand and clay are checked as 0, but missing organic matter is passed as -1.
            // No errors join to an empty string, which clears the warning.
            List<string> errors = SoilPropertiesRangeChecker.CheckForValuesOutOfRange(_sand ?? 0, _clay ?? 0, _organicMatter ?? -1, _gravels, _densityFactor, _salinity);
            WarningMessage = string.Join(", ", errors);
        }
        /// <summary>
        /// Recomputes the soil water characteristics from the current inputs, with null taken as 0,
        /// and copies them into the held record.
        /// </summary>
        public void UpdateFieldSoilPropertiesTable_Zone()
        {

            var swc = HydrologyWaterModel.CalcSoilWaterCharacteristics(_sand ?? 0, _clay ?? 0, _organicMatter ?? 0, Gravels, DensityFactor, Salinity);

            if(_fieldSoilPropertiesTableZone==null)
                return;

            // Available water in cm/cm is also stored converted to in/ft and mm/30cm.
            _fieldSoilPropertiesTableZone.AvailableWaterHoldingCapacity_InPerFt = CropRecordsPCL.Helper.UnitConversion.ConvertUnits(swc.AvailableWater, "cm/cm", "in/ft");
            _fieldSoilPropertiesTableZone.AvailableWaterHoldingCapacity_mmPer30cm = CropRecordsPCL.Helper.UnitConversion.ConvertUnits(swc.AvailableWater, "cm/cm", "mm/30cm");
            _fieldSoilPropertiesTableZone.AvailableWater_CmPerCm = swc.AvailableWater;
            _fieldSoilPropertiesTableZone.Clay_Percentage = Convert.ToDouble(_clay);
            _fieldSoilPropertiesTableZone.DensityFactor_Unitless = _densityFactor;
            // The model returns fractions; the record stores percentages, so 0.28 is stored as 28.
            _fieldSoilPropertiesTableZone.FieldCapacity_PercentageVolume = swc.FieldCapacity * 100.0;
            _fieldSoilPropertiesTableZone.Gravels_Percentage = _gravels;
            _fieldSoilPropertiesTableZone.InfiltrationFromPaper_MmPerHr = swc.SaturatedHydraulicConductivityFromPaper;
            _fieldSoilPropertiesTableZone.InfiltrationFromProgram_MmPerHr = swc.SaturatedHydraulicConductivityFromProgram;
            _fieldSoilPropertiesTableZone.MatricBulkDensity_GramsPerCm3 = swc.MatricBulkDensity;
            _fieldSoilPropertiesTableZone.OrganicMatter_Percentage = Convert.ToDouble(_organicMatter);
            _fieldSoilPropertiesTableZone.Salinity_DsPerM = _salinity;
            _fieldSoilPropertiesTableZone.Sand_Percentage = Convert.ToDouble(_sand);
            _fieldSoilPropertiesTableZone.Saturation_PercentageVolume = swc.Saturation * 100.0;
            _fieldSoilPropertiesTableZone.Silt_Percentage = Convert.ToDouble(100 - _sand - _clay);
            _fieldSoilPropertiesTableZone.SoilClassification_String = _soilClassification;
            _fieldSoilPropertiesTableZone.TextureClass_Unitless = 0;
            _fieldSoilPropertiesTableZone.WiltingPoint_PercentageVolume = swc.WiltingPoint * 100.0;
            _fieldSoilPropertiesTableZone.StartingMoisture__mm = StartingMoisture;
            // The potentials come from the model result, not from the row's MatricPotential
            // properties.
            _fieldSoilPropertiesTableZone.MatricPotential__kPa = swc.MatricPotential;
            _fieldSoilPropertiesTableZone.MatricPlusOsmoticPotential__kPa = swc.MatricPlusOsmoticPotential;
        }
        /// <summary>
        /// Each of the three value updates calls the water model separately with the same inputs.
        /// </summary>
        private void updateAllCalculatedValues()
        {
            updateAvailableWater();
            updateFieldCapacity();
            updateWiltPoint();
            updateStartingMoisture();
            CheckForInputValuesErrors();
        }
        private void updateStartingMoisture()
        {
            var sm = StartingMoistureFractionDouble;
            // Rounded to four decimals, e.g. 0.06 stays "0.06".
            StartingMoistureFraction = Math.Round(sm, 4).ToString();
        }
        /// <summary>
        /// Converts starting moisture in mm to a fraction of the first-day root zone: 30 mm over
        /// 0.5 m gives 30 / (1000 * 0.5) = 0.06. A null hydrology or a zero depth returns 0 instead
        /// of dividing.
        /// </summary>
        private double StartingMoistureFractionDouble
        {
            get
            {
                if(_cph == null) return 0;
                if (_cph.RootZoneDepthOnFirstDay_m == 0) { return 0; }
                return _startingMoisture / (1000 * _cph.RootZoneDepthOnFirstDay_m);
            }
            // Assignments are ignored; the value is always computed from the getter.
            set { }
        }
        private void updateAvailableWater()
        {
            // Needs both sand and clay above 0; organic matter may be missing.
            if (Sand > 0 && Clay > 0)
            {
                var organicMatter = OrganicMatter != null ? (double)OrganicMatter : 2.5 /* default value when OM is missing */;
                var swc = HydrologyWaterModel.CalcSoilWaterCharacteristics((double)Sand, (double)Clay, organicMatter, Gravels, DensityFactor, Salinity);
                AvailableWater = string.Format("{0:0.00} cm/cm", swc.AvailableWater);
                return;
            }
            else
            {
                // When sand or clay is 0 rather than null, none of these cases match and the
                // previous text stays in place.
                if (Sand == null && Clay == null)
                {
                    AvailableWater = "Need C&S"; return;
                }
                if (Sand == null) { AvailableWater = "NeedSand"; return; }
                if (Clay == null) { AvailableWater = "NeedClay"; return; }
            }
        }
        private void updateFieldCapacity()
        {
            if (Sand > 0 && Clay > 0)
            {
                var organicMatter = OrganicMatter != null ? (double)OrganicMatter : 2.5 /* default value when OM is missing */;
                var swc = HydrologyWaterModel.CalcSoilWaterCharacteristics((double)Sand, (double)Clay, organicMatter, Gravels, DensityFactor, Salinity);
                // Formatted as a volume percentage with two decimals, e.g. a fraction of 0.2834
                // shows as "28.34 %Vol".
                FieldCapacity = string.Format("{0:0.00} %Vol", swc.FieldCapacity * 100.0);
                return;
            }
            else
            {
                // A zero sand or clay matches none of these cases, so the previous text is kept.
                if (Sand == null && Clay == null)
                {
                    FieldCapacity = "Need C&S"; return;
                }
                if (Sand == null) { FieldCapacity = "NeedSand"; return; }
                if (Clay == null) { FieldCapacity = "NeedClay"; return; }
            }
        }
        private void updateWiltPoint()
        {
            if (Sand > 0 && Clay > 0)
            {
                var organicMatter = OrganicMatter != null ? (double)OrganicMatter : 2.5 /* default value when OM is missing */;
                var swc = HydrologyWaterModel.CalcSoilWaterCharacteristics((double)Sand, (double)Clay, organicMatter, Gravels, DensityFactor, Salinity);
                // The same two-decimal percentage format as field capacity; a zero sand or clay
                // again leaves the old text.
                WiltPoint = string.Format("{0:0.00} %Vol", swc.WiltingPoint * 100.0);
                return;
            }
            else
            {
                if (Sand == null && Clay == null)
                {
                    WiltPoint = "Need C&S"; return;
                }
                if (Sand == null) { WiltPoint = "NeedSand"; return; }
                if (Clay == null) { WiltPoint = "NeedClay"; return; }
            }
        }
    }
}
