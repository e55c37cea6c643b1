/*
 * Builds a variable-rate prescription for one crop planting on one field: it gathers seeding rates
 * and fertilizer blend rates, adjusts them per landform across ten zones, and maps them into five
 * controller columns for the chosen equipment. A caller assigns the company and grower crop
 * settings, then CropPlanting, then calls SetEquipment before ValidatePrescription or
 * GeneratePrescription. ValidatePrescription runs a fixed chain of steps that share instance state
 * (field defaults, landform tables, SeedRates, Products) and collects warnings and errors in
 * vr_Calculation_Errors. GeneratePrescription saves the prescription and a JSON snapshot of this
 * object only when validation passes and a batch is given.
 */
using System;
using CropRecordsClientDB.Models.VariableRate.VariableRateCalculation;
using CropRecordsClientDB.Models.VariableRate;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field.FieldVRDefault;
using Newtonsoft.Json;

namespace CropRecordsClientDB.Models.VariableRate {
	/// <summary>
	/// With opt-in serialization only members marked JsonProperty go into ToJson output, so the
	/// settings lists, FertilityPlan and the error list are left out.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class VR_Calculation {

        /// <summary>
        /// Selects which farm fertilizer rate limit category is looked up: Canola when the
        /// lowercased planting description contains "canola", otherwise Cereal, so pulse crops also
        /// use the Cereal limits.
        /// </summary>
        FarmSeedingRateCropType farmSeedingRateCropType = FarmSeedingRateCropType.Cereal;	//Local calc for canola or cereal

        /// <summary>
        /// Kept in lowercase so the substring tests for crop names are case-insensitive; it is also
        /// the fallback crop label in messages when no Crop record was resolved.
        /// </summary>
        string cropPlantingDescription = "";

		string cropType = "";
		/// <summary>
		/// These two values come from the first planted variety's crop, with any non-empty company
		/// or grower override applied; see GetCropVRPrescFileShortName_and_CropVRFertLimitGroup.
		/// </summary>
		string cropVRPrescFileShortName = "";
		string cropVRFertLimitGroup = "";

		[JsonProperty] public string SeedRateType { get; set; }
		/// <summary>
		/// When false, seed rates get an empty landform modification list instead of the field's
		/// seed landform table.
		/// </summary>
		[JsonProperty] public bool UseModifiedSeedRates { get; set; }
        [JsonProperty] public string DefaultSeedRate { get; set; }
		[JsonProperty] public string FertilizerRateType { get; set; }
		[JsonProperty] public string YieldGoalType { get; set; }
		[JsonProperty] public string PopulateColumns { get; set; }
		[JsonProperty] public string Season { get; set; }
		/// <summary>
		/// Passed to the seed rate loader and to prescription file naming; the constructor starts
		/// it at 1900 until a caller sets it.
		/// </summary>
		[JsonProperty] public int CropYear { get; set; }
		/// <summary>
		/// Must be assigned before fertilizer validation with populated columns, because
		/// FindMatchingCompanyFertilizerLimit queries it without a null check.
		/// </summary>
		public List<CompanyFertilizerLimit> CompanyFertilizerLimits { get; set; }
		/// <summary>
		/// Both settings lists are read inside the CropPlanting setter, so they must be assigned
		/// before CropPlanting for their overrides to take effect; grower settings are applied
		/// after company settings and so take precedence.
		/// </summary>
		public List<CompanyCropSetting> CompanyCropSettings { get; set; }
		public List<CompanyCropSetting> GrowerCompanyCropSettings { get; set; }

		CropPlanting cropPlanting;
		/// <summary>
		/// Stays null until SetEquipment is called; MapRatesToController reads its EquipmentID, so
		/// validation needs equipment set first.
		/// </summary>
		VR_Calculation_Equipment vrEquipment = null;
		Crop cropForShortNameAndGroup;
		Farm_Desktop farm;
		Field _field;

		//User Inputs
		public VR_Calculation_Equipment VREquipment {
			get { return vrEquipment; }
		}

		/// <summary>
		/// Setting a planting derives farm, field, crop type and the short name and fertilizer
		/// limit group in one step; setting null resets those strings and references to empty
		/// values.
		/// </summary>
		public CropPlanting CropPlanting {
			get {
				return cropPlanting;
			}
			set {
				this.cropPlanting = value;

				if(this.cropPlanting != null) {
					farm = cropPlanting.Farm;
					_field = cropPlanting.Field;
					cropPlantingDescription = cropPlanting.CropsAndVarietiesPlantedString().ToLower();

					// Example: a description of "wheat, canola" contains "canola", so the Canola
					// limit category is used even though wheat is listed first.
					farmSeedingRateCropType = cropPlantingDescription.Contains("canola") ? FarmSeedingRateCropType.Canola : FarmSeedingRateCropType.Cereal;

					cropType = CropType_Manager.GetCropType(cropPlantingDescription);
					// Reads CompanyCropSettings and GrowerCompanyCropSettings, which is why they
					// need to be assigned before this setter runs.
					GetCropVRPrescFileShortName_and_CropVRFertLimitGroup();
				} else {
					cropPlantingDescription = "";
					farm = null;
					_field = null;
					cropType = "";
					cropVRPrescFileShortName = "";
					cropVRFertLimitGroup = "";
				}
			}
		}

		public string CropType {
			get {
				return cropType;
			}
		}

		string GetCropType() {
			return "";
		}

		public string CropVRPrescFileShortName {
			get {
				return cropVRPrescFileShortName;
			}
		}

		public string CropVRFertLimitGroup {
			get {
				return cropVRFertLimitGroup;
			}
		}

		public Crop CropForShortNameAndGroup {
			get {
				return cropForShortNameAndGroup;
			}
		}

