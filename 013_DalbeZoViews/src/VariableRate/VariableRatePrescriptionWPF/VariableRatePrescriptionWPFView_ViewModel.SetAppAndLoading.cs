/*
 * Loads a variable-rate prescription record into this view model's bindable state and writes
 * single-product edits back to it. SetApp is the entry point. It reads the farm, field and
 * prescription, fills header, crop, map and legend properties, and builds child view models for
 * zones, VR calcs, reports, soil tests and mods. It then refreshes the product pick lists and NPKS
 * totals and runs validation. The Set...IfChanged methods share one pattern: reload the
 * prescription, convert it to data, compare one value, and only on a difference push the edited
 * data back through VariableRatePrescription_Manager and save. Several steps depend on order:
 * numZones and the product fields must be filled before zones and mods are built.
 */
using DalbeZo.Services;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using Sentry;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF
{
	public partial class VariableRatePrescriptionWPFView_ViewModel : ViewModelBase, IValidationDataProvider
	{
		/// <summary>
		/// Writes both the blend ID and the fertilizer ID for one product slot when either differs
		/// from the stored values. productindex must be a valid index into Products;
		/// GetPrescriptionData reads slots 0 to 4. Data that is not
		/// VariableRatePrescription_Data_V1 is ignored without any write.
		/// </summary>
		private void SetOperationProductIfChanged(int productindex, Guid blendID, Guid fertilizerID)
		{
			// The reload before ToData makes the comparison run against the stored record rather
			// than the earlier in-memory state.
			prescription.Reload();
			IVariableRatePrescription_Data prescriptiondata = prescription.ToData();
			if (prescriptiondata is VariableRatePrescription_Data_V1 prescriptiondatav1)
			{
				if (prescriptiondatav1.Products[productindex].BlendID != blendID ||
					prescriptiondatav1.Products[productindex].FertilizerID != fertilizerID)
				{
					prescriptiondatav1.Products[productindex].BlendID = blendID;
					prescriptiondatav1.Products[productindex].FertilizerID = fertilizerID;
					// The record is reloaded again after the data object was taken. The edited
					// data is then applied to freshly loaded state before Save.
					prescription.Reload();
					VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptiondatav1);
					prescription.Save();
				}
			}
		}
		/// <summary>
		/// Same reload, compare and save pattern as SetOperationProductIfChanged, but for the
		/// product name. Validation runs even when the name was unchanged or the data was not V1.
		/// </summary>
		private void SetProductIfChanged(int productindex, string newProduct)
		{
			prescription.Reload();
			IVariableRatePrescription_Data prescriptiondata = prescription.ToData();
			if (prescriptiondata is VariableRatePrescription_Data_V1 prescriptiondatav1)
			{
				if (prescriptiondatav1.Products[productindex].ProductName != newProduct)
				{
					prescriptiondatav1.Products[productindex].ProductName = newProduct;
					prescription.Reload();
					VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptiondatav1);
					prescription.Save();
				}
			}
			_wpfViewValidator.ValidateAll();
		}

		/// <summary>
		/// Same pattern for the product unit of one slot, followed by a full validation pass.
		/// </summary>
		private void SetProductUnitIfChanged(int productindex, string newProductUnit)
		{
			prescription.Reload();
			IVariableRatePrescription_Data prescriptiondata = prescription.ToData();
			if (prescriptiondata is VariableRatePrescription_Data_V1 prescriptiondatav1)
			{
				if (prescriptiondatav1.Products[productindex].ProductUnit != newProductUnit)
				{
					prescriptiondatav1.Products[productindex].ProductUnit = newProductUnit;
					prescription.Reload();
					VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptiondatav1);
					prescription.Save();
				}
			}
			_wpfViewValidator.ValidateAll();
		}

		/// <summary>
		/// Copies the current YieldGoalUnit property into the stored data only when it differs.
		/// Unlike the product setters it runs no validation afterwards.
		/// </summary>
		private void SetYieldGoalUnitIfChanged()
		{
			prescription.Reload();
			IVariableRatePrescription_Data prescriptiondata = prescription.ToData();
			if (prescriptiondata is VariableRatePrescription_Data_V1 prescriptiondatav1)
			{
				if (prescriptiondatav1.YieldGoalUnit != YieldGoalUnit)
				{
					prescriptiondatav1.YieldGoalUnit = YieldGoalUnit;
					VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptiondatav1);
					prescription.Save();
				}
			}
		}


        /// <summary>
        /// Fills the whole screen from one prescription. IsInitialized stays false for the duration
        /// and is set true only just before the final ValidateAll, so code that checks it can tell
        /// loading from user edits.
        /// </summary>
        public async Task SetApp(Farm_Desktop farm, VariableRatePrescription prescription)
        {
			IsInitialized = false;
			VREnabled = App.NavigationState.VREnabled;
            this.company = _clientDeviceUser.Contact.Company;
			IsConsultant = company.IsConsultantGroup();
            // Compares the company ID with one fixed Guid. The result only feeds the
            // EnableNPKSCalculator condition further down.
            bool isObvaTra = company.CompanyID == new Guid("48e00a9a-1dd5-4059-bfd7-07b1dd54a03e");

            _farm = farm;
            dbinfo = farm.DBInfo;
            prescription.Reload();
            this.prescription = prescription;
            FarmName = farm.FarmName;

            _field = prescription.Field;
            // Awaited here so the topic exists before VariableRatePrescriptionModsViewModel.SetApp
            // receives it.
            _gkFieldTopic = await FieldManager.GKFieldTopic(_field, _farm, _clientDeviceUser);
            FieldName = _field.FieldName;
            // The "0.#" format keeps at most one decimal, so 12.34 shows as "12.3" and 40.0 as
            // "40".
            GPSAcres = _field.AcresGPS.ToString("0.#");
            AcresUnitHeading = AcresConverter.AcresUnitHeading(_field.AcresUnit);
            variableRatePrescriptionWarnings = _field.VRWarnings;
            RaisePropertyChanged("VariableRatePrescriptionWarnings");
            // Must run before the crop-year comparison below, because that comparison uses the
            // CropYear string it sets.
            GetCropAndCropYear();

            HeaderText = string.Format("VR Presc - {0}", FieldName);
            MachineControllerType = prescription.MachineControllerType;

			GetMaxPolygons();
            
            PrescriptionFileName = prescription.PrescriptionFileName;
            this.Notes = prescription.Notes;

            // CropYear is a string and the stored year is an int, so the stored year is turned
            // into text before comparing. A stored 0 never matches and never warns. When the crop
            // planting is missing or deleted, CropYear is "", so any non-zero stored year triggers
            // the warning.
            if (CropYear != prescription.NPKSTotalsCropYear.ToString())
            {
                //Set to None if Crop Year changes
                if(prescription.NPKSTotalsCropYear != 0)
                {
                    MessageBox.Show("The crop year for this prescription changed. Please re-select if you want this prescription included in this yearly totals", "Prescription Year Changed", MessageBoxButton.OK, MessageBoxImage.Warning);
                    NPKSTotalsCropYear = 0;
                }
                
            }
            else
            {
                NPKSTotalsCropYear = prescription.NPKSTotalsCropYear;
            }

            // Loaded once here and passed to GetPrescriptionData, LoadZones and RecalculateNPKS so
            // each one reuses the same list.
            List<VariableRatePrescription> prescriptions = FieldManager.VariableRatePrescriptions(_field);

            GetTankOperationLists();
            // Sets numZones and the five product fields. LoadZones and the mods view model read
            // these, so this call must stay ahead of them.
            GetPrescriptionData(prescriptions);
            LoadZones(prescriptions);

            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(VRCalcs);
            // Rebuilds the VR calc rows from scratch, one child view model per calc. VRCalcsExist
            // becomes false when none are returned.
            foreach (VRCalc vrCalc in VariableRatePrescription_Manager.VRCalcs(prescription))
            {
                VariableRatePrescriptionWPFView_VRCalc_ViewModel vm = new VariableRatePrescriptionWPFView_VRCalc_ViewModel();
                vm.SetApp(App, _clientDeviceUser, vrCalc);
                VRCalcs.Add(vm);
            }
            VRCalcsExist = VRCalcs.Count > 0;

            var map1Ref = prescription.MapFileReference1;
            if(map1Ref.ExistsInDatabase)
            {
				var vrMapImagePath = FileReference_Manager.GetLocalFilePath(map1Ref);
				VRMapImagePath = vrMapImagePath;
			}

            // Picks which image goes in which slot. If map 2 exists it fills slot 2, and slot 1
            // keeps map 1 if that exists. If only map 1 exists, it moves to slot 2 and slot 1 is
            // blanked. If neither exists, both paths are left as they were.
            SelectedMapFileFeference = prescription.MapFileReference2;

            if (SelectedMapFileFeference.ExistsInDatabase)
            {
                var vrMapImagePath2 = FileReference_Manager.GetLocalFilePath(SelectedMapFileFeference);
                VRMapImagePath2 = vrMapImagePath2;
            }
            else if(!SelectedMapFileFeference.ExistsInDatabase && map1Ref.ExistsInDatabase)
            {
                var vrMapImagePath2 = FileReference_Manager.GetLocalFilePath(map1Ref);
                VRMapImagePath2 = vrMapImagePath2;
                VRMapImagePath = string.Empty;
            }

			// Only the first legend file reference is turned into a local image path. When it is
			// absent, LegendImagePath1 is left unchanged.
			var fileRef1 = prescription.LegendFileReference1;
			if (fileRef1.ExistsInDatabase)
			{
				LegendImagePath1 = FileReference_Manager.GetLocalFilePath(fileRef1);
			}

			GetLegends();
            SoilTestsViewModel.SetApp(App, _clientDeviceUser, farm, prescription);

			// The mods view model gets getter lambdas rather than string values, so it always
			// reads the current Product1 to Product5 instead of a snapshot.
			// SubscribeToProductChange is handed over as the callback it can register through.
			VariableRatePrescriptionModsViewModel.SetApp(_gkFieldTopic, prescription,
                () => Product1,
                () => Product2,
                () => Product3,
                () => Product4,
                () => Product5,
                SubscribeToProductChange);
			ModNames = VariableRatePrescriptionModsViewModel.Mods.Select(x => x.Name).ToList();

			//Let this call after the child ViewModels its calls. This ensures all data they need has been initialized.
			//This call needs the data initialized from VariableRatePrescriptionModsViewModel.SetApp above.
			GetReports();
            GetJobStatus();

            //Clean before we invoke the prescription type logic below
            prescription.CleanPrescriptionType();

			// Writes the backing field and then raises notifications for the property and for each
			// Is...Prescription flag derived from it, so bound visibility updates together.
			prescriptionType = prescription.PrescriptionType;
			RaisePropertyChanged("PrescriptionType");
            RaisePropertyChanged("IsStandardPrescription");
            RaisePropertyChanged("IsFungicidePrescription");
            RaisePropertyChanged("IsFungicideSwatMapsPrescription");
            RaisePropertyChanged("IsFungicideImageryPrescription");
            RaisePropertyChanged("IsElnoRexPrescription");
			RefreshProductsOnFertilityPlan();
			RefreshAllBlends();
			RefreshAllFertilizers();


            // Depends on IsStandardPrescription, so it must follow the prescription type refresh
            // above. The calculator is enabled only for standard prescriptions, and only when the
            // company matches the fixed ID or the build is a debug build.
            EnableNPKSCalculator = (isObvaTra || GlobalFlags.IsDebug()) && IsStandardPrescription;
			// isNPKSIncludedInCropYear is read from the prescription record itself, not from the
			// NPKSTotalsCropYear property that may have been reset to 0 above.
			RecalculateNPKS(null, prescriptions);
			isNPKSIncludedInCropYear = prescription.NPKSTotalsCropYear > 0;

			await CheckIfDefaultMapIsValid();
			
			IsInitialized = true;
			_wpfViewValidator.ValidateAll();
		}

		/// <summary>
		/// Resolves a display name for a product slot. A non-empty fertilizer ID wins over a blend
		/// ID. When both are Guid.Empty, the "&lt;select&gt;" placeholder is returned.
		/// </summary>
		private string getOperationProductFromBlendIDandFertilizerID(VRMRProduct product)
		{
			if (product.FertilizerID != Guid.Empty)
			{
				Fertilizer fertilizer = new Fertilizer(dbinfo, product.FertilizerID);
				return fertilizer.FertilizerName;
			}
			else if (product.BlendID != Guid.Empty)
			{
				Blend blend = new Blend(dbinfo, product.BlendID);
				return blend.Description;
			}
			return "<select>";
		}

		/// <summary>
		/// Copies the stored V1 data into the view model. Most values go straight into backing
		/// fields, which is why the long list of RaisePropertyChanged calls follows. Product1 and
		/// Product2 are the exceptions and go through their property setters.
		/// </summary>
		private void GetPrescriptionData(List<VariableRatePrescription> prescriptions = null)
		{
			//Products

			var prescriptiondata = prescription.ToData() as VariableRatePrescription_Data_V1;

			numZones = prescriptiondata.NumberOfZones;

			_isFlatRate = prescriptiondata.IsFlatRate;
            RaisePropertyChanged("IsFlatRate");
            RaisePropertyChanged("IsVariableRate");
			RaisePropertyChanged("DisplayZones");
			RaisePropertyChanged("IsLegendVisible");

            // An empty stored unit falls back to a yield goal unit derived from acresUnitHeading,
            // so older records without a unit still show one.
            YieldGoalUnit = prescriptiondata.YieldGoalUnit == "" ? AcresConverter.AcresUnitToYieldGoalUnits(acresUnitHeading) : prescriptiondata.YieldGoalUnit;

            var legendDataV1 = VariableRateLegend_Data_V1.Load(prescriptiondata.LegendColors);
            // Runs before LoadZones rebuilds Zones, so during SetApp its loop only touches zones
            // left from any earlier load.
            SetLegend(legendDataV1, numZones);
			// Builds the zone-count label, for example 4 zones gives "4 Zone".
			numberOfZones = string.Format("{0} Zone", prescriptiondata.NumberOfZones);
			RaisePropertyChanged("NumberOfZones");

			// The five product slots are read at fixed indexes 0 to 4, so Products must hold at
			// least five entries.
			operation1 = prescriptiondata.Products[0].TankOperation;
			operationProduct1 = getOperationProductFromBlendIDandFertilizerID(prescriptiondata.Products[0]);
			Product1 = prescriptiondata.Products[0].ProductName;
			product1unit = prescriptiondata.Products[0].ProductUnit;

			operation2 = prescriptiondata.Products[1].TankOperation;
			operationProduct2 = getOperationProductFromBlendIDandFertilizerID(prescriptiondata.Products[1]);
			Product2 = prescriptiondata.Products[1].ProductName;
			product2unit = prescriptiondata.Products[1].ProductUnit;

			operation3 = prescriptiondata.Products[2].TankOperation;
			operationProduct3 = getOperationProductFromBlendIDandFertilizerID(prescriptiondata.Products[2]);
			product3 = prescriptiondata.Products[2].ProductName;
			product3unit = prescriptiondata.Products[2].ProductUnit;

			Operation4 = prescriptiondata.Products[3].TankOperation;
			operationProduct4 = getOperationProductFromBlendIDandFertilizerID(prescriptiondata.Products[3]);
			product4 = prescriptiondata.Products[3].ProductName;
			product4unit = prescriptiondata.Products[3].ProductUnit;

			operation5 = prescriptiondata.Products[4].TankOperation;
			operationProduct5 = getOperationProductFromBlendIDandFertilizerID(prescriptiondata.Products[4]);
			product5 = prescriptiondata.Products[4].ProductName;
			product5unit = prescriptiondata.Products[4].ProductUnit;

			RaisePropertyChanged("Operation1");
			RaisePropertyChanged("OperationProduct1");
			RaisePropertyChanged("Product1");
			RaisePropertyChanged("Product1Unit");
			RaisePropertyChanged("Operation2");
			RaisePropertyChanged("OperationProduct2");
			RaisePropertyChanged("Product2");
			RaisePropertyChanged("Product2Unit");
			RaisePropertyChanged("Operation3");
			RaisePropertyChanged("OperationProduct3");
			RaisePropertyChanged("Product3");
			RaisePropertyChanged("Product3Unit");
			RaisePropertyChanged("Operation4");
			RaisePropertyChanged("OperationProduct4");
			RaisePropertyChanged("Product4");
			RaisePropertyChanged("Product4Unit");
			RaisePropertyChanged("Operation5");
			RaisePropertyChanged("OperationProduct5");
			RaisePropertyChanged("Product5");
			RaisePropertyChanged("Product5Unit");

			RefreshAverages(prescriptiondata);
			// Receives the same prescriptions list from SetApp. Called with null, it passes null
			// on to the yearly total.
			RefreshNPKSAverages(prescriptiondata, prescriptions);
        }

        /// <summary>
        /// Reloads first so a work order linked since the last load is picked up. Without a work
        /// order, all job fields are reset to empty strings so a previous job does not stay on
        /// screen. A work order date is converted to local time and shown with the "ddd MMM d,
        /// yyyy" pattern.
        /// </summary>
        private void GetJobStatus()
        {
            prescription.Reload();
            if (prescription.FieldWorkOrder.ExistsInDatabase)
            {
                OnJob = true;
                var fwo = prescription.FieldWorkOrder;
                var date = fwo.WorkOrderDate;
                date = date.ToLocalTime();
                JobDate = date.ToString("ddd MMM d, yyyy");
                JobCreatedBy = fwo.FarmContact.Contact.FullName;
                JobType = fwo.IsSeedWorkOrder ? "Seed Job" : "Fertilizing Job";
            }
            else
            {
                OnJob = false;
                JobDate = "";
                JobCreatedBy = "";
                JobType = "";
            }
		}

		/// <summary>
		/// Rebuilds the report rows. Each row view model is resolved from the service provider and
		/// given one VariableRateMapReport.
		/// </summary>
		private void GetReports()
		{
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(this.Reports);
			var rptList = VariableRatePrescription_Manager.VariableRateMapReports(prescription);
			foreach (VariableRateMapReport report in rptList)
			{
				VariableRatePrescriptionWPFView_Report_ViewModel ReportRowVM = _serviceProvider.GetRequiredService<VariableRatePrescriptionWPFView_Report_ViewModel>();
				ReportRowVM.SetReport(App, _clientDeviceUser, report);
				this.Reports.Add(ReportRowVM);
			}
		}
        /// <summary>
        /// Three states are handled. With no crop planting, or a deleted one, the crop fields are
        /// cleared and CropPlantingDeleted is true; a deleted one shows a "&lt;Select
        /// CropPlanting&gt;" prompt. A live planting in crop year N also gets a previous-crop line
        /// of the form "(N-1) - " followed by the descriptions stored for year N-1.
        /// </summary>
        private void GetCropAndCropYear()
		{
            cropPlanting = prescription.CropPlanting;

            if (cropPlanting != null)
            {
                if (cropPlanting.Deleted)
                {
                    Crop = "<Select CropPlanting>";
                    CropYear = "";
                    CropPlantingDeleted = true;
                    PreviousCrop = "";
                    CropPlantingDescription = "";
                }
                else
                {
                    Crop = cropPlanting.CropsAndVarietiesPlantedString();
                    CropYear = cropPlanting.CropYear.ToString();
                    CropPlantingDeleted = false;
                    // A non-empty planting description is wrapped in parentheses; an empty one
                    // stays empty.
                    CropPlantingDescription = cropPlanting.PlantingDescription != "" ? string.Format("({0})", cropPlanting.PlantingDescription) : "";
                    PreviousCrop = string.Format("({0}) - {1}", cropPlanting.CropYear - 1, FieldManager.CropAndVarietyDescriptionsForYear(_field, cropPlanting.CropYear - 1));
                }
            }
            else
            {
                Crop = "";
                CropYear = "";
                CropPlantingDeleted = true;
                PreviousCrop = "";
            }
            // When CropYear is "", the title reads with a double space where the year would be.
            YearlyNPKSPopupTitle = "Prescriptions Included in Totals for " + CropYear + " Crop Year";
        }

		/// <summary>
		/// Keeps the legend in prescriptionLegend and pushes it to every zone view model currently
		/// in Zones.
		/// </summary>
		private void SetLegend(VariableRateLegend_Data_V1 legendDataV1, int numZones)
		{
			LegendName = string.Format("{1}", numZones, legendDataV1.LegendName);
			prescriptionLegend = legendDataV1;
			foreach(var zone in Zones)
			{
				zone.UpdateLegend(legendDataV1);
			}
		}

		/// <summary>
		/// Fills the legend combo with ten built-in entries plus one per company legend, then sorts
		/// them. Built-in entries carry Guid.Empty, while company legends carry their
		/// CompanyVRLegendID.
		/// </summary>
		private void GetLegends()
		{
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(Legends);
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 2 Zone", Guid.Empty));
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 3 Zone", Guid.Empty));
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 4 Zone", Guid.Empty));
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 5 Zone", Guid.Empty));
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 6 Zone", Guid.Empty));
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 7 Zone", Guid.Empty));
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 8 Zone", Guid.Empty));
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 9 Zone", Guid.Empty));
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 10 Zone", Guid.Empty));
			Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Imagery 10 Zone", Guid.Empty));

			foreach(var legend in Company_Manager.CompanyVRLegends(company))
			{
				UnLinkedComboBoxTextAndIDViewModel vm = new UnLinkedComboBoxTextAndIDViewModel(legend.LegendDataObject.LegendName, legend.CompanyVRLegendID);
				Legends.Add(vm);
			}

			// The sort puts "Standard" names first, then "Imagery" names, then the rest,
			// alphabetically within each group. "Standard 10 Zone" is forced last among the
			// standard names because a plain text compare would place it before "Standard 2 Zone".
			// The result runs "Standard 2 Zone" through "Standard 9 Zone", then "Standard 10
			// Zone", then "Imagery 10 Zone", then the company legends.
			CropRecordsWPF.Helper.BindingListHelper.Sort<UnLinkedComboBoxTextAndIDViewModel>(Legends,
				(c1, c2) =>
				{
					var c1IsStandard = c1.Text.StartsWith("Standard ");
					var c2IsStandard = c2.Text.StartsWith("Standard ");

					var c1IsImagery = c1.Text.StartsWith("Imagery ");
					var c2IsImagery = c2.Text.StartsWith("Imagery ");

					if (c1IsStandard && c2IsStandard)
					{
						if(c1.Text == "Standard 10 Zone")
						{
							return 1;
						}
						if(c2.Text == "Standard 10 Zone")
						{
							return -1;
						}
						return c1.Text.CompareTo(c2.Text);
					}
					else if (c1IsStandard && !c2IsStandard)
					{
						return -1;
					}
					else if (!c1IsStandard && c2IsStandard)
					{
						return 1;
					}
					else if (c1IsImagery && !c2IsImagery)
					{
						return -1;
					}
					else if (!c1IsImagery && c2IsImagery)
					{
						return 1;
					}
					else
					{
						return c1.Text.CompareTo(c2.Text);
					}
				}
			);
		}

		/// <summary>
		/// Creates zone view models numbered from 1 to numZones, so a zero zone count leaves Zones
		/// empty. numZones must already be set by GetPrescriptionData.
		/// </summary>
		private void LoadZones(List<VariableRatePrescription> prescriptions = null)
		{
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Zones);

			if (prescriptions == null) //for ConverttoPrescrition, we can pass in prescriptions that have initialized in a async parallel call, Field Info tab already, want to load them faster
            {
				prescriptions = FieldManager.VariableRatePrescriptions(_field);
			}

			for (int i = 1; i <= numZones; i++)
			{
				AddZone(prescription, i, prescriptions);
			}

			RaisePropertyChanged("DisplayZones");
		}

		/// <summary>
		/// A null prescription does nothing. Pass true to pick up changes saved elsewhere before
		/// recomputing.
		/// </summary>
		private void RefreshAverages(bool reloadPrescription)
		{
			if (prescription != null)
			{
				if (reloadPrescription)
				{
					prescription.Reload();
				}
				var prescriptiondata = prescription.ToData() as VariableRatePrescription_Data_V1;
				RefreshAverages(prescriptiondata);
			}
		}

		/// <summary>
		/// ProductAverages is indexed 0 to 4 to match the five product slots. Averages use "0.#",
		/// while TotalAcres uses "0." and rounds to a whole number, for example 80.6 gives "81".
		/// </summary>
		private void RefreshAverages(VariableRatePrescription_Data_V1 prescriptiondata)
		{
			YieldGoalAvg = string.Format("{0:0.#}", prescriptiondata.YieldGoalAverage);
			var totalAverages = prescriptiondata.ProductAverages;
			
			Product1Avg = string.Format("{0:0.#}", totalAverages[0]);
			Product2Avg = string.Format("{0:0.#}", totalAverages[1]);
			Product3Avg = string.Format("{0:0.#}", totalAverages[2]);
			Product4Avg = string.Format("{0:0.#}", totalAverages[3]);
			Product5Avg = string.Format("{0:0.#}", totalAverages[4]);

			TotalAcres = string.Format("{0:0.}", prescriptiondata.TotalAcres);
		}

		/// <summary>
		/// Null data leaves the NPKS fields untouched. Layer and total averages are zone-weighted,
		/// and metric is chosen from the farm's acres unit. The yearly total is computed only when
		/// the prescription is assigned to a crop year above 0; otherwise it is shown as an empty
		/// string.
		/// </summary>
		private void RefreshNPKSAverages(VariableRatePrescription_Data_V1 prescriptiondata, List<VariableRatePrescription> prescriptions = null)
		{
			if (prescriptiondata != null)
			{
				var isMetric = IFertilizer_Manager.IsMetric(_farm.AcresUnit);
				var (layerAverages, totalAverages) = CalculateZoneWeightedNPKSAverages(prescriptiondata, isMetric);
				Layer1NPKSAvg = layerAverages[0].ToString();
				Layer2NPKSAvg = layerAverages[1].ToString();
				Layer3NPKSAvg = layerAverages[2].ToString();
				Layer4NPKSAvg = layerAverages[3].ToString();
				Layer5NPKSAvg = layerAverages[4].ToString();
				TotalNPKSAvg = totalAverages.ToString();

				TotalNPKSYearAvg = prescription.NPKSTotalsCropYear > 0 ? FieldManager.GetVrYearlyNPKSTotal(prescription.Field, prescription.CropPlantingID, prescription.NPKSTotalsCropYear, _vrmrProductCalculator, _variableRatePrescriptionManager, _fertilizerLazyLoader, _blendLazyLoader, prescriptions).ToString() : string.Empty;
			}
		}

		/// <summary>
		/// Initialize and the validator subscriptions come before SetApp, so rate or acre changes
		/// raised while the zone loads are already routed to the validator. YieldGoalUnit is passed
		/// as a lambda, so the zone reads the current unit rather than the value at creation.
		/// </summary>
		private void AddZone(VariableRatePrescription prescription, int zonenum, List<VariableRatePrescription> variableRatePrescriptions)
		{
            VariableRatePrescriptionWPFView_Zone_ViewModel zoneViewModel = _serviceProvider.GetRequiredService<VariableRatePrescriptionWPFView_Zone_ViewModel>();
			zoneViewModel.Initialize(TabbedView, () => YieldGoalUnit);
			zoneViewModel.LayerChanged += _wpfViewValidator.ValidateRateChanged;
			zoneViewModel.AcresChanged += _wpfViewValidator.ValidateAcresChanged;
			zoneViewModel.SetApp(App, _clientDeviceUser, _farm, prescription, zonenum, vrEnabled, SourceScreen, _fertilizerLazyLoader, _blendLazyLoader, variableRatePrescriptions);
            zoneViewModel.IsFlatRate = _isFlatRate;
            Zones.Add(zoneViewModel);
		}

		/// <summary>
		/// The zone count stays as LoadZones built it. A change in NumberOfZones needs LoadZones,
		/// not this method.
		/// </summary>
		private void ReloadZones()
		{
			List<VariableRatePrescription> prescriptions = FieldManager.VariableRatePrescriptions(_field);
            //Only reload the Zones without using ClearBindingList and adding new ones so the cell selection is preseved
            foreach (VariableRatePrescriptionWPFView_Zone_ViewModel zoneViewModel in this.Zones)
			{
				zoneViewModel.SetApp(App, _clientDeviceUser, _farm, prescription, zoneViewModel.ZoneNum, vrEnabled, SourceScreen, _fertilizerLazyLoader, _blendLazyLoader, prescriptions);
            }
		}

		/// <summary>
		/// Adds one combo entry per tank operation in the data V1 constants, replacing any earlier
		/// entries.
		/// </summary>
		private void GetTankOperationLists()
		{
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(TankOperationLists);
			foreach (string s in CropRecordsPCL.SwatConstants.VariableRatePrescriptions.DataV1.TankOperations.All)
			{
				TankOperationLists.Add(new UnLinkedComboBoxTextViewModel(s));
			}
		}

		/// <summary>
		/// Lists the blends and fertilizers on the fertility plan linked to the current crop
		/// planting. A plan entry with a blend ID is listed as a blend even if it also has a
		/// fertilizer ID. Entries with neither are skipped, and the list ends sorted with the
		/// default comparison.
		/// </summary>
		private void RefreshProductsOnFertilityPlan()
		{
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel>(ProductsOnFertilityPlan);

			FertilityPlanCropPlanting fertilityPlanCropPlanting = (FertilityPlanCropPlanting)cropPlanting.GetFertilityPlanCropPlanting();
			if (fertilityPlanCropPlanting != null)
			{
                FertilityPlan fertilityPlan = fertilityPlanCropPlanting.FertilityPlan;
                if (fertilityPlan != null)
				{
					foreach (FertilityPlanBlend fertilityPlanBlend in FertilityPlan_Manager.FertilityPlanBlends(fertilityPlan))
					{
						if (fertilityPlanBlend.BlendID != Guid.Empty)
						{
							Blend blend = fertilityPlanBlend.Blend;

							VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel VariableRatePrescriptionRecord = new VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel();
							VariableRatePrescriptionRecord.SetReport(blend.DBInfo, blend.Description, "Blend", blend.BlendID, blend.VRShortName);
							ProductsOnFertilityPlan.Add(VariableRatePrescriptionRecord);
						}
						else if (fertilityPlanBlend.FertilizerID != Guid.Empty)
						{
							Fertilizer fertilizer = fertilityPlanBlend.Fertilizer;

							VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel VariableRatePrescriptionRecord = new VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel();
							VariableRatePrescriptionRecord.SetReport(fertilizer.DBInfo, fertilizer.FertilizerName, "Fertilizer", fertilizer.FertilizerID, fertilizer.VRShortName);
							ProductsOnFertilityPlan.Add(VariableRatePrescriptionRecord);
						}
					}
				}
			}
			CropRecordsWPF.Helper.BindingListHelper.Sort<VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel>(ProductsOnFertilityPlan);
		}


		/// <summary>
		/// Lists every blend of the farm as an operation product row tagged "Blend".
		/// </summary>
		private void RefreshAllBlends()
		{
			ViewModelBase_Manager.ClearBindingList(AllBlends);
			foreach (Blend blend in Farm_Manager.Blends (_farm))
			{
				VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel VariableRatePrescriptionRecord = new VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel();
				VariableRatePrescriptionRecord.SetReport(blend.DBInfo, blend.Description, "Blend", blend.BlendID, blend.VRShortName);
				AllBlends.Add(VariableRatePrescriptionRecord);
			}
		}

		/// <summary>
		/// Lists the fertilizers of the farm's database as rows tagged "Fertilizer".
		/// </summary>
		private void RefreshAllFertilizers()
		{
			ViewModelBase_Manager.ClearBindingList(AllFertilizers);
			foreach (Fertilizer fertilizer in Common.Fertilizers(_farm.DBInfo))
			{
				VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel VariableRatePrescriptionRecord = new VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel();
				VariableRatePrescriptionRecord.SetReport(fertilizer.DBInfo, fertilizer.FertilizerName, "Fertilizer", fertilizer.FertilizerID, fertilizer.VRShortName);
				AllFertilizers.Add(VariableRatePrescriptionRecord);
			}
		}



		/// <summary>
		/// The handlers are added only when SubscribedToEvents is false, so repeated calls do not
		/// register them twice. WeakEventManager keeps the notification source from holding this
		/// view model alive. base.SubscribeEvents runs on every call.
		/// </summary>
		public override void SubscribeEvents()
		{
			if (!SubscribedToEvents)
			{
				WeakEventManager<CREventSource, VariableRatePrescription_EventArgs>.AddHandler(App.crNotificationSource, "VariableRatePrescription_Event", On_VariableRatePrescription_Event);
				WeakEventManager<CREventSource, CompanyVRLegend_EventArgs>.AddHandler(App.crNotificationSource, "CompanyVRLegend_Event", On_CompanyVRLegend_Event);
				WeakEventManager<CREventSource, Blend_EventArgs>.AddHandler(App.crNotificationSource, "Blend_Event", On_Blend_Event);
				WeakEventManager<CREventSource, Fertilizer_EventArgs>.AddHandler(App.crNotificationSource, "Fertilizer_Event", On_Fertilizer_Event);
				WeakEventManager<CREventSource, FertilityPlanBlend_EventArgs>.AddHandler(App.crNotificationSource, "FertilityPlanBlend_Event", On_FertilityPlanBlend_Event);
            }
			base.SubscribeEvents();
		}
	}
}
