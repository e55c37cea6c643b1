/*
 * Holds one display row of a variable-rate prescription's soil-test grid, for one field area, as
 * change-notifying strings. SetApp fills the row. It finds the field area's soil tests up to the
 * prescription date, formats the most recent nutrient values, and looks up or creates the
 * prescription's own soil-test record for the area. It then calls Refresh_N_Info, which fills the
 * three N-year columns and ends by deriving NlbPerAcre from N. The only property that writes back
 * to the database is Texture. Its setter saves to the record that SetApp attached, so edits only
 * persist after SetApp has run.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.NutrientPPM;
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.SoilTest.NutrientsSummary;

namespace DalbeZo.Views.VariableRate.VariableRatePrescription_SoilTests_WPF
{
    /// <summary>
    /// One instance per grid row; the constructor blanks every display value, and SetApp must be
    /// called before Refresh_N_Info, which reads the prescription and field stored by SetApp.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class VariableRatePrescriptionSoilTests_WPFView_Row_ViewModel
        : ViewModelBase
    {
        /// <summary>
        /// Source of the consolidated most-recent nutrient values that SetApp formats into the row.
        /// </summary>
        private INutrientsSummaryListGenerator _nutrientsSummaryListGenerator;
        /// <summary>
        /// Used in SetApp to create a missing variable-rate soil test and in Refresh_N_Info to find
        /// the highest N year for the prescription.
        /// </summary>
        private VariableRatePrescription_Manager _variableRatePrescriptionManager;
        #region Data-first properties

        private bool _vrEnabled;
        /// <summary>
        /// Copied from SetApp's vrEnabled argument; the constructor leaves it at false.
        /// </summary>
        public bool VREnabled { get => _vrEnabled; set { _vrEnabled = value; RaisePropertyChanged(nameof(VREnabled)); } }
        private string _fieldAreaName;
        public string FieldAreaName { get => _fieldAreaName; set { _fieldAreaName = value; RaisePropertyChanged(nameof(FieldAreaName)); } }
        private string _sampleName;
        public string SampleName { get => _sampleName; set { _sampleName = value; RaisePropertyChanged(nameof(SampleName)); } }
        private string _percentOfField;
        public string PercentOfField { get => _percentOfField; set { _percentOfField = value; RaisePropertyChanged(nameof(PercentOfField)); } }
        private string _texture;
        /// <summary>
        /// Unlike the other properties, this setter also persists the value. It reloads the
        /// attached variable-rate soil test and saves only when that record exists in the database
        /// and its stored texture differs from the new one.
        /// </summary>
        public string Texture { get => _texture; 
            set { 
                _texture = value;
                RaisePropertyChanged(nameof(Texture));
                // Null until SetApp attaches a record, so the constructor's Texture = "" changes
                // only the display value and touches no record.
                if(_variableRateSoilTest != null)
                {
                    // Reloading first means the comparison below uses the stored texture rather
                    // than a stale copy held by this row.
                    _variableRateSoilTest.Reload();
                    if (_variableRateSoilTest.ExistsInDatabase)
                    {
                        // Skipping equal values avoids a save when the view writes back the same
                        // text it was given.
                        if(_variableRateSoilTest.Texture != _texture)
                        {
                            _variableRateSoilTest.Texture = _texture;
                            _variableRateSoilTest.Save();
                        }
                    }
                }
            } 
        }
        private string _nlbPerAcre;
        /// <summary>
        /// Derived from N by UpdateNLbsPerAcre, never set from a soil-test field directly.
        /// </summary>
        public string NlbPerAcre { get => _nlbPerAcre; set { _nlbPerAcre = value; RaisePropertyChanged(nameof(NlbPerAcre)); } }
        private string _nyr1Value;
        /// <summary>
        /// The three NyrValue and NyrYear pairs are filled together by Refresh_N_Info, index 0 to 2
        /// of the same year list.
        /// </summary>
        public string Nyr1Value { get => _nyr1Value; set { _nyr1Value = value; RaisePropertyChanged(nameof(Nyr1Value)); } }
        private string _nyr2Value;
        public string Nyr2Value { get => _nyr2Value; set { _nyr2Value = value; RaisePropertyChanged(nameof(Nyr2Value)); } }
        private string _nyr3Value;
        public string Nyr3Value { get => _nyr3Value; set { _nyr3Value = value; RaisePropertyChanged(nameof(Nyr3Value)); } }
        private string _nyr1Year;
        public string Nyr1Year { get => _nyr1Year; set { _nyr1Year = value; RaisePropertyChanged(nameof(Nyr1Year)); } }
        private string _nyr2Year;
        public string Nyr2Year { get => _nyr2Year; set { _nyr2Year = value; RaisePropertyChanged(nameof(Nyr2Year)); } }
        private string _nyr3Year;
        public string Nyr3Year { get => _nyr3Year; set { _nyr3Year = value; RaisePropertyChanged(nameof(Nyr3Year)); } }
        private string _soilTestDate;
        /// <summary>
        /// Both SoilTestDate and SoilTestTime are blank when there is no recent soil test or its
        /// report date is DateTime.MinValue.
        /// </summary>
        public string SoilTestDate { get => _soilTestDate; set { _soilTestDate = value; RaisePropertyChanged(nameof(SoilTestDate)); } }
        private string _soilTestTime;
        public string SoilTestTime { get => _soilTestTime; set { _soilTestTime = value; RaisePropertyChanged(nameof(SoilTestTime)); } }
        private string _n;
        /// <summary>
        /// Holds the consolidated total N in pounds with no decimals; UpdateNLbsPerAcre parses this
        /// display string rather than the raw value.
        /// </summary>
        public string N { get => _n; set { _n = value; RaisePropertyChanged(nameof(N)); } }
        private string _omPercent;
        public string OMPercent { get => _omPercent; set { _omPercent = value; RaisePropertyChanged(nameof(OMPercent)); } }
        private string _pH;
        public string PH { get => _pH; set { _pH = value; RaisePropertyChanged(nameof(PH)); } }
        private string _p;
        public string P { get => _p; set { _p = value; RaisePropertyChanged(nameof(P)); } }
        private string _pOlsen;
        public string P_Olsen { get => _pOlsen; set { _pOlsen = value; RaisePropertyChanged(nameof(P_Olsen)); } }
        private string _k;
        public string K { get => _k; set { _k = value; RaisePropertyChanged(nameof(K)); } }
        private string _kPercent;
        public string K_Percent { get => _kPercent; set { _kPercent = value; RaisePropertyChanged(nameof(K_Percent)); } }
        private string _s;
        public string S { get => _s; set { _s = value; RaisePropertyChanged(nameof(S)); } }
        private string _cl;
        public string Cl { get => _cl; set { _cl = value; RaisePropertyChanged(nameof(Cl)); } }
        private string _zn;
        public string Zn { get => _zn; set { _zn = value; RaisePropertyChanged(nameof(Zn)); } }
        private string _cu;
        public string Cu { get => _cu; set { _cu = value; RaisePropertyChanged(nameof(Cu)); } }
        private string _b;
        public string B { get => _b; set { _b = value; RaisePropertyChanged(nameof(B)); } }
        private string _fe;
        public string Fe { get => _fe; set { _fe = value; RaisePropertyChanged(nameof(Fe)); } }
        private string _al;
        public string Al { get => _al; set { _al = value; RaisePropertyChanged(nameof(Al)); } }
        private string _na;
        public string Na { get => _na; set { _na = value; RaisePropertyChanged(nameof(Na)); } }
        private string _salinity;
        public string Salinity { get => _salinity; set { _salinity = value; RaisePropertyChanged(nameof(Salinity)); } }
        private string _salinitySubSoil;
        public string SalinitySubSoil { get => _salinitySubSoil; set { _salinitySubSoil = value; RaisePropertyChanged(nameof(SalinitySubSoil)); } }
        private string _magnesiumPpm;
        public string Magnesium_ppm { get => _magnesiumPpm; set { _magnesiumPpm = value; RaisePropertyChanged(nameof(Magnesium_ppm)); } }
        private string _mgPercent;
        public string Mg_Percent { get => _mgPercent; set { _mgPercent = value; RaisePropertyChanged(nameof(Mg_Percent)); } }
        private string _mn;
        public string Mn { get => _mn; set { _mn = value; RaisePropertyChanged(nameof(Mn)); } }
        private string _calciumPpm;
        public string Calcium_ppm { get => _calciumPpm; set { _calciumPpm = value; RaisePropertyChanged(nameof(Calcium_ppm)); } }
        private string _cec;
        public string CEC { get => _cec; set { _cec = value; RaisePropertyChanged(nameof(CEC)); } }
        private string _ca_Percent;
        public string Ca_Percent { get => _ca_Percent; set { _ca_Percent = value; RaisePropertyChanged(nameof(Ca_Percent)); } }
        private string _na_Percent;
        public string Na_Percent { get => _na_Percent; set { _na_Percent = value; RaisePropertyChanged(nameof(Na_Percent)); } }
        private string _h_Percent;
        public string H_Percent { get => _h_Percent; set { _h_Percent = value; RaisePropertyChanged(nameof(H_Percent)); } }
        private string _no3_0_6;
        public string NO3_0_6 { get => _no3_0_6; set { _no3_0_6 = value; RaisePropertyChanged(nameof(NO3_0_6)); } }
        private string _no3_6_24;
        public string NO3_6_24 { get => _no3_6_24; set { _no3_6_24 = value; RaisePropertyChanged(nameof(NO3_6_24)); } }
        private string _totalN;
        public string Total_N { get => _totalN; set { _totalN = value; RaisePropertyChanged(nameof(Total_N)); } }
        private string n1_lb;
        public string N1_LB { get => n1_lb; set { n1_lb = value; RaisePropertyChanged(nameof(N1_LB)); } }
        private string n2_lb;
        public string N2_LB { get => n2_lb; set { n2_lb = value; RaisePropertyChanged(nameof(N2_LB)); } }
        private string _vast;
        public string VAST { get => _vast; set { _vast = value; RaisePropertyChanged(nameof(VAST)); } }
        private string _slan;
        public string SLAN { get => _slan; set { _slan = value; RaisePropertyChanged(nameof(SLAN)); } }
        private string p_Bray;
        public string P_Bray { get => p_Bray; set { p_Bray = value; RaisePropertyChanged(nameof(P_Bray)); } }
        private string _p_Sat;
        public string P_Sat { get => _p_Sat; set { _p_Sat = value; RaisePropertyChanged(nameof(P_Sat)); } }
        private string _excessLime;
        public string ExcessLime { get => _excessLime; set { _excessLime = value; RaisePropertyChanged(nameof(ExcessLime)); } }
        private string _pH_SubSoil;
        public string PH_SubSoil { get => _pH_SubSoil; set { _pH_SubSoil = value; RaisePropertyChanged(nameof(PH_SubSoil)); } }
        private string pH_Buffer;
        public string PH_Buffer { get => pH_Buffer; set { pH_Buffer = value; RaisePropertyChanged(nameof(PH_Buffer)); } }
        private string _solvita;
        public string Solvita { get => _solvita; set { _solvita = value; RaisePropertyChanged(nameof(Solvita)); } }
        private string h2o_Nitrate;
        public string H2O_Nitrate { get => h2o_Nitrate; set { h2o_Nitrate = value; RaisePropertyChanged(nameof(H2O_Nitrate)); } }
        private string _h2o_Ammoniacal;
        public string H2O_Ammoniacal { get => _h2o_Ammoniacal; set { _h2o_Ammoniacal = value; RaisePropertyChanged(nameof(H2O_Ammoniacal)); } }
        private string _cn_ratio;
        public string CN_Ratio { get => _cn_ratio; set { _cn_ratio = value; RaisePropertyChanged(nameof(CN_Ratio)); } }
        private string organic_N_WEON;
        public string Organic_N_WEON { get => organic_N_WEON; set { organic_N_WEON = value; RaisePropertyChanged(nameof(Organic_N_WEON)); } }
        private string inorganic_N;
        public string Inorganic_N { get => inorganic_N; set { inorganic_N = value; RaisePropertyChanged(nameof(Inorganic_N)); } }
        private string macWEON;
        public string MacWEON { get => macWEON; set { macWEON = value; RaisePropertyChanged(nameof(MacWEON)); } }
        private string weoc;
        public string WEOC { get => weoc; set { weoc = value; RaisePropertyChanged(nameof(WEOC)); } }
        private string total_Est_N_Release;
        public string Total_Est_N_Release { get => total_Est_N_Release; set { total_Est_N_Release = value; RaisePropertyChanged(nameof(Total_Est_N_Release)); } }
        private string total_P_H3A;
        public string Total_P_H3A { get => total_P_H3A; set { total_P_H3A = value; RaisePropertyChanged(nameof(Total_P_H3A)); } }
        private string inorganic_P_H3A;
        public string Inorganic_P_H3A { get => inorganic_P_H3A; set { inorganic_P_H3A = value; RaisePropertyChanged(nameof(Inorganic_P_H3A)); } }
        private string organic_P_H3A;
        public string Organic_P_H3A { get => organic_P_H3A; set { organic_P_H3A = value; RaisePropertyChanged(nameof(Organic_P_H3A)); } }
        private string available_P2O5;
        public string Available_P2O5 { get => available_P2O5; set { available_P2O5 = value; RaisePropertyChanged(nameof(Available_P2O5)); } }
        private string k_H3A;
        public string K_H3A { get => k_H3A; set { k_H3A = value; RaisePropertyChanged(nameof(K_H3A)); } }
        private string ca_H3A;
        public string Ca_H3A { get => ca_H3A; set { ca_H3A = value; RaisePropertyChanged(nameof(Ca_H3A)); } }
        private string ca_Sat;
        public string Ca_Sat { get => ca_Sat; set { ca_Sat = value; RaisePropertyChanged(nameof(Ca_Sat)); } }
        private string fe_H3A;
        public string Fe_H3A { get => fe_H3A; set { fe_H3A = value; RaisePropertyChanged(nameof(Fe_H3A)); } }
        private string al_H3A;
        public string Al_H3A { get => al_H3A; set { al_H3A = value; RaisePropertyChanged(nameof(Al_H3A)); } }
        private string fe_and_al_factor;
        public string Fe_and_Al_Factor { get => fe_and_al_factor; set { fe_and_al_factor = value; RaisePropertyChanged(nameof(Fe_and_Al_Factor)); } }
        private string cropStage;
        public string CropStage { get => cropStage; set { cropStage = value; RaisePropertyChanged(nameof(CropStage)); } }
        private string zoneID;
        public string ZoneID { get => zoneID; set { zoneID = value; RaisePropertyChanged(nameof(ZoneID)); } }
        private string layerID;
        public string LayerID { get => layerID; set { layerID = value; RaisePropertyChanged(nameof(LayerID)); } }
        private string sampleID;
        public string SampleID { get => sampleID; set { sampleID = value; RaisePropertyChanged(nameof(SampleID)); } }
        private string testPackage;
        public string TestPackage { get => testPackage; set { testPackage = value; RaisePropertyChanged(nameof(TestPackage)); } }

        #endregion

        #region non-data properties

        /// <summary>
        /// Cached field-area ID; SetApp looks it up by zone name only while it is still Guid.Empty,
        /// so later calls reuse the first ID found.
        /// </summary>
        private Guid _soilTestFieldAreaID;
        /// <summary>
        /// N year of the most recent soil test, passed on when a variable-rate soil test has to be
        /// created; stays "" if no soil test was found.
        /// </summary>
        private string _soilTestNYear;
        private string _soilTestSampleName;
        private Guid _soilTestSampleNameID;
        /// <summary>
        /// The prescription's own soil-test record for this field area, which the Texture setter
        /// saves to.
        /// </summary>
        private ISoilTest? _variableRateSoilTest;

        #endregion
        /// <summary>
        /// Every display string starts as "" so that bindings show blanks, not nulls, before SetApp
        /// runs.
        /// </summary>
        public VariableRatePrescriptionSoilTests_WPFView_Row_ViewModel(
            INutrientsSummaryListGenerator nutrientsSummaryListGenerator,
            VariableRatePrescription_Manager variableRatePrescriptionManager)
        {
            _nutrientsSummaryListGenerator = nutrientsSummaryListGenerator;
            _variableRatePrescriptionManager = variableRatePrescriptionManager;
            _soilTestFieldAreaID = Guid.Empty;
            _soilTestNYear = "";
            _soilTestSampleName = "";
            _soilTestSampleNameID = Guid.Empty;
            FieldAreaName = "";
            SampleName = "";
            PercentOfField = "";
            // Safe to go through the setter here because no variable-rate soil test is attached
            // yet, so nothing is reloaded or saved.
            Texture = "";
            NlbPerAcre = "";
            Nyr1Value = "";
            Nyr2Value = "";
            Nyr3Value = "";
            Nyr1Year = "";
            Nyr2Year = "";
            Nyr3Year = "";
            SoilTestDate = "";
            SoilTestTime = "";
            N = "";
            OMPercent = "";
            PH = "";
            P = "";
            P_Olsen = "";

            K = "";
            K_Percent = "";
            S = "";
            Cl = "";
            Zn = "";
            Cu = "";
            B = "";
            Fe = "";
            Al = "";
            Na = "";
            Salinity = "";
            SalinitySubSoil = "";
            Magnesium_ppm = "";
            Mg_Percent = "";
            Mn = "";
            Calcium_ppm = "";
            CEC = "";
            Ca_Percent = "";
            Na_Percent = "";
            H_Percent = "";
            NO3_0_6 = "";
            NO3_6_24 = "";
            Total_N = "";
            N1_LB = "";
            N2_LB = "";
            VAST = "";
            SLAN = "";
            P_Bray = "";
            P_Sat = "";
            ExcessLime = "";
            PH_SubSoil = "";
            PH_Buffer = "";
            Solvita = "";
            H2O_Nitrate = "";
            H2O_Ammoniacal = "";
            CN_Ratio = "";
            Organic_N_WEON = "";
            Inorganic_N = "";
            MacWEON = "";
            WEOC = "";
            Total_Est_N_Release = "";
            Total_P_H3A = "";
            Inorganic_P_H3A = "";
            Organic_P_H3A = "";
            Available_P2O5 = "";
            K_H3A = "";
            Ca_H3A = "";
            Ca_Sat = "";
            Fe_H3A = "";
            Al_H3A = "";
            Fe_and_Al_Factor = "";
            CropStage = "";
            ZoneID = "";
            LayerID = "";
            SampleID = "";
            TestPackage = "";
        }

        private Farm_Desktop _farm;
        private ClientDeviceUser _clientDeviceUser;
        private Company _company;
        private Field _field;
        /// <summary>
        /// Most recent soil test for the field area at the prescription date; only reassigned when
        /// SetApp gets a non-null field.
        /// </summary>
        private ISoilTest _soilTest;
        private VariableRatePrescription _prescription;

        /// <summary>
        /// Fills the row in a fixed order. It sets context and identity values, finds the field
        /// area's soil tests, and formats the most recent report date and nutrients. It then
        /// resolves the sample name and ensures a variable-rate soil test exists. Last, it loads
        /// the stored texture and refreshes the N columns. The sample name and variable-rate record
        /// depend on _soilTestFieldAreaID and _soilTestNYear set earlier in this method.
        /// </summary>
        public void SetApp(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            Farm_Desktop farm,
            Field field,
            VariableRatePrescription prescription,
            string zone,
            int percentOfField,
            bool vrEnabled)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            // Requires clientDeviceUser and its Contact to be non-null, since the company is read
            // through them.
            _company = clientDeviceUser.Contact.Company;
            _farm = farm;
            _field = field;
            _prescription = prescription;
            VREnabled = vrEnabled;
            FieldAreaName = zone;
            // Shown as a whole-number string, for example 35 becomes "35", with no percent sign
            // added here.
            PercentOfField = percentOfField.ToString();

            // The ID comes from the zone name within the prescription's database info; it is not
            // refreshed if a later call passes a different zone.
            if (_soilTestFieldAreaID == Guid.Empty)
                _soilTestFieldAreaID = SoilTestFieldArea_Manager.GetSoilTestFieldAreaIDByName(prescription.DBInfo, zone);
            // Starts as an empty list so that, with a null field, the nutrient summary,
            // variable-rate lookup and N refresh all receive no soil tests.
            var soilTestsForFieldArea = new List<ISoilTest>();
            if (field != null)
            {
                soilTestsForFieldArea = FieldManager.SoilTestsForFieldArea(field, _soilTestFieldAreaID);
                // Picks from the area's tests the most recent one at the prescription date, which
                // becomes the row's report date and N year source.
                _soilTest = FieldManager.MostRecentSoilTestForFieldAreaAtDate(field, soilTestsForFieldArea, prescription.PrescriptionDate);
            }

            // MARK:  - Recent soil test
            if (_soilTest != null)
            {
                // DateTime.MinValue marks a soil test with no report date, shown as blank instead
                // of a formatted minimum date.
                if (_soilTest.ReportDate == DateTime.MinValue)
                {
                    SoilTestDate = "";
                    SoilTestTime = "";
                }
                else
                {
                    // Converted to the farm's local time before formatting, so the displayed date
                    // and time follow the farm's time zone.
                    var localReportDate = IFarm_Manager.ToFarmLocalTime(_soilTest.ReportDate, farm);
                    // Format gives abbreviated weekday, abbreviated month, day without a leading
                    // zero, comma, four-digit year; the time uses the current culture's long time
                    // pattern.
                    SoilTestDate = localReportDate.ToString("ddd MMM d, yyyy");
                    SoilTestTime = localReportDate.ToLongTimeString();
                }
                _soilTestNYear = _soilTest.UseForNYear;
            }
            else
            {
                SoilTestDate = "";
                SoilTestTime = "";
            }

            // MARK:  - Common info for display.
            
            //MARK:   most recent values
            var mostRecentValuesForFieldArea = _nutrientsSummaryListGenerator.GetMostRecentNutrientsForFieldAreaAtDate(soilTestsForFieldArea, prescription.PrescriptionDate);
            // Decimal counts vary by nutrient. N, P, K, Fe, Al, Na, Mn and the ppm values use 0,
            // while OM, pH, micronutrients Zn, Cu, B and the percentage values use 1.
            N = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.N_Total_Consolidated_lb, 0);
            OMPercent = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.OMPercent, 1);
            PH = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.pH, 1);
            // Blank when there is no consolidated P. Otherwise the value limited to no decimals,
            // with the source appended in parentheses when one is given, for example value "12"
            // and source "Olsen" shows "12 (Olsen)".
            P = string.IsNullOrWhiteSpace(mostRecentValuesForFieldArea.P_Consolidated)
                ? string.Empty
                : string.IsNullOrWhiteSpace(mostRecentValuesForFieldArea.P_ConsolidatedSource)
                    ? StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.P_Consolidated, 0)
                    : StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.P_Consolidated, 0) + " (" + mostRecentValuesForFieldArea.P_ConsolidatedSource + ")";
            P_Olsen = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.P_Olsen, 0);


            K = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.K, 0);
            K_Percent = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.K_Percent, 1);
            
            (double sampleDepthInchesTop, double sampleDepthInchesBottom) = SoilTestHelper.GetSampleDepthInInches(mostRecentValuesForFieldArea.SampleDepth, 8, 24);
            // S and Cl are the only values converted with their reported unit and depth before
            // display; the others are shown as reported, only rounded to their decimal count.
            var s = NutrientWeightPerAcreCalculator.ConvertNutrientToPounds(mostRecentValuesForFieldArea.S_Consolidated, mostRecentValuesForFieldArea.S_ConsolidatedUnit, sampleDepthInchesTop, sampleDepthInchesBottom);
            S = StringDoubleHelper.LimitDecimals(s, 0);
            var cl = NutrientWeightPerAcreCalculator.ConvertNutrientToPounds(mostRecentValuesForFieldArea.Cl_Consolidated, mostRecentValuesForFieldArea.Cl_ConsolidatedUnit, sampleDepthInchesTop, sampleDepthInchesBottom);
            Cl = StringDoubleHelper.LimitDecimals(cl, 0);
            Zn = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Zn, 1);
            Cu = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Cu, 1);
            B = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.B, 1);
            Fe = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Fe, 0);
            Al = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Al, 0);
            _na = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Na, 0);
            Calcium_ppm = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Calcium_ppm, 0);
            Magnesium_ppm = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Magnesium_ppm, 0);
            Mg_Percent = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Mg_Percent, 1);
            Mn = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Mn, 0);
            _cec = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.CEC, 1);
            Ca_Percent = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Ca_Percent, 1);
            Na_Percent = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Na_Percent, 1);
            H_Percent = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.H_Percent, 1);
            var salinity = mostRecentValuesForFieldArea.Salinity;
            double salinityVal = 0.0;
            // An empty salinity string shows as 0.00, not blank. Any other text must parse as a
            // double or it shows as 0.00. For example, "1.234" shows as "1.23".
            if (string.Compare(salinity, "") != 0)
                Double.TryParse(salinity, out salinityVal);
            Salinity = String.Format("{0:0.00}", salinityVal);
            var salinitySubSoil = mostRecentValuesForFieldArea.SalinitySubSoil;
            double salinitySubSoilVal = 0.0;
            // Same rule as Salinity: empty text or text that fails to parse shows "0.00".
            if (string.Compare(salinitySubSoil, "") != 0)
                Double.TryParse(salinitySubSoil, out salinitySubSoilVal);
            SalinitySubSoil = $"{salinitySubSoilVal:0.00}";
            // The NO3 values and the other fields down to ExcessLime are copied as text without
            // limiting decimals.
            n1_lb = mostRecentValuesForFieldArea.NO3;
            n2_lb = mostRecentValuesForFieldArea.NO3Subsoil;

            _no3_0_6 = mostRecentValuesForFieldArea.NO3_0_6;
            _no3_6_24 = mostRecentValuesForFieldArea.NO3_6_24;
            _totalN = mostRecentValuesForFieldArea.Total_N;
            _vast = mostRecentValuesForFieldArea.VAST;
            _slan = mostRecentValuesForFieldArea.SLAN;
            p_Bray = mostRecentValuesForFieldArea.P_Bray;
            _p_Sat = mostRecentValuesForFieldArea.P_Sat;
            _excessLime = mostRecentValuesForFieldArea.ExcessLime;
            _pH_SubSoil = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.PH_SubSoil, 1);
            pH_Buffer = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.PH_Buffer, 1);
            _solvita = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Solvita, 0);
            h2o_Nitrate = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.H2O_Nitrate, 0);
            _h2o_Ammoniacal = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.H2O_Ammoniacal, 0);
            _cn_ratio = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.CN_Ratio, 1);
            organic_N_WEON = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Organic_N_WEON, 0);
            inorganic_N = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Inorganic_N, 0);
            macWEON = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.MacWEON, 0);
            weoc = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.WEOC, 0);
            total_Est_N_Release = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Total_Est_N_Release, 0);
            total_P_H3A = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Total_P_H3A, 1);
            Inorganic_P_H3A = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Inorganic_P_H3A, 1);
            organic_P_H3A = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Organic_P_H3A, 1);
            available_P2O5 = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Available_P2O5, 0);
            k_H3A = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.K_H3A, 0);
            ca_H3A = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Ca_H3A, 0);
            ca_Sat = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Ca_Sat, 0);
            fe_H3A = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Fe_H3A, 0);
            al_H3A = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Al_H3A, 0);
            fe_and_al_factor = StringDoubleHelper.LimitDecimals(mostRecentValuesForFieldArea.Fe_and_Al_Factor, 0);
            // Crop stage and the zone, layer and sample IDs are also copied unchanged from the
            // most recent values.
            cropStage = mostRecentValuesForFieldArea.CropStage;
            zoneID = mostRecentValuesForFieldArea.ZoneID;
            layerID = mostRecentValuesForFieldArea.LayerID;
            sampleID = mostRecentValuesForFieldArea.SampleID;

            //MARK: - sample name handled specially
            var sampleName = FieldManager.SoilTestSampleName(field, _soilTestFieldAreaID);
            _soilTestSampleName = sampleName.SoilTestSampleName;
            _soilTestSampleNameID = sampleName.SoilTestSampleNameID;
            SampleName = _soilTestSampleName;

            // Looks for the prescription's existing variable-rate soil test among the area's
            // tests.
            _variableRateSoilTest = VariableRatePrescription_Manager.SoilTestForFieldArea(prescription, soilTestsForFieldArea);
            // A record that exists only in memory, not in the database, is treated the same as a
            // missing one and rebuilt.
            bool variableRateSoilTestNeedsBuilding = false;
            if(_variableRateSoilTest == null)
            {
                variableRateSoilTestNeedsBuilding = true;
            }
            else
            {
                if(!_variableRateSoilTest.ExistsInDatabase)
                {
                    variableRateSoilTestNeedsBuilding = true;
                }
            }
            // Check if the variable rate soil test exists, if not create one
            if (variableRateSoilTestNeedsBuilding)
            {
                // Creates the record from the prescription, field, area ID, sample name ID, sample
                // name and N year gathered above.
                _variableRateSoilTest = _variableRatePrescriptionManager.AddVariableRateSoilTest(
                    prescription,
                    field,
                    _soilTestFieldAreaID,
                    _soilTestSampleNameID,
                    _soilTestSampleName,
                    _soilTestNYear
                );
            }

            // Checked again because the creation call may return null or a record that is not in
            // the database; texture is then left as it was.
            if (_variableRateSoilTest != null && _variableRateSoilTest.ExistsInDatabase)
            {
                // Writes the backing field and raises the notification by hand, so loading the
                // stored texture does not run the setter's reload and save.
                _texture = _variableRateSoilTest.Texture;
                RaisePropertyChanged(nameof(Texture));
            }

            // Runs last, after _prescription and _field are set, because the N columns read both.
            Refresh_N_Info(soilTestsForFieldArea);
        }

        /// <summary>
        /// Three N years from the manager, read by index 0 to 2, so the list must hold at least
        /// three entries.
        /// </summary>
        private List<int> _lastThreeNYears;
        /// <summary>
        /// Display text of N for each of the three years, in the same order as _lastThreeNYears.
        /// </summary>
        private string[] _lastThreeYearsN;
        /// <summary>
        /// Public so the N columns can be rebuilt from a new soil-test list without a full SetApp;
        /// it also recalculates NlbPerAcre.
        /// </summary>
        public void Refresh_N_Info(List<ISoilTest> allSoilTestsForFieldArea)
        {
            // The three years are chosen relative to the highest N year the manager finds for this
            // prescription.
            _lastThreeNYears = VariableRatePrescription_Manager.GetMostRecentThreeNYears(_prescription, _variableRatePrescriptionManager.GetMaxNYear(_prescription));
            Nyr1Year = _lastThreeNYears[0].ToString();
            Nyr2Year = _lastThreeNYears[1].ToString();
            Nyr3Year = _lastThreeNYears[2].ToString();

            _lastThreeYearsN = new string[] { "", "", "" };
            for (int i = 0; i < 3; i++)
            {
                // get three n values
                var year = _lastThreeNYears[i].ToString();
                // Only the first item of the returned tuple, the N amount for that year and field
                // area, is used.
                double n_val = IField_Manager.N_ForYear_ForFieldArea(_field, allSoilTestsForFieldArea, year).Item1;
                // Rounded to a whole number, and a result of "0" shows as blank. For example 57.6
                // shows "58", and 0.4 rounds to "0" and shows "".
                _lastThreeYearsN[i] = n_val.ToString("0") == "0" ? "" : n_val.ToString("0");
            }
            Nyr1Value = _lastThreeYearsN[0];
            Nyr2Value = _lastThreeYearsN[1];
            Nyr3Value = _lastThreeYearsN[2];

            // Called here so NlbPerAcre follows every N refresh.
            UpdateNLbsPerAcre();
        }

        /// <summary>
        /// Derives NlbPerAcre from the N display string: text that parses to a positive number is
        /// kept, and anything else gives 0.
        /// </summary>
        void UpdateNLbsPerAcre()
        {
            double combined_n = 0;
            double tempByteAmount = 0;
            // N is already limited to no decimals by SetApp, so for example "45" gives 45, while
            // "" or a negative value gives 0.
            if (double.TryParse(N, out tempByteAmount))
            {
                combined_n = tempByteAmount > 0 ? tempByteAmount : 0;
            }
            // Formatted with no decimals, so an unparsed or non-positive N still shows "0" rather
            // than blank.
            NlbPerAcre = $"{combined_n:0}";
        }
    }
}