		/// <summary>
		/// Resolves the crop's prescription file short name and fertilizer limit group from the
		/// first variety only, starting from the Crop record and replacing each value with a
		/// non-empty company setting, then a non-empty grower setting. With no varieties, both
		/// values become empty and CropForShortNameAndGroup stays null.
		/// </summary>
		void GetCropVRPrescFileShortName_and_CropVRFertLimitGroup() {
			cropForShortNameAndGroup = null;
			string shortName = "";
			string fertLimitGroup = "";

			var cropPlantingVarieties = CropPlantingManager.Varieties(cropPlanting);
			if(cropPlantingVarieties.Count > 0) {
				var cropPlantingVariety = cropPlantingVarieties[0];
				var crop = cropPlantingVariety.CropVariety.Crop;
				this.cropForShortNameAndGroup = crop;
				shortName = crop.VRPrescFileShortName;
				fertLimitGroup = crop.VRFertLimitGroup;

				// Empty strings in a setting mean "no override". Example: crop short name "WHT",
				// company "CW" and grower "" gives "CW"; grower "GW" would give "GW".
				if(CompanyCropSettings != null) {
					var companyCropSetting = CompanyCropSettings.FirstOrDefault(t => t.CropID == crop.CropID);
					if(companyCropSetting != null) {
						if(companyCropSetting.VRPrescFileShortName != "") {
							shortName = companyCropSetting.VRPrescFileShortName;
						}
						if(companyCropSetting.VRFertLimitGroup != "") {
							fertLimitGroup = companyCropSetting.VRFertLimitGroup;
						}
					}
				}

				// Applied after the company settings, so a non-empty grower value wins over a
				// company value for the same crop.
				if(GrowerCompanyCropSettings != null) {
					var growerCompanyCropSetting = GrowerCompanyCropSettings.FirstOrDefault(t => t.CropID == crop.CropID);
					if(growerCompanyCropSetting != null) {
						if(growerCompanyCropSetting.VRPrescFileShortName != "") {
							shortName = growerCompanyCropSetting.VRPrescFileShortName;
						}
						if(growerCompanyCropSetting.VRFertLimitGroup != "") {
							fertLimitGroup = growerCompanyCropSetting.VRFertLimitGroup;
						}
					}
				}
			}
			this.cropVRPrescFileShortName = shortName;
			this.cropVRFertLimitGroup = fertLimitGroup;
		}

		/// <summary>
		/// The getter reads cropPlanting directly, so serializing needs CropPlanting set; the
		/// setter is empty, so a deserialized value is discarded.
		/// </summary>
		[JsonProperty] public Guid CropPlantingID { get { return cropPlanting.CropPlantingID; } set { } }
		[JsonProperty] public string FieldName { get { return this._field != null ? this._field.FieldName : ""; } }
		/// <summary>
		/// Filled from the field only when at least one column is populated; otherwise the list
		/// from construction or from an earlier validation is kept.
		/// </summary>
		[JsonProperty] public List<string> fieldLandForms { get; set; }
		public FertilityPlan FertilityPlan { get; set; }
		/// <summary>
		/// Taken from the LandFormMod passed to ValidatePrescription and used to build the seed and
		/// fertility ten-zone modification lists.
		/// </summary>
		LandFormModificationTable landFormModificationTable;
		public LandFormMod LandFormMod;

		//Results
		[JsonProperty] public List<VR_Calculation_SeedRate> SeedRates { get; set; }
		[JsonProperty] public List<VR_Calculation_Product> Products { get; set; }

		/// <summary>
		/// Rebuilt from landFormModificationTable and fieldLandForms on each validation; seed rates
		/// and fertilizer products apply these to their zone rates.
		/// </summary>
		[JsonProperty] public List<VR_TenZoneLandformMod> Seed_LandFormModifications { get; set; }
		[JsonProperty] public List<VR_TenZoneLandformMod> Fertility_LandFormModifications { get; set; }

		/// <summary>
		/// Holds both warnings (IsError false) and errors (IsError true); only errors make
		/// validation fail.
		/// </summary>
		public List<VR_Calculation_Error> vr_Calculation_Errors { get; set; }

        VR_Calculation_ValidationState validationState;

		[JsonProperty] public VR_Calculation_ValidationState ValidationState {
			get { return this.validationState; }
            set { this.validationState = value; }
		}

		/// <summary>
		/// One entry per zone for the ten map zones, copied from the field's version-1 default
		/// prescription data.
		/// </summary>
		[JsonProperty] public double[] DefaultZoneAcres { get; set; }
		[JsonProperty] public Guid DefaultMapFileReferenceID { get; set; }
		[JsonProperty] public int[] YieldGoals { get; set; }
		/// <summary>
		/// Five output controller columns, one per tank, each with a product name, an average and
		/// ten zone rates; the mapping methods write into them by column number minus one.
		/// </summary>
		[JsonProperty] public VR_Calculation_ProductResult[] VRPrescriptionProducts { get; set; }

        /// <summary>
        /// The attribute applies to the private configurationType field below, so it is serialized
        /// under the field's name, not the property's.
        /// </summary>
        [JsonProperty]

        string configurationType = "";
		public string ConfigurationType {
			get { return this.configurationType; }
			set { this.configurationType = value; }
		}
		[JsonProperty] public bool IsAirSeeder { get; set; }
		[JsonProperty] public bool AirCartTankConfigurationFound { get; set; }
		[JsonProperty] public bool FertilizerApplicatorTankConfigurationFound { get; set; }

		[JsonProperty] public bool IsFertilizerApplicator { get; set; }
        string machineController = "";
        [JsonProperty]
        public string MachineController
        {
            get { return machineController; }
            set { this.machineController = value; }
        }

        string controllerManufacturer = "";
        public string ControllerManufacturer
        {
            get { return controllerManufacturer; }
            set { this.controllerManufacturer = value; }
        }

        string prescriptionFileName = "";
        [JsonProperty]
        public string PrescriptionFileName
        {
            get { return prescriptionFileName; }
            set { this.prescriptionFileName = value; }
        }

		string fieldAbbrev = "";
		bool populateColumnFertilizer = true;
        [JsonProperty]
        public bool PopulateColumnFertilizer
        {
            get { return populateColumnFertilizer; }
            set { this.populateColumnFertilizer = value; }
        }
		bool populateColumnSeed = false;
        [JsonProperty]
        public bool PopulateColumnSeed
        {
            get { return populateColumnSeed; }
            set { this.populateColumnSeed = value; }
        }

		string defaultNotes = "";

        [JsonProperty]
		public string DefaultNotes
        {
            get { return defaultNotes; }
            set { this.defaultNotes = value; }
        }


		/// <summary>
		/// Sets every list and array to an empty, zero-filled state so the validation steps can
		/// clear and index them without null checks: ten zones for acres and yield goals, five
		/// product columns.
		/// </summary>
		public VR_Calculation() {
			SeedRateType = "";UseModifiedSeedRates = true;FertilizerRateType = "";YieldGoalType = "";PopulateColumns = "";Season = "";CropYear = 1900;
			SeedRates = new List<VR_Calculation_SeedRate>();Products = new List<VR_Calculation_Product>();fieldLandForms = new List<string>();
			Seed_LandFormModifications = new List<VR_TenZoneLandformMod>(); Fertility_LandFormModifications = new List<VR_TenZoneLandformMod>();vrEquipment = null;vr_Calculation_Errors = new List<VR_Calculation_Error>();
			DefaultZoneAcres = new double[10];DefaultMapFileReferenceID = Guid.Empty;YieldGoals = new int[10];
			for(int i = 0; i < 10; i++) {
				DefaultZoneAcres[i] = 0;YieldGoals[i] = 0;
			}
			VRPrescriptionProducts = new VR_Calculation_ProductResult[5];
			for(int i = 0; i < 5; i++) {
				VRPrescriptionProducts[i] = new VR_Calculation_ProductResult();
			}

			configurationType = "";IsAirSeeder = false;AirCartTankConfigurationFound = false;
			FertilizerApplicatorTankConfigurationFound = false; IsFertilizerApplicator = false;
		}

		/// <summary>
		/// Steps run in a set order because each reads what the one before it stored: landforms
		/// feed the modification tables, field defaults supply fieldAbbrev and zone acres for
		/// naming and output, seed rates and products must exist before MapRatesToController splits
		/// them into tank columns. Returns false and sets ValidationError when any entry has
		/// IsError true; warnings alone still give Validated.
		/// </summary>
		public bool ValidatePrescription( LandFormMod landFormMod, FertilityPlan fertilityPlan) {
			this.ValidationState = VR_Calculation_ValidationState.NotValidated;
			vr_Calculation_Errors.Clear();
			// Landforms are needed only when some column gets real rates; with both flags off,
			// names alone are produced.
			if(populateColumnFertilizer || populateColumnSeed) {
				GetLandForms();
			}
			// Runs before MapRatesToController, which needs fieldAbbrev to build the prescription
			// file name.
			GetFieldVRDefaults();
			this.FertilityPlan = fertilityPlan;
			this.LandFormMod = landFormMod;
			// landFormMod is dereferenced here, so callers must pass a non-null LandFormMod.
			this.landFormModificationTable = landFormMod.LandFormModificationTable;
			GetLandFormModificationTablesForThisField();
			// Inverting the populate flag asks the loaders for column names only when that
			// column's rates are not being filled.
			GetSeedingRates(!populateColumnSeed);
			GetFertilizersAndBlends(!populateColumnFertilizer);
			MapRatesToController();

			// Checks the whole list, so an error added by any earlier step fails validation even
			// if later steps succeeded.
			if(vr_Calculation_Errors.Any(t => t.IsError)) {
				this.ValidationState = VR_Calculation_ValidationState.ValidationError;
				return false;
			}

			this.ValidationState = VR_Calculation_ValidationState.Validated;

			return true;
		}

		/// <summary>
		/// Copies the field's landform list; an empty list gives a warning, not an error, and
		/// validation continues with no landform adjustments.
		/// </summary>
		void GetLandForms() {
			fieldLandForms = this._field.LandFormsList;
			if(fieldLandForms.Count == 0) {
				AddVRError("Landforms", string.Format("No Landforms found for field - {0}", this._field.FieldName), false, "LandForms");
			}
		}

		/// <summary>
		/// Clears fieldAbbrev first so an abbreviation from a previous validation cannot feed this
		/// one's file name. With no defaults record, it warns and returns, leaving
		/// DefaultZoneAcres, DefaultMapFileReferenceID and DefaultNotes as they were.
		/// </summary>
		void GetFieldVRDefaults() {
			fieldAbbrev = "";
			var fieldVRDefault = FieldManager.FieldVRDefault(_field);
			if(fieldVRDefault == null) {
				AddVRError("VR Defaults", string.Format("No Variable Rate Defaults found for field - {0}", this._field.FieldName), false, "FieldVRDefaults");
				return;
			}

			fieldAbbrev = fieldVRDefault.FieldAbbrev;
			DefaultMapFileReferenceID = fieldVRDefault.MapFileReferenceID;
			// A missing default map is reported as a warning only; the prescription is still saved
			// with an empty map reference.
			if(DefaultMapFileReferenceID == Guid.Empty) {
				AddVRError("VR Defaults", string.Format("No Default VR Map Found for field - {0}", this._field.FieldName), false, "FieldVRDefaults");
			}

			var prescriptionData = IFieldVRDefault_Manager.GetPrescriptionData(fieldVRDefault);
			// Zone acres and notes are copied only when the stored data is the version-1 shape;
			// other shapes leave the previous values in place.
			if(prescriptionData is VariableRatePrescription_Data_V1 veraData) {
				for(int i = 0; i < 10; i++) {
					DefaultZoneAcres[i] = veraData.ZoneAcres[i];
				}
				DefaultNotes = veraData.Notes;
			}
		}

		/// <summary>
		/// Overload for messages with no tag; the tag carries an ID, such as a crop ID, for the
		/// target configuration screen.
		/// </summary>
		void AddVRError(string title, string msg, bool isError, string targetConfigScreen) {
			AddVRError(title, msg, isError, targetConfigScreen, null);
		}

		void AddVRError(string title, string msg, bool isError, string targetConfigScreen, object tag) {
			vr_Calculation_Errors.Add(new VR_Calculation_Error(title, msg, isError, targetConfigScreen, tag));
		}

		/// <summary>
		/// Returns null when validation fails or when batch is null, so no record is saved in
		/// either case. Otherwise the prescription is saved first so its generated ID can be stored
		/// on the VRCalc record that follows.
		/// </summary>
		public VariableRatePrescription GeneratePrescription(VRCalcBatch batch,LandFormMod landFormMod, FertilityPlan fertilityPlan) {
			VariableRatePrescription prescription = null;
			if(ValidatePrescription(landFormMod, fertilityPlan)) {
                if (batch != null)
                {
                    var vrPrescription = new VariableRatePrescription(farm.DBInfo);
                    vrPrescription.FieldID = _field.FieldID;
                    vrPrescription.FarmContactID = batch.FarmContactID;
                    vrPrescription.CropPlantingID = cropPlanting.CropPlantingID;
                    vrPrescription.Description = "";
                    vrPrescription.Notes = DefaultNotes;
                    vrPrescription.PrescriptionFileName = PrescriptionFileName;
                    vrPrescription.MachineControllerType = MachineController;

                    // Converts the new prescription to its data object so zones, products,
                    // controller and file name can be written before the data is stored back.
                    var prescriptionData = VariableRatePrescriptionPropertiesExtensions.ToData(vrPrescription);

                    if (prescriptionData is VariableRatePrescription_Data_V1 v1Data)
                    {
                        //Populate zone ratios...
                        for (int i = 0; i < 10; i++)
                        {
                            v1Data.ZoneAcres[i] = DefaultZoneAcres[i];
                        }

                        for (int i = 0; i < 5; i++)
                        {
                            v1Data.Products[i].ProductName = VRPrescriptionProducts[i].ProductName;
                            v1Data.Products[i].Average = VRPrescriptionProducts[i].Average;
                            for (int j = 0; j < 10; j++)
                            {
                                v1Data.Products[i].ZoneRates[j] = VRPrescriptionProducts[i].ZoneRates[j];
                            }
                        }

                        //Save the controller type
                        v1Data.MachineController = MachineController;

                        //Save the prescription file...
                        v1Data.PrescriptionFile = PrescriptionFileName;
                    }

                    // Writes the filled data back onto the prescription; this must happen before
                    // Save so the saved record carries the zone and product values.
                    VariableRatePrescription_Manager.SetPrescriptionData(vrPrescription, prescriptionData);

                    vrPrescription.MapFileReferenceID = DefaultMapFileReferenceID;
                    vrPrescription.Save();

                    prescription = vrPrescription;

                    // Records the calculation inputs and results for this prescription, linked by
                    // the prescription ID that exists only after the save above.
                    var vrCalc = new VRCalc(farm.DBInfo);
                    vrCalc.VariableRatePrescriptionID = vrPrescription.VariableRatePrescriptionID;
                    vrCalc.FarmContactID = batch.FarmContactID;
                    vrCalc.DateCreatedTicks = DateTime.UtcNow.Ticks;
                    // The snapshot includes only JsonProperty members, including the validation
                    // state, which is Validated at this point.
                    vrCalc.VRCalcJson = this.ToJson();
                    vrCalc.VRCalcJsonVersion = "1";
                    vrCalc.FarmID = farm.FarmID;
                    vrCalc.FieldID = _field.FieldID;
                    vrCalc.CropPlantingID = cropPlanting.CropPlantingID;
                    vrCalc.Description = batch.Description;
                    vrCalc.VRCalcBatchID = batch.VRCalcBatchID;
                    
                    vrCalc.Save();
                }
			}
			return prescription;
		}

		/// <summary>
		/// Stores only the equipment ID and name; MapRatesToController reloads the full Equipment
		/// by this ID during validation.
		/// </summary>
		public void SetEquipment(Equipment equipment) {
			var vrEquipment = new VR_Calculation_Equipment();
			vrEquipment.EquipmentID = equipment.EquipmentID;
			vrEquipment.EquipmentName = equipment.EquipmentName;
			this.vrEquipment = vrEquipment;
		}

		/// <summary>
		/// Produces separate ten-zone modification lists for the "Seed" and "Fertility" categories
		/// from the same landform list.
		/// </summary>
		void GetLandFormModificationTablesForThisField() {
			Seed_LandFormModifications = landFormModificationTable.GetTenZoneLandformMods(fieldLandForms, "Seed");
			Fertility_LandFormModifications = landFormModificationTable.GetTenZoneLandformMods(fieldLandForms, "Fertility");
		}

		public string ToJson() {
			return JsonConvert.SerializeObject(this);
		}

		/// <summary>
		/// Builds one seed rate per planted variety. The SeedRates list is cleared first, so
		/// results never pile up across validations; with no farm, the list stays empty and no
		/// errors are added.
		/// </summary>
		void GetSeedingRates(bool columnHeadersOnly) {
			SeedRates.Clear();
			if(farm != null) {
				var calculator = new VR_Calculation_SeedRate_Loader(this.farm, this.CropYear);
				var farmSeedingRates = Farm_Manager.FarmSeedingRates(farm);
				var cropPlantingVarieties = CropPlantingManager.Varieties(this.cropPlanting);
				foreach(var cropPlantingVariety in cropPlantingVarieties) {
					var crop = cropPlantingVariety.CropVariety.Crop;
					var seedRate = calculator.Get_VRCalculation_SeedRate(cropPlantingVariety, CompanyCropSettings, GrowerCompanyCropSettings, SeedRateType, columnHeadersOnly);
					// Landform adjustment is applied here, before MapRatesToController scales the
					// zone rates by tank percentage.
					if(UseModifiedSeedRates) { seedRate.ApplyLandForms(Seed_LandFormModifications); }
					else { seedRate.ApplyLandForms(new List<VR_TenZoneLandformMod>()); }
					SeedRates.Add(seedRate);
					// Only TKW matching problems are turned into validation errors; a seed rate
					// flagged with multiple matching seed rates adds no entry here.
					if(seedRate.Errors && !seedRate.ErrorMultipleMatchingSeedRates) {
						if(seedRate.ErrorMultipleMatchingTKWRates) {
							AddVRError("TKW Rate", string.Format("Multiple Matching TKW Rates for {0}", cropPlantingVariety.CropAndVarietyPlantedString), true, "SeedRateCalculator");
						} else if(seedRate.ErrorNoMatchingTKWRates) {
							AddVRError("TKW Rate", string.Format("No Matching TKW Rates for {0}", cropPlantingVariety.CropAndVarietyPlantedString), true, "SeedRateCalculator");
						}
					}

				}
			}
		}

		/// <summary>
		/// Builds one product per blend with a non-zero rate on this planting's fertility plan.
		/// With columnHeadersOnly, only the naming fields are set and limits and Calculate are
		/// skipped. A planting missing from the plan is an error.
		/// </summary>
		void GetFertilizersAndBlends(bool columnHeadersOnly) {
			// These flags keep the two max-allowed-rate warnings to one each per call, even when
			// several blends hit the same missing group.
			bool missingMaxAllowedRateMessageAlreadySentOnce = false;
			bool missingGroupMessageAlreadySentOnce = false;
			Products.Clear();
			var cropPlantingFertilizerPlan = FertilityPlan_Manager.FertilityPlanCropPlanting(this.FertilityPlan, cropPlanting);
			if(cropPlantingFertilizerPlan != null) {

				foreach(var blendPlan in FertilityPlanCropPlanting_Manager.FertilityPlanCropPlantingBlends(cropPlantingFertilizerPlan)) {
					// Blends with a zero planned rate are skipped entirely, so they get no column
					// and no error.
					if(blendPlan.Rate != 0) {
						var blend = blendPlan.Blend;
						// A blend without a VR short name cannot be named in a controller column,
						// so it is reported as an error and not added to Products.
						if(blend.VRShortName == "") {
							AddVRError("Blend", string.Format("No VRShortName for Blend {0}", blend.Description), true, "Blends");
						} else {
							var product = new VR_Calculation_Product();
							product.TargetRate = new VR_Rate(blendPlan.Rate, blendPlan.RateUnit);
							product.Category = "Fertilizer";
							product.ProductName = blend.Description;
							product.VRShortName = blend.VRShortName;
							product.LandFormMods = Fertility_LandFormModifications;
							product.CropType = this.CropType;
							product.VRFertLimitGroup = cropVRFertLimitGroup;
							if(!columnHeadersOnly) {
								// The category is Canola or Cereal only, from
								// farmSeedingRateCropType; a missing limit is an error, and
								// aggressiveness and soil moisture stay unset on the product.
								var farmFertilizerRateLimit = GetFarmFertilizerRateLimitsForProduct(blend, farmSeedingRateCropType);
								if(farmFertilizerRateLimit == null) {
									var msgCropType = (farmSeedingRateCropType == FarmSeedingRateCropType.Canola) ? "Canola" : "Cereal";
									AddVRError("Limit Not Found", string.Format("No farm fertilizer rate limit found for blend {0} for {1} ", blend.Description, msgCropType), true, "FarmSeedFertilizerSettings");
								} else {
									product.Aggressiveness = farmFertilizerRateLimit.Aggressiveness;
									product.SoilMoisture = farmFertilizerRateLimit.SoilMoistureRating;
								}

								// Matching is by blend description; see
								// FindMatchingCompanyFertilizerLimit for the exact-then-substring
								// rule.
								var companyFertilizerLimit = FindMatchingCompanyFertilizerLimit(blend);
								if(companyFertilizerLimit == null) {
									AddVRError("Missing Fertilizer Limit", string.Format("Could not find a matching fertilizer limit for blend = {0}", blend.Description), true, "");
								} else {
									// Each factor lookup is wrapped separately, so a key missing
									// from one table leaves that factor unchanged and the
									// remaining lookups still run.
									try {
										product.AggressivenessFactor = companyFertilizerLimit.FertilizerLimitChart.AggressivenessTable[product.Aggressiveness];
									} catch {
									}

									try {
										product.SoilMoistureFactor = companyFertilizerLimit.FertilizerLimitChart.SoilMoistureTable[product.SoilMoisture];
									} catch {

									}

									try {
										var maxAllowedKey = product.VRFertLimitGroup;
										var maxAllowedRateValue = companyFertilizerLimit.FertilizerLimitChart.MaxAllowedRateTable.ValueAt(maxAllowedKey);
										// A null value means the group has no max allowed rate. A
										// non-empty group gets the "not set up" warning, and an
										// empty group gets the "no group" warning tagged with the
										// crop ID. Both cases fall back to 1.0.
										if(maxAllowedRateValue is null) {
											if(maxAllowedKey != "") {
												if(!missingGroupMessageAlreadySentOnce) {
													var crop = (CropForShortNameAndGroup is not null) ? CropForShortNameAndGroup.CropName : cropPlantingDescription;
													AddVRError("Fertilizer Limit Group Not Found ", string.Format("{1} has a fertilizer limit group = \"{0}\" which does not have a \"Max allowed rate\" set up.  Max Allowed Rate is currently defaulting to 100%.  There must be an entry for \"{0}\" in the \"Max Allowed Rate\" section on the Fertilizer Limits Screen.", product.VRFertLimitGroup, crop), false, "CompanyFertilizerLimits");
													missingGroupMessageAlreadySentOnce = true;
												}
											} else {
												if(!missingMaxAllowedRateMessageAlreadySentOnce) {
													var cropName = (CropForShortNameAndGroup is not null) ? CropForShortNameAndGroup.CropName : cropPlantingDescription;
													var cropId = (CropForShortNameAndGroup is not null) ? CropForShortNameAndGroup.CropID : Guid.Empty;
													AddVRError("Fertilizer Limit Group Missing", string.Format("No fertilizer limit group found for crop:{0}", cropName), false, "GrowerCompanyCropSettings", cropId);
													missingMaxAllowedRateMessageAlreadySentOnce = true;
												}
											}
											// 1.0 stands for 100 percent, matching the wording of
											// the warning above.
											product.MaxAllowedRatePerCropType = 1.0;
										} else {
											product.MaxAllowedRatePerCropType = maxAllowedRateValue.Value;
										}
									} catch {
									}

									product.BaseMaxRate = companyFertilizerLimit.BaseMaxRate;
								}
								// Runs even when no company limit was found, using whatever
								// factors and limits were set up to this point.
								product.Calculate();
							}
							Products.Add(product);
						}
					}
				}
			} else {
				// This path adds an error, so validation fails for a planting that is not on the
				// given fertility plan.
				AddVRError("Fertility Plan", string.Format("CropPlanting not on Fertility Plan - {0}", this._field.FieldName), true, "FertilityPlan");
			}
		}

		/// <summary>
		/// First tries a case-insensitive exact match on the product name and takes the first if
		/// several match. Failing that, it takes a limit whose product name appears inside the
		/// blend description, but only when exactly one does. Example: limits "Urea" and "MAP" with
		/// blend "urea blend" match Urea; if both "Urea" and "Ure" appear, the result is null.
		/// </summary>
		CompanyFertilizerLimit FindMatchingCompanyFertilizerLimit(Blend blend) {
			CompanyFertilizerLimit match = null;

			var matches = CompanyFertilizerLimits.Where(t => t.Product.ToLower() == blend.Description.ToLower()).ToList();
			if(matches.Count > 0) {
				match = matches[0];
			} else {
				matches = CompanyFertilizerLimits.Where(t => blend.Description.ToLower().Contains(t.Product.ToLower())).ToList();
				if(matches.Count == 1) {
					match = matches[0];
				}
			}
			return match;
		}

		/// <summary>
		/// Uses the first farm limit whose BlendID equals the blend's, within the chosen Canola or
		/// Cereal category; returns null when none match.
		/// </summary>
		FarmFertilizerRateLimit GetFarmFertilizerRateLimitsForProduct(Blend blend, FarmSeedingRateCropType farmSeedingRateCropType) {
			FarmFertilizerRateLimit match = null;

			var farmFertilizerRateLimits = Farm_Manager.FarmFertilizerRateLimitWithCategory(farm, farmSeedingRateCropType);
			var matches = farmFertilizerRateLimits.Where(t => t.BlendID == blend.BlendID).ToList();
			if(matches.Count > 0) {
				match = matches[0];
			}
			return match;
		}

		/// <summary>
		/// Chooses a configuration type from the planting's crops, then dispatches on the equipment
		/// type string to fill the five prescription columns. Equipment types other than the two
		/// handled here leave the columns untouched.
		/// </summary>
		void MapRatesToController() {
			var fieldVRDefault = FieldManager.FieldVRDefault(_field);
			var vrControllerConfig = new VR_Contoller_Config();

			vrControllerConfig.Crop = this.cropPlanting.CropsAndVarietiesPlantedString();
			// Order matters: "canola" is tested first, then the pulse names, so "Canola, Peas"
			// gives "Canola Config". Any other crop falls through to "Cereal Config".
			ConfigurationType = "Cereal Config";
			if(vrControllerConfig.Crop.ToLower().Contains("canola")) {
				ConfigurationType = "Canola Config";
			} else if(vrControllerConfig.Crop.ToLower().Contains("lentils")) {
				ConfigurationType = "Pulse Config";
			} else if(vrControllerConfig.Crop.ToLower().Contains("peas")) {
				ConfigurationType = "Pulse Config";
			} else if(vrControllerConfig.Crop.ToLower().Contains("beans")) {
				ConfigurationType = "Pulse Config";
			}

			// The controller config takes the zone acres array from the version-1 default data
			// only when that data exists.
			if(fieldVRDefault != null) {
				var prescriptionData = IFieldVRDefault_Manager.GetPrescriptionData(fieldVRDefault);
				if(prescriptionData is VariableRatePrescription_Data_V1 veraData) {
					vrControllerConfig.ZoneAcres = veraData.ZoneAcres;
				}
			}

			// Reloads equipment by the stored ID, which needs SetEquipment and CropPlanting (for
			// farm) to have been set.
			var equipment = new Equipment(farm.DBInfo, vrEquipment.EquipmentID);

			if(equipment.EquipmentType == "Air Seeder") {
				MapRatesToSeedingUnit(equipment);
			} else if(equipment.EquipmentType == "Fertilizer Applicator") {
				MapRatesToFertilizingUnit(equipment);
			}

			vrEquipment.ControllerConfig = vrControllerConfig;
		}



		/// <summary>
		/// Uses only the first air cart. It resolves the machine controller, builds the file name,
		/// then requires exactly one tank configuration whose type equals ConfigurationType.
		/// Fertilizer products, then seed rates, then blank and inoculant tanks are written into
		/// the five columns. With no air cart, only IsAirSeeder is set.
		/// </summary>
		void MapRatesToSeedingUnit(Equipment equipment) {

			IsAirSeeder = true;

			var airDrills = Equipment_Manager.AirDrills(equipment);
			if(airDrills.Count > 0) {

			}

			AirCart? airCart = null;
			var airCarts = Equipment_Manager.AirCarts(equipment);
			if(airCarts.Count > 0) {
				airCart = airCarts[0];
				AirCartMachineController airCartMachineController = null;
				var airCartMachineControllers = AirCart_Manager.AirCartMachineControllers(airCart, false);

				// A missing controller is a warning; with several controllers, the first is used
				// and a warning is added.
				if(airCartMachineControllers.Count == 0) {
					AddVRError("AirCart Machine Controller", string.Format("Found No Machine Controller for {0}", equipment.EquipmentName), false, "SeedingEquipment");
				} else {
					airCartMachineController = airCartMachineControllers[0];
					if(airCartMachineControllers.Count > 1) {
						AddVRError("AirCart machine controller", string.Format("Warning found multiple machine controller for {0}", equipment.EquipmentName), false, "SeedingEquipment");
					}
				}

                bool foundCartMachineController = false;

                // The controller only counts as found when its type record exists; otherwise
                // MachineController and ControllerManufacturer keep their earlier values.
                if (airCartMachineController != null)
                {
                    var mcType = new MachineControllerType(airCart.DBInfo, airCartMachineController.MachineControllerTypeID);

                    if (mcType.ExistsInDatabase)
                    {
                        foundCartMachineController = true;
                        MachineController = mcType.MachineControllerName;
                        ControllerManufacturer = mcType.Manufacturer;
                        PrescriptionFileName = "";

                        // Both fieldAbbrev and the crop short name are needed for a file name;
                        // each missing part adds its own warning, and the name stays empty.
                        if(fieldAbbrev == "")
                        {
                            AddVRError("Missing FieldAbbrev", string.Format("Warning could not generate prescriptionname, missing fieldname abbreviation from VR defaults for {0}",FieldName), false, "FieldVRDefaults");
                        }

                        var cropPrescriptionFileShortName = this.cropVRPrescFileShortName;
                        if(cropPrescriptionFileShortName == "")
                        {
                            var crop = (CropForShortNameAndGroup is not null) ? CropForShortNameAndGroup.CropName : cropPlantingDescription;
                            var cropId = (CropForShortNameAndGroup is not null) ? CropForShortNameAndGroup.CropID : Guid.Empty;
                            AddVRError("Missing VR Prescription File ShortName", string.Format("Warning could not generate prescriptionname, did not find crop prescription file shortname for {0} - {1}",FieldName, crop), false, "GrowerCompanyCropSettings", cropId);
                        }

                        // The posting time is taken at this moment, so two validations can produce
                        // different file names for the same inputs.
                        if(fieldAbbrev != "" && cropPrescriptionFileShortName != ""){
                            var postingTime = DateTime.UtcNow;
                            PrescriptionFileName = MachineControllerType_Manager.GetPrescriptionFileName(mcType, "D",fieldAbbrev , cropPrescriptionFileShortName,postingTime,Season,CropYear);

                            if (PrescriptionFileName == "")
                            {
                                AddVRError("PrescriptionName", string.Format("Warning could not generate prescriptionname field={0}", FieldName),false, "");
                            }
                        }

                    }
                }

    
                // Covers both no controller record and a controller whose type is not in the
                // database; either way it is only a warning.
                if (foundCartMachineController == false)
                {
                    AddVRError("AirCart machine controller", string.Format("Warning - no machine controller found for {0}",equipment.EquipmentName),false,"SeedingEquipment");
                }
             
                // Zero or several matching configurations are errors and return early, leaving the
                // prescription columns without mapped rates.
                var airCartTankConfigurations = AirCart_Manager.AirCartTankConfigurations(airCart).Where(t => t.ConfigurationType == ConfigurationType).ToList();
				if(airCartTankConfigurations.Count == 0) {
					AddVRError("AirCart Config", string.Format("Found No Matching Configurations for ConfigurationType={0}, EquipmentName={1}", ConfigurationType, equipment.EquipmentName), true, "SeedingEquipment");
					return;
				} else {
					if(airCartTankConfigurations.Count > 1) {
						AddVRError("AirCart Config", string.Format("Found Multiple Matching Configurations for ConfigurationType={0}, EquipmentName={1}", ConfigurationType, equipment.EquipmentName), true, "SeedingEquipment");
						return;
					} else {
						var airCartTankConfiguration = airCartTankConfigurations[0];
						AirCartTankConfigurationFound = true;
						// These flags decide the zero-percent handling and the placement suffixes
						// below, and isX20 decides seed and blank column naming.
						bool isX20 = (MachineController == "X20");
						bool isX30 = (MachineController == "X30");
						bool isJD = (ControllerManufacturer == "John Deere");

						foreach(var item in Products) {
							bool foundInConfig = false;
							if(airCartTankConfiguration.TankProducts[0] == item.ProductName) {
								foundInConfig = true;
								var pct = airCartTankConfiguration.TankPcts[0];
								// For the isJD or isX30 controllers, a 0 percent tank is treated
								// as 100; for other controllers it is an error, and the column is
								// written with pct 0, which makes every zone rate 0.
								if(pct == 0) {
									if(isJD || isX30) {
										pct = 100;
									} else {
										AddVRError("AirCart Config", string.Format("Tank {0} % is 0 for {2} configuration={1}", 1, ConfigurationType, equipment.EquipmentName), true, "SeedingEquipment");
									}
								}
								// A product whose name appears in several tanks is written into
								// each of those columns, each with its own tank percentage.
								ApplyRatesToAirCartColumn(1, item, pct, this.populateColumnFertilizer, airCartTankConfiguration.TankFertPlacements[0],isX30,isJD);

							}
							if(airCartTankConfiguration.TankProducts[1] == item.ProductName) {
								foundInConfig = true;
								var pct = airCartTankConfiguration.TankPcts[1];
								if(pct == 0) {
									if(isJD || isX30) {
										pct = 100;
									} else {
										AddVRError("AirCart Config", string.Format("Tank {0} % is 0 for {2} configuration={1}", 2, ConfigurationType, equipment.EquipmentName), true, "SeedingEquipment");
									}
								}
								ApplyRatesToAirCartColumn(2, item, pct, this.populateColumnFertilizer, airCartTankConfiguration.TankFertPlacements[1], isX30, isJD);
							}
							if(airCartTankConfiguration.TankProducts[2] == item.ProductName) {
								foundInConfig = true;
								var pct = airCartTankConfiguration.TankPcts[2];
								if(pct == 0) {
									if(isJD || isX30) {
										pct = 100;
									} else {
										AddVRError("AirCart Config", string.Format("Tank {0} % is 0 for {2} configuration={1}", 3, ConfigurationType, equipment.EquipmentName), true, "SeedingEquipment");
									}
								}
								ApplyRatesToAirCartColumn(3, item, pct, this.populateColumnFertilizer, airCartTankConfiguration.TankFertPlacements[2], isX30, isJD);
							}
							if(airCartTankConfiguration.TankProducts[3] == item.ProductName) {
								foundInConfig = true;
								var pct = airCartTankConfiguration.TankPcts[3];
								if(pct == 0) {
									if(isJD || isX30) {
										pct = 100;
									} else {
										AddVRError("AirCart Config", string.Format("Tank {0} % is 0 for {2} configuration={1}", 4, ConfigurationType, equipment.EquipmentName), true, "SeedingEquipment");
									}
								}
								ApplyRatesToAirCartColumn(4, item, pct, this.populateColumnFertilizer, airCartTankConfiguration.TankFertPlacements[3], isX30, isJD);
							}
							if(airCartTankConfiguration.TankProducts[4] == item.ProductName) {
								foundInConfig = true;
								var pct = airCartTankConfiguration.TankPcts[4];
								if(pct == 0) {
									if(isJD || isX30) {
										pct = 100;
									} else {
										AddVRError("AirCart Config", string.Format("Tank {0} % is 0 for {2} configuration={1}", 5, ConfigurationType, equipment.EquipmentName), true, "SeedingEquipment");
									}
								}
								ApplyRatesToAirCartColumn(5, item, pct, this.populateColumnFertilizer, airCartTankConfiguration.TankFertPlacements[4], isX30, isJD);
							}
							// A product missing from every tank is an error only when fertilizer
							// columns are being populated; with names only, it is ignored.
							if(!foundInConfig && this.populateColumnFertilizer) {
								AddVRError("AirCartConfig", string.Format("Product {0} Missing from AirCart Config {1} for {2}", item.ProductName, ConfigurationType, equipment.EquipmentName), true, "SeedingEquipment");
							}
						}
						// Every tank whose operation is "Seed" receives each seed rate in turn, so
						// with several varieties the last one processed is what remains in that
						// column.
						bool JDNamingConvention = isX20;
						foreach(var item in SeedRates) {
							bool foundInConfig = false;
							// Unlike fertilizer tanks, a 0 percent seed tank is not replaced with
							// 100, so its zone rates become 0.
							if(airCartTankConfiguration.TankOperations[0] == "Seed") {
								foundInConfig = true;
								ApplySeedRatesToAirCartColumn(1, item, airCartTankConfiguration.TankPcts[0], this.populateColumnSeed, JDNamingConvention);
							}
							if(airCartTankConfiguration.TankOperations[1] == "Seed") {
								foundInConfig = true;
								ApplySeedRatesToAirCartColumn(2, item, airCartTankConfiguration.TankPcts[1], this.populateColumnSeed, JDNamingConvention);
							}
							if(airCartTankConfiguration.TankOperations[2] == "Seed") {
								foundInConfig = true;
								ApplySeedRatesToAirCartColumn(3, item, airCartTankConfiguration.TankPcts[2], this.populateColumnSeed, JDNamingConvention);
							}
							if(airCartTankConfiguration.TankOperations[3] == "Seed") {
								foundInConfig = true;
								ApplySeedRatesToAirCartColumn(4, item, airCartTankConfiguration.TankPcts[3], this.populateColumnSeed, JDNamingConvention);
							}
							if(airCartTankConfiguration.TankOperations[4] == "Seed") {
								foundInConfig = true;
								ApplySeedRatesToAirCartColumn(5, item, airCartTankConfiguration.TankPcts[4], this.populateColumnSeed, JDNamingConvention);
							}
							if(!foundInConfig && this.populateColumnSeed) {
								AddVRError("AirCartConfig", string.Format("Crop {0} Missing from AirCart Config {1} for {2}", item.CropName, ConfigurationType, equipment.EquipmentName), true, "SeedingEquipment");
							}
						}
						// Runs after products and seed rates, so a tank marked Blank or Inoculant
						// overwrites anything those loops wrote into the same column.
						bool joDeereNamingConvention = isX20;
						for(int i = 0; i < 5; i++) {
							var operation = airCartTankConfiguration.TankOperations[i];
							// Blank columns get rate 1 in every zone. With isX20 the name carries
							// the column number, so column index 2 becomes "Blank 3".
							if(operation == "Blank") {
								this.VRPrescriptionProducts[i].ProductName = joDeereNamingConvention ? "Blank " + (i + 1).ToString() : "Blank";
								for(int j = 0; j < 10; j++) {
									this.VRPrescriptionProducts[i].ZoneRates[j] = 1;
								}
							} else if(operation == "Inoculant") {
								this.VRPrescriptionProducts[i].ProductName = "Inoc";
								var inoculantRate = airCartTankConfiguration.TankRates[i];
								for(int j = 0; j < 10; j++) {
									this.VRPrescriptionProducts[i].ZoneRates[j] = inoculantRate;
								}
							}
						}

					}
				}


			}
		}

		/// <summary>
		/// Uses the first fertilizing unit and requires exactly one unit configuration whose
		/// Description equals ConfigurationType. Only two tanks are mapped, and seed rates are not
		/// placed on this equipment.
		/// </summary>
		void MapRatesToFertilizingUnit(Equipment equipment) {
			IsFertilizerApplicator = true;

			FertilizingUnit? fertilizingUnit = null;
			var fertilizingUnits = Equipment_Manager.FertilizingUnits(equipment);
			if(fertilizingUnits.Count > 0) {
				fertilizingUnit = fertilizingUnits[0];
			}

			if(fertilizingUnit is not null) {

				// Starts from the unit's stored controller name and replaces it with the type
				// record's name only when that record exists; ControllerManufacturer is not set on
				// this path.
				MachineController = fertilizingUnit.MachineControllerName;

				var machineControllerType = new MachineControllerType(fertilizingUnit.DBInfo, fertilizingUnit.MachineControllerTypeID);
				// File naming follows the same rules as for air seeders: both fieldAbbrev and the
				// crop short name are required, and each missing part is a warning.
				if(machineControllerType.ExistsInDatabase) {
					MachineController = machineControllerType.MachineControllerName;
					PrescriptionFileName = "";

					if(fieldAbbrev == "")
					{
						AddVRError("Missing FieldAbbrev", string.Format("Warning could not generate prescriptionname, missing fieldname abbreviation from VR defaults for {0}",FieldName), false, "FieldVRDefaults");
					}

					var cropPrescriptionFileShortName = this.cropVRPrescFileShortName;
					if(cropPrescriptionFileShortName == "")
					{
						var crop = (CropForShortNameAndGroup is not null) ? CropForShortNameAndGroup.CropName : cropPlantingDescription;
						var cropId = (CropForShortNameAndGroup is not null) ? CropForShortNameAndGroup.CropID : Guid.Empty;
						AddVRError("Missing VR Prescription File ShortName", string.Format("Warning could not generate prescriptionname, did not find crop prescription file shortname for {0} - {1}",FieldName, crop), false, "GrowerCompanyCropSettings", cropId);
					}

					if(fieldAbbrev != "" && cropPrescriptionFileShortName != ""){
						var postingTime = DateTime.UtcNow;
						PrescriptionFileName = MachineControllerType_Manager.GetPrescriptionFileName(machineControllerType, "D",fieldAbbrev , cropPrescriptionFileShortName,postingTime,Season,CropYear);

						if (PrescriptionFileName == "")
						{
							AddVRError("PrescriptionName", string.Format("Warning could not generate prescriptionname field={0}", FieldName),false, "");
						}
					}
				}

				// Zero or several matching configurations are errors and return early, as with air
				// cart configurations.
				var fertilizerTankConfigurations = fertilizingUnit.IFertilizingUnitConfigs().Where(t => t.Description == ConfigurationType).ToList();
				if(fertilizerTankConfigurations.Count == 0) {
					AddVRError("Fertilizer Applicator Config", string.Format("Found No Matching Configurations for ConfigurationType={0}, EquipmentName={1}", ConfigurationType, equipment.EquipmentName), true, "FertilizingEquipment");
					return;
				} else {
					if(fertilizerTankConfigurations.Count > 1) {
						AddVRError("Fertilizer Applicator Config", string.Format("Found Multiple Matching Configurations for ConfigurationType={0}, EquipmentName={1}", ConfigurationType, equipment.EquipmentName), true, "FertilizingEquipment");
						return;
					} else {
						var fertilizerTankConfiguration = fertilizerTankConfigurations[0];
						FertilizerApplicatorTankConfigurationFound = true;
						bool isX20 = (MachineController == "X20");

                        // Same matching as for air carts, by exact product name, but a 0 percent
                        // tank is used as-is here.
                        foreach (var item in Products)
                        {
                            bool foundInConfig = false;

                            if (fertilizerTankConfiguration.Tank1Product == item.ProductName)
                            {
                                foundInConfig = true;
                                ApplyRatesToFertilizingUnitColumn(1, item, fertilizerTankConfiguration.Tank1ProductPct, this.populateColumnFertilizer);
                            }

                            if (fertilizerTankConfiguration.Tank2Product == item.ProductName)
                            {
                                foundInConfig = true;
                                ApplyRatesToFertilizingUnitColumn(2, item, fertilizerTankConfiguration.Tank2ProductPct, this.populateColumnFertilizer);
                            }

                            if (!foundInConfig && this.populateColumnFertilizer)
                            {
                                AddVRError("Fertilizer Applicator Config", string.Format("Product {0} Missing from Fertilizer Applicator Config {1} for {2}", item.ProductName, ConfigurationType, equipment.EquipmentName), true, "FertilizingEquipment");
                            }
                        }
					}
				}
			}
		}

		/// <summary>
		/// Writes into column col minus one, so col runs from 1 to 5. Rates are the product's
		/// ten-zone rates scaled by the tank percentage; example: zone rate 80 with pct 60 gives
		/// 48. Only for the isX30 or isJD controllers does placement add a " SP" or " MRB" suffix
		/// to the name.
		/// </summary>
		void ApplyRatesToAirCartColumn(int col, VR_Calculation_Product product, double pct, bool populateColumnFertilizer, string fertilizerPlacement, bool isX30, bool isJD) {
			this.VRPrescriptionProducts[col - 1].ProductName = product.VRShortName;
			if(isX30 || isJD) {
				if(fertilizerPlacement == "Seed Placed") {
					this.VRPrescriptionProducts[col - 1].ProductName = product.VRShortName + " SP";
				} else if(fertilizerPlacement == "MRB") {
					this.VRPrescriptionProducts[col - 1].ProductName = product.VRShortName + " MRB";
				}
			}

			// With fertilizer columns not populated, only the name is written and the zone rates
			// keep their prior values.
			if(populateColumnFertilizer) {
				for(int i = 0; i < 10; i++) {
					this.VRPrescriptionProducts[col - 1].ZoneRates[i] = product.TenZoneRate.Rates[i] * pct / 100;
				}
			}
		}

		/// <summary>
		/// Names the column with the crop's VR short name, or the crop type when that is empty, and
		/// scales the ten seed zone rates by the tank percentage when seed columns are populated.
		/// </summary>
		void ApplySeedRatesToAirCartColumn(int col, VR_Calculation_SeedRate seedRate, double pct, bool populateColumnSeed, bool appendColumnNumber) {
			var tmp = seedRate.CropVRShortName;
			if(tmp == "") {
				tmp = seedRate.CropType;
			}
			// Example: short name "WHT" in column 2 becomes "WHT 2" when appendColumnNumber is
			// true, otherwise "WHT".
			string cropVRShortName = appendColumnNumber ? tmp + " " + col.ToString() : tmp;
			this.VRPrescriptionProducts[col - 1].ProductName = cropVRShortName;

			if(populateColumnSeed) {
				for(int i = 0; i < 10; i++) {
					this.VRPrescriptionProducts[col - 1].ZoneRates[i] = seedRate.TenZoneRates.Rates[i] * pct / 100.0d;
				}
			}
		}

		/// <summary>
		/// Same scaling as the air cart version, without placement suffixes; example: zone rate 50
		/// with pct 100 stays 50.
		/// </summary>
		void ApplyRatesToFertilizingUnitColumn(int col, VR_Calculation_Product product, double pct, bool populateColumnFertilizer) {
			this.VRPrescriptionProducts[col - 1].ProductName = product.VRShortName;
			if(populateColumnFertilizer) {
				for(int i = 0; i < 10; i++) {
					this.VRPrescriptionProducts[col - 1].ZoneRates[i] = product.TenZoneRate.Rates[i] * pct / 100;
				}
			}
		}

	}
}
