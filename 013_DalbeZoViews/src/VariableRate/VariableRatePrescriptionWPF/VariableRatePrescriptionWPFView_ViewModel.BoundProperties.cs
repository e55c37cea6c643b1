/*
 * Holds the bindable properties and commands that the variable-rate prescription screen reads and
 * writes. Most setters assign a backing field and raise PropertyChanged under the property's own
 * name. Setters for stored prescription values reload the shared prescription record, compare, and
 * save only when the stored value differs; the warnings text is saved through the field repository
 * instead. Operation and product slots 1 to 5 hand a zero-based index to shared helpers, and
 * several setters then call a validator method. PrescriptionType and IsFlatRate cascade the most,
 * changing derived flags, legends, NPKS visibility, zone data and averages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;

public partial class VariableRatePrescriptionWPFView_ViewModel : ViewModelBase, IValidationDataProvider
{
	#region Machine Controller Type
	/// <summary>
	/// Assigns the backing field first, then persists, notifies, validates and recomputes max
	/// polygons. Because the getter returns the field, anything that reads this property during
	/// validation or GetMaxPolygons already sees the new value.
	/// </summary>
	public string MachineControllerType
	{
		get { return machineControllerType; }
		set
		{
			machineControllerType = value;

			// The local name refers to the shared prescription field. It is reloaded and compared,
			// and Save runs only when the stored value differs, so setting the same value again
			// writes nothing.
			var prescriptionCurrentData = prescription;
			prescriptionCurrentData.Reload();
			if (prescriptionCurrentData.MachineControllerType != machineControllerType)
			{
				prescriptionCurrentData.MachineControllerType = machineControllerType;
				prescriptionCurrentData.Save();
			}

			RaisePropertyChanged("MachineControllerType");

			// Validation runs after the save and after the change notification, so it sees both
			// the stored value and the bound value already updated.
			_wpfViewValidator.ValidateMachineControllerType();

			// Runs last, after the new controller type is on both the backing field and the
			// record.
			GetMaxPolygons();
		}
	}
	#endregion Machine Controller Type

	#region Prescription FileName
	/// <summary>
	/// Alert-status setters only store the value and notify the view; nothing is persisted or
	/// validated here.
	/// </summary>
	public VariableRatePrescriptionValidator.ValidationAlertStatus PrescriptionFileNameAlertStatus
	{
		get { return _prescriptionFileNameAlertStatus; }
		set
		{
			_prescriptionFileNameAlertStatus = value;
			RaisePropertyChanged("PrescriptionFileNameAlertStatus");
		}
	}
	/// <summary>
	/// Uses the same reload, compare and save sequence as MachineControllerType, then validates,
	/// but does not recompute max polygons.
	/// </summary>
	public string PrescriptionFileName
	{
		get { return prescriptionFileName; }
		set
		{
			prescriptionFileName = value;

			var prescriptionCurrentData = prescription;
			prescriptionCurrentData.Reload();
			if (prescriptionCurrentData.PrescriptionFileName != prescriptionFileName)
			{
				prescriptionCurrentData.PrescriptionFileName = prescriptionFileName;
				prescriptionCurrentData.Save();
			}

			RaisePropertyChanged("PrescriptionFileName");

			_wpfViewValidator.ValidatePrescriptionFileName();
		}
	}
	#endregion Prescription FileName

	#region ModNames
	public VariableRatePrescriptionValidator.ValidationAlertStatus ModNamesAlertStatus
	{
		get { return _modNamesAlertStatus; }
		set
		{
			_modNamesAlertStatus = value;
			RaisePropertyChanged("ModNamesAlertStatus");
		}
	}
	/// <summary>
	/// Notification fires only when a whole new list is assigned. Adding to or removing from the
	/// existing List in place raises nothing, so bindings would not refresh.
	/// </summary>
	public List<string> ModNames
	{
		get { return _modNames; }
		set
		{
			_modNames = value;
			RaisePropertyChanged("ModNames");
		}
	}
	#endregion ModNames

	#region Variable Rate Prescription Warnings


	public VariableRatePrescriptionValidator.ValidationAlertStatus VRPrescriptionWarningsAlertStatus
	{
		get { return _vrPrescriptionWarningsAlertStatus; }
		set
		{
			_vrPrescriptionWarningsAlertStatus = value;
			RaisePropertyChanged("VRPrescriptionWarningsAlertStatus");
		}
	}

	/// <summary>
	/// Persists to the field record through _fieldRepository rather than to the prescription. There
	/// is no reload first, so the comparison is against the in-memory _field.
	/// </summary>
	public string VariableRatePrescriptionWarnings
	{
		get { return variableRatePrescriptionWarnings; }
		set
		{
			variableRatePrescriptionWarnings = value;

			if (_field.VRWarnings != variableRatePrescriptionWarnings)
			{
				_field.VRWarnings = variableRatePrescriptionWarnings;
				_fieldRepository.Save(_field);
			}

			RaisePropertyChanged("VariableRatePrescriptionWarnings");

			_wpfViewValidator.ValidateVrWarningsText();
		}
	}

	#endregion Variable Rate Prescription Warnings

	#region Operation1
	public bool Operation1ShowWarning
	{
		get { return _operation1ShowWarning; }
		set 
		{
			_operation1ShowWarning = value;
			RaisePropertyChanged("Operation1ShowWarning");
		}
	}
	/// <summary>
	/// Slot numbers are zero-based in the helpers: Operation1 passes 0 and Operation5 passes 4. The
	/// same mapping holds for the product and unit setters.
	/// </summary>
	public string Operation1
	{
		get { return operation1; }
		set
		{
			operation1 = value;

			SetOperationIfChanged(0, operation1);

			RaisePropertyChanged("Operation1");
		}
	}
	#endregion Operation1

	#region Operation Product 1
	/// <summary>
	/// Only stores and notifies. Unlike Operation1, nothing is persisted from this setter.
	/// </summary>
	public string OperationProduct1
	{
		get { return operationProduct1; }
		set
		{
			operationProduct1 = value;
			RaisePropertyChanged("OperationProduct1");
		}
	}
	#endregion Operation Product 1

	#region Product 1


	public VariableRatePrescriptionValidator.ValidationAlertStatus Product1AlertStatus
	{
		get { return _product1AlertStatus; }
		set
		{
			_product1AlertStatus = value;
			RaisePropertyChanged("Product1AlertStatus");
		}
	}

	/// <summary>
	/// SetProductIfChanged runs before the notification, so anything reacting to Product1 changing
	/// sees the persisted value.
	/// </summary>
	public string Product1
	{
		get { return product1; }
		set
		{
			product1 = value;

			SetProductIfChanged(0, product1);

			RaisePropertyChanged("Product1");
		}
	}
	/// <summary>
	/// Persists through SetProductUnitIfChanged with slot 0. The fungicide branch of
	/// PrescriptionType also assigns this property, which sends its default unit down the same
	/// path.
	/// </summary>
	public string Product1Unit
	{
		get { return product1unit; }
		set
		{
			product1unit = value;

			SetProductUnitIfChanged(0, product1unit);

			RaisePropertyChanged("Product1Unit");
		}
	}
	/// <summary>
	/// Product types are display-only here and are not persisted by this setter.
	/// </summary>
	public string Product1Type
	{
		get { return product1Type; }
		set
		{
			product1Type = value;
			RaisePropertyChanged("Product1Type");
		}
	}

	#endregion Product 1

	#region Operation2
	public bool Operation2ShowWarning
	{
		get { return _operation2ShowWarning; }
		set 
		{
			_operation2ShowWarning = value;
			RaisePropertyChanged("Operation2ShowWarning");
		}
	}
	/// <summary>
	/// Same pattern as Operation1, with slot index 1.
	/// </summary>
	public string Operation2
	{
		get { return operation2; }
		set
		{
			operation2 = value;

			SetOperationIfChanged(1, operation2);

			RaisePropertyChanged("Operation2");
		}
	}
	#endregion Operation2

	#region Operation Product 2
	public string OperationProduct2
	{
		get { return operationProduct2; }
		set
		{
			operationProduct2 = value;
			RaisePropertyChanged("OperationProduct2");
		}
	}
	#endregion Operation Product 2

	#region Product 2


	public VariableRatePrescriptionValidator.ValidationAlertStatus Product2AlertStatus
	{
		get { return _product2AlertStatus; }
		set
		{
			_product2AlertStatus = value;
			RaisePropertyChanged("Product2AlertStatus");
		}
	}

	/// <summary>
	/// Same pattern as Product1, with slot index 1.
	/// </summary>
	public string Product2
	{
		get { return product2; }
		set
		{
			product2 = value;

			SetProductIfChanged(1, product2);

			RaisePropertyChanged("Product2");
		}
	}
	public string Product2Unit
	{
		get { return product2unit; }
		set
		{
			product2unit = value;

			SetProductUnitIfChanged(1, product2unit);

			RaisePropertyChanged("Product2Unit");
		}
	}
	public string Product2Type
	{
		get { return product2Type; }
		set
		{
			product2Type = value;
			RaisePropertyChanged("Product2Type");
		}
	}

	#endregion Product 2

	#region Operation3
	public bool Operation3ShowWarning
	{
		get { return _operation3ShowWarning; }
		set 
		{
			_operation3ShowWarning = value;
			RaisePropertyChanged("Operation3ShowWarning");
		}
	}
	public string Operation3
	{
		get { return operation3; }
		set
		{
			operation3 = value;

			SetOperationIfChanged(2, operation3);

			RaisePropertyChanged("Operation3");
		}
	}
	#endregion Operation3

	#region Operation Product 3
	public string OperationProduct3
	{
		get { return operationProduct3; }
		set
		{
			operationProduct3 = value;
			RaisePropertyChanged("OperationProduct3");
		}
	}
	#endregion Operation Product 3

	#region Product 3


	public VariableRatePrescriptionValidator.ValidationAlertStatus Product3AlertStatus
	{
		get { return _product3AlertStatus; }
		set
		{
			_product3AlertStatus = value;
			RaisePropertyChanged("Product3AlertStatus");
		}
	}

	/// <summary>
	/// Same pattern as Product1, with slot index 2.
	/// </summary>
	public string Product3
	{
		get { return product3; }
		set
		{
			product3 = value;

			SetProductIfChanged(2, product3);

			RaisePropertyChanged("Product3");
		}
	}
	public string Product3Unit
	{
		get { return product3unit; }
		set
		{
			product3unit = value;

			SetProductUnitIfChanged(2, product3unit);

			RaisePropertyChanged("Product3Unit");
		}
	}
	public string Product3Type
	{
		get { return product3Type; }
		set
		{
			product3Type = value;
			RaisePropertyChanged("Product3Type");
		}
	}

	#endregion Product 3

	#region Operation4
	public bool Operation4ShowWarning
	{
		get { return _operation4ShowWarning; }
		set 
		{
			_operation4ShowWarning = value;
			RaisePropertyChanged("Operation4ShowWarning");
		}
	}
	public string Operation4
	{
		get { return operation4; }
		set
		{
			operation4 = value;

			SetOperationIfChanged(3, operation4);

			RaisePropertyChanged("Operation4");
		}
	}
	#endregion Operation4

	#region Operation Product 4
	public string OperationProduct4
	{
		get { return operationProduct4; }
		set
		{
			operationProduct4 = value;
			RaisePropertyChanged("OperationProduct4");
		}
	}
	#endregion Operation Product 4

	#region Product 4


	public VariableRatePrescriptionValidator.ValidationAlertStatus Product4AlertStatus
	{
		get { return _product4AlertStatus; }
		set
		{
			_product4AlertStatus = value;
			RaisePropertyChanged("Product4AlertStatus");
		}
	}
	/// <summary>
	/// Same pattern as Product1, with slot index 3.
	/// </summary>
	public string Product4
	{
		get { return product4; }
		set
		{
			product4 = value;

			SetProductIfChanged(3, product4);

			RaisePropertyChanged("Product4");
		}
	}
	public string Product4Unit
	{
		get { return product4unit; }
		set
		{
			product4unit = value;

			SetProductUnitIfChanged(3, product4unit);

			RaisePropertyChanged("Product4Unit");
		}
	}
	public string Product4Type
	{
		get { return product4Type; }
		set
		{
			product4Type = value;
			RaisePropertyChanged("Product4Type");
		}
	}

	#endregion Product 4

	#region Operation5
	public bool Operation5ShowWarning
	{
		get { return _operation5ShowWarning; }
		set 
		{
			_operation5ShowWarning = value;
			RaisePropertyChanged("Operation5ShowWarning");
		}
	}
	public string Operation5
	{
		get { return operation5; }
		set
		{
			operation5 = value;

			SetOperationIfChanged(4, operation5);

			RaisePropertyChanged("Operation5");
		}
	}
	#endregion Operation5

	#region Operation Product 5
	public string OperationProduct5
	{
		get { return operationProduct5; }
		set
		{
			operationProduct5 = value;
			RaisePropertyChanged("OperationProduct5");
		}
	}
	#endregion Operation Product 5

	#region Product 5


	public VariableRatePrescriptionValidator.ValidationAlertStatus Product5AlertStatus
	{
		get { return _product5AlertStatus; }
		set
		{
			_product5AlertStatus = value;
			RaisePropertyChanged("Product5AlertStatus");
		}
	}
	/// <summary>
	/// Same pattern as Product1, with slot index 4.
	/// </summary>
	public string Product5
	{
		get { return product5; }
		set
		{
			product5 = value;

			SetProductIfChanged(4, product5);

			RaisePropertyChanged("Product5");
		}
	}
	public string Product5Unit
	{
		get { return product5unit; }
		set
		{
			product5unit = value;

			SetProductUnitIfChanged(4, product5unit);

			RaisePropertyChanged("Product5Unit");
		}
	}
	public string Product5Type
	{
		get { return product5Type; }
		set
		{
			product5Type = value;
			RaisePropertyChanged("Product5Type");
		}
	}

	#endregion Product 5

	#region Totals and Averages

	/// <summary>
	/// Totals and averages are preformatted display strings. Their setters only store and notify;
	/// the values are computed elsewhere and assigned here.
	/// </summary>
	public string TotalAcres
	{
		get { return totalAcres; }
		set
		{
			totalAcres = value;
			RaisePropertyChanged("TotalAcres");
		}
	}

	#region Yield Goal Avg


	public string YieldGoalAvg
	{
		get { return yieldGoalAvg; }
		set
		{
			yieldGoalAvg = value;
			RaisePropertyChanged("YieldGoalAvg");
		}
	}

	#endregion Yield Goal Avg

	#region Product1Avg


	public string Product1Avg
	{
		get { return product1Avg; }
		set
		{
			product1Avg = value;
			RaisePropertyChanged("Product1Avg");
		}
	}

	#endregion Product1Avg

	#region Product2Avg


	public string Product2Avg
	{
		get { return product2Avg; }
		set
		{
			product2Avg = value;
			RaisePropertyChanged("Product2Avg");
		}
	}

	#endregion Product2Avg

	#region Product3Avg


	public string Product3Avg
	{
		get { return product3Avg; }
		set
		{
			product3Avg = value;
			RaisePropertyChanged("Product3Avg");
		}
	}

	#endregion Product3Avg

	#region Product4Avg


	public string Product4Avg
	{
		get { return product4Avg; }
		set
		{
			product4Avg = value;
			RaisePropertyChanged("Product4Avg");
		}
	}

	#endregion Product4Avg

	#region Product5Avg


	public string Product5Avg
	{
		get { return product5Avg; }
		set
		{
			product5Avg = value;
			RaisePropertyChanged("Product5Avg");
		}
	}

	#endregion Product5Avg

	#region Layer1NPKSAvg


	/// <summary>
	/// The five layer NPKS averages and the two totals follow the same store-and-notify pattern,
	/// with no persistence.
	/// </summary>
	public string Layer1NPKSAvg
	{
		get { return _layer1NPKSAvg; }
		set
		{
			_layer1NPKSAvg = value;
			RaisePropertyChanged("Layer1NPKSAvg");
		}
	}

	#endregion Layer1NPKSAvg

	#region Layer2NPKSAvg


	public string Layer2NPKSAvg
	{
		get { return _layer2NPKSAvg; }
		set
		{
			_layer2NPKSAvg = value;
			RaisePropertyChanged("Layer2NPKSAvg");
		}
	}

	#endregion Layer2NPKSAvg

	#region Layer3NPKSAvg


	public string Layer3NPKSAvg
	{
		get { return _layer3NPKSAvg; }
		set
		{
			_layer3NPKSAvg = value;
			RaisePropertyChanged("Layer3NPKSAvg");
		}
	}

	#endregion Layer3NPKSAvg

	#region Layer4NPKSAvg


	public string Layer4NPKSAvg
	{
		get { return _layer4NPKSAvg; }
		set
		{
			_layer4NPKSAvg = value;
			RaisePropertyChanged("Layer4NPKSAvg");
		}
	}

	#endregion Layer4NPKSAvg

	#region Layer5NPKSAvg


	public string Layer5NPKSAvg
	{
		get { return _layer5NPKSAvg; }
		set
		{
			_layer5NPKSAvg = value;
			RaisePropertyChanged("Layer5NPKSAvg");
		}
	}

	#endregion Layer5NPKSAvg

	#region TotalNPKSAvg


	public string TotalNPKSAvg
	{
		get { return _totalNPKSAvg; }
		set
		{
			_totalNPKSAvg = value;
			RaisePropertyChanged("TotalNPKSAvg");
		}
	}
	#endregion TotalNPKSAvg

	#region TotalNPKS for Year


	public string TotalNPKSYearAvg
	{
		get { return _totalNPKSYearAvg; }
		set
		{
			_totalNPKSYearAvg = value;
			RaisePropertyChanged("TotalNPKSYearAvg");
		}
	}

	#endregion TotalNPKS for Year

	public bool MaxPolygonsVisible
	{
		get { return maxPolygonsVisible; }
		set
		{
			maxPolygonsVisible = value;
			RaisePropertyChanged("MaxPolygonsVisible");
		}
	}

	/// <summary>
	/// Visibility is derived on every assignment. Setting "" hides the field; any other string, for
	/// example "12", makes MaxPolygonsVisible true and raises its own notification.
	/// </summary>
	public string MaxPolygons
	{
		get { return maxPolygons; }
		set
		{
			maxPolygons = value;
			RaisePropertyChanged("MaxPolygons");

			// Only show if there is something, keeps the field normal on status bar when no polygon issues
			MaxPolygonsVisible = maxPolygons != "";
		}
	}

	#region ShowNPKS


	public bool ShowNPKS
	{
		get { return showNPKS; }
		set
		{
			showNPKS = value;
			RaisePropertyChanged("ShowNPKS");
		}
	}

	#endregion ShowNPKS

	#region IncludeInNPKSTotalForYear


	/// <summary>
	/// Only stores and notifies; nothing in this setter writes the flag to the prescription.
	/// </summary>
	public bool IncludeInNPKSTotalForYear
	{
		get { return includeInNPKSTotalForYear; }
		set
		{
			includeInNPKSTotalForYear = value;
			RaisePropertyChanged("IncludeInNPKSTotalForYear");
		}
	}

	#endregion IncludeInNPKSTotalForYear

	#region Search Operation Products


	/// <summary>
	/// Each assignment re-runs FilterOperationProducts, including the empty string set by
	/// ClearSearchTextCommand.
	/// </summary>
	public string SearchText
	{
		get { return searchText; }
		set
		{
			searchText = value;
			RaisePropertyChanged("SearchText");

			FilterOperationProducts();
		}
	}

	#endregion Search Operation Products

	#region Operation Product Popup Commands

	/// <summary>
	/// The Opened commands only record which layer (1 to 5) the popup belongs to and do not change
	/// its visibility. A new DelegateCommand is built on every read of the getter.
	/// </summary>
	public ICommand OperationProduct1OpenedCommand
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				OperationProductPopupLayerNumber = 1;
			});
		}
	}
	public ICommand OperationProduct2OpenedCommand
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				OperationProductPopupLayerNumber = 2;
			});
		}
	}
	public ICommand OperationProduct3OpenedCommand
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				OperationProductPopupLayerNumber = 3;
			});
		}
	}
	public ICommand OperationProduct4OpenedCommand
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				OperationProductPopupLayerNumber = 4;
			});
		}
	}
	public ICommand OperationProduct5OpenedCommand
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				OperationProductPopupLayerNumber = 5;
			});
		}
	}
	/// <summary>
	/// Toggles the popup, so a second invocation hides it again. The layer number is still set to 1
	/// on both calls.
	/// </summary>
	public ICommand OperationProduct1Command
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				ShowOperationProductPopup = !ShowOperationProductPopup;
				OperationProductPopupLayerNumber = 1;
			});
		}
	}
	public ICommand OperationProduct2Command
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				ShowOperationProductPopup = !ShowOperationProductPopup;
                OperationProductPopupLayerNumber = 2;
			});
		}
	}
	public ICommand OperationProduct3Command
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				ShowOperationProductPopup = !ShowOperationProductPopup;
                OperationProductPopupLayerNumber = 3;
			});
		}
	}
	#endregion Operation Product Popup Commands

    #region EnableNPKSCalculator

	public bool EnableNPKSCalculator
	{
		get { return enableNPKSCalculator; }
		set
		{
			enableNPKSCalculator = value;
			RaisePropertyChanged("EnableNPKSCalculator");
		}
	}

    #endregion EnableNPKSCalculator 

    #region ShowYearlyNPKSPopupCommand

    /// <summary>
    /// Rebuilds the yearly list from scratch. It clears the list, fetches the field's prescriptions
    /// for the current crop planting, adds one child view model per prescription, and only then
    /// shows the popup, so the popup never opens on a partly filled list.
    /// </summary>
    public ICommand ShowYearlyNPKSPopupCommand
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				ViewModelBase_Manager.ClearBindingList(YearlyNPKSPrescriptions);

				var varRatePrescriptions = FieldManager.VariableRatePrescriptions(_field, prescription.CropPlantingID);
				foreach (var varRatePrescription in varRatePrescriptions)
				{
					// Each child view model is resolved from the service provider.
					// GetRequiredService throws if the type is not registered.
					var yearlyNPKSPrescription_ViewModel =
						_serviceProvider
							.GetRequiredService<VariableRatePrescriptionWPFView_YearlyNPKSPrescription_ViewModel>();

				
					// TryParse writes 0 on failure. For example, a CropYear of "abc" or "" passes
					// year 0 to every child. The parse repeats on each iteration but always yields
					// the same result.
					int year = 0;
					int.TryParse(CropYear, out year);


					yearlyNPKSPrescription_ViewModel
						.SetVariableRatePrescription(_farm, _field, varRatePrescription, year);

					YearlyNPKSPrescriptions.Add(yearlyNPKSPrescription_ViewModel);

				}

				// Set only after the loop, so an empty result still opens the popup, with no rows.
				ShowYearlyNPKSPopup = true;
			});
		}
	}

	/// <summary>
	/// Hides the popup before clearing the list, the reverse of the order used to open it.
	/// </summary>
	public ICommand CloseYearlyNPKSPopupCommand
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				ShowYearlyNPKSPopup = false;
				ViewModelBase_Manager.ClearBindingList(YearlyNPKSPrescriptions);
			});
		}
	}
	public ICommand ClearSearchTextCommand
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				this.SearchText = "";
			});
		}
	}

	#endregion ShowYearlyNPKSPopupCommand

	#endregion Totals and Averages

	#region Notes

	public VariableRatePrescriptionValidator.ValidationAlertStatus NotesAlertStatus
	{
		get { return _notesAlertStatus; }
		set
		{
			_notesAlertStatus = value;
			RaisePropertyChanged("NotesAlertStatus");
		}
	}

	/// <summary>
	/// Uses the reload, compare and save sequence, then validates. This setter raises no
	/// PropertyChanged for Notes.
	/// </summary>
	public string Notes
	{
		get { return notes; }
		set
		{
			notes = value;

			var prescriptionCurrentData = prescription;
			prescriptionCurrentData.Reload();
			if (prescriptionCurrentData.Notes != notes)
			{
				prescriptionCurrentData.Notes = notes;
				prescriptionCurrentData.Save();
			}

			_wpfViewValidator.ValidateNotes();
		}
	}

	#endregion Notes

	#region VR Map Image and Legend

	public string VRMapImagePath
	{
		get { return vrMapImagePath; }
		set
		{
			vrMapImagePath = value;
			RaisePropertyChanged("VRMapImagePath");
		}
	}
	/// <summary>
	/// The name is used exactly as spelled; any reference to it must match.
	/// </summary>
	FileReference SelectedMapFileFeference { get; set; }

	#region VR Map Image 2

	public string VRMapImagePath2
	{
		get { return vrMapImagePath2; }
		set
		{
			vrMapImagePath2 = value;
			RaisePropertyChanged("VRMapImagePath2");
		}
	}

	public string LegendImagePath1
	{
		get { return legendImagePath1; }
		set
		{
			legendImagePath1 = value;
			RaisePropertyChanged("LegendImagePath1");
		}
	}

	#region Map2Name


	/// <summary>
	/// Unlike the other persisted setters, this one notifies before reloading and saving the
	/// record.
	/// </summary>
	public string Map2Name
	{
		get { return _map2Name; }
		set
		{
			_map2Name = value;
			RaisePropertyChanged("Map2Name");

			var prescriptionCurrentData = prescription;
			prescriptionCurrentData.Reload();
			if (prescriptionCurrentData.Map2Name != _map2Name)
			{
				prescriptionCurrentData.Map2Name = _map2Name;
				prescriptionCurrentData.Save();
			}
		}
	}

	#endregion Map2Name

	#endregion

	#endregion

	#region Extras

	#region EffectType and MapType

	/// <summary>
	/// An empty stored string stands for "VR Seed and Fertilizer". The getter maps "" to that label
	/// and the setter maps the label back to "". For example, setting "VR Fungicide - Imagery"
	/// stores it as is, resets NPKSTotalsCropYear to 0, sets the "Imagery 10 Zone" legend, hides
	/// NPKS and fills a blank Product1Unit. Setting "VR Seed and Fertilizer" stores "" and leaves
	/// NPKSTotalsCropYear untouched.
	/// </summary>
	public string PrescriptionType
	{
		get
		{
			if (prescriptionType == "")
			{
				return "VR Seed and Fertilizer";
			}

			return prescriptionType;
		}
		set
		{
			if (value == "VR Seed and Fertilizer")
			{
				prescriptionType = "";
			}
			else
			{
				prescriptionType = value;

				NPKSTotalsCropYear = 0;
			}
				
			// The Is... flags and IsLegendVisible are computed from prescriptionType and have no
			// setters of their own, so they must be announced here or their bindings stay stale.
			RaisePropertyChanged("PrescriptionType");
			RaisePropertyChanged("IsStandardPrescription");
			RaisePropertyChanged("IsFungicidePrescription");
			RaisePropertyChanged("IsFungicideSwatMapsPrescription");
			RaisePropertyChanged("IsFungicideImageryPrescription");
			RaisePropertyChanged("IsElnoRexPrescription");
			RaisePropertyChanged("IsLegendVisible");

			var prescriptionCurrentData = prescription;
			prescriptionCurrentData.Reload();
			if (prescriptionCurrentData.PrescriptionType != prescriptionType)
			{
				prescriptionCurrentData.PrescriptionType = prescriptionType;
				prescriptionCurrentData.Save();
			}

			// The legend is chosen by exact type name. Types that match none of these branches,
			// including the standard type, leave the current legend unchanged.
			if (prescriptionType == "VR Fungicide - SWAT MAPS")
			{
				SetLegend("Standard 10 Zone", Guid.Empty);
			}
			else if (prescriptionType == "VR Fungicide - Imagery")
			{
				SetLegend("Imagery 10 Zone", Guid.Empty);
			}
			else if (prescriptionType == "VR Fungicide - SWAT CAM")
			{
				SetLegend("ElnoRex 10 Zone", Guid.Empty);
			}

			// Hide NPKS for Fungicide
			if (prescriptionType.StartsWith("VR Fungicide"))
			{
				ShowNPKS = false;

				// The default unit applies only when the unit is blank, so a unit already chosen
				// is kept. Assigning through the property persists it to slot 0.
				if (Product1Unit == "")
				{
					Product1Unit = "gal/acre";
				}
			}

		}
	}
	/// <summary>
	/// Accepts both the empty stored form and the full label, so a record holding either one counts
	/// as standard.
	/// </summary>
	public bool IsStandardPrescription
	{
		get => prescriptionType == "" || prescriptionType == "VR Seed and Fertilizer";
	}
	#endregion EffectType and MapType

	#region Flat Rate / Variable Rate
	
	/// <summary>
	/// An equal value returns early, which skips the reload, save and zone reload. Turning flat
	/// rate on copies zone 1's values into every zone. Turning it off copies nothing back, so the
	/// zones keep the copied values.
	/// </summary>
	public bool IsFlatRate
	{
		get => _isFlatRate;

		set
		{
			if (_isFlatRate == value) return;

			_isFlatRate = value;

			prescription.Reload();

			// The explicit cast throws InvalidCastException if ToData returns a different data
			// type.
			var data = (VariableRatePrescription_Data_V1)prescription.ToData();

			data.IsFlatRate = value;

			if (value)
			{
				data.CopyZone1ToAllZones();
			}
			
			VariableRatePrescription_Manager.SetPrescriptionData(prescription, data);

			// The save happens before LoadZones and RefreshAverages, so both work from the
			// rewritten data.
			prescription.Save(SourceScreen);

			LoadZones();
			RefreshAverages(data);

			RaisePropertyChanged(nameof(IsFlatRate));
			RaisePropertyChanged(nameof(IsVariableRate));
			RaisePropertyChanged(nameof(DisplayZones));
			RaisePropertyChanged(nameof(IsLegendVisible));
		}
	}

	public bool IsVariableRate => !_isFlatRate;

	public bool IsLegendVisible => this.IsStandardPrescription && !this._isFlatRate;

	/// <summary>
	/// In flat rate this returns a new single-item list holding only the first zone, rebuilt on
	/// each read. If Zones is empty, Zones itself is returned even when flat rate is on.
	/// </summary>
	public IEnumerable<VariableRatePrescriptionWPFView_Zone_ViewModel> DisplayZones
	{
		get
		{
			if (_isFlatRate && Zones.Any())
			{
				return new BindingList<VariableRatePrescriptionWPFView_Zone_ViewModel>()
				{
					Zones.First()
				};
			}
			return Zones;
		}
	}

	/// <summary>
	/// The command is cached with ??=, so reads return the same instance, unlike the getters above
	/// that build a new command each time. It does nothing if flat rate is already on, and changes
	/// mode only when the user answers Yes.
	/// </summary>
	public ICommand SetFlatRateCommand => _setFlatRateCommand ??= new DelegateCommand(async () =>
	{
		if (this.IsFlatRate)
		{
			return;
		}

		var result =
			MessageBox.Show(
				"Switching to Flat Rate will clear Variable Rate recommendations. Do you want to continue?",
				"Switch to Flat Rate", MessageBoxButton.YesNo, MessageBoxImage.Warning);

		if (result == MessageBoxResult.Yes)
		{
			this.IsFlatRate = true;
		}
	});

	/// <summary>
	/// Mirrors SetFlatRateCommand. Switching back does not bring back earlier per-zone rates; it
	/// only clears the flag.
	/// </summary>
	public ICommand SetVariableRateCommand => _setVariableRateCommand ??= new DelegateCommand(async () =>
	{
		if (!this.IsFlatRate)
		{
			return;
		}

		var result =
			MessageBox.Show(
				"Switching to Variable Rate will apply rates across multiple zones. Do you want to continue?",
				"Switch to Variable Rate", MessageBoxButton.YesNo, MessageBoxImage.Warning);

		if (result == MessageBoxResult.Yes)
		{
			this.IsFlatRate = false;
		}
	});

	#endregion Flat Rate / Variable Rate
	
	#region FungicidePrescription and SWAT MAPS/Imagery

	/// <summary>
	/// Matches by prefix, so all three fungicide variants count, as does any other type starting
	/// with "VR Fungicide". The same test hides NPKS in the PrescriptionType setter.
	/// </summary>
	public bool IsFungicidePrescription
	{
		get => prescriptionType.StartsWith("VR Fungicide");
	}

	public bool IsFungicideSwatMapsPrescription
	{
		get => prescriptionType == "VR Fungicide - SWAT MAPS";
	}

	public bool IsFungicideImageryPrescription
	{
		get => prescriptionType == "VR Fungicide - Imagery";
	}

	/// <summary>
	/// This is the "SWAT CAM" type, the one that gets the "ElnoRex 10 Zone" legend in the
	/// PrescriptionType setter.
	/// </summary>
	public bool IsElnoRexPrescription
	{
		get => prescriptionType == "VR Fungicide - SWAT CAM";
	}

	#endregion FungicidePrescription and SWAT MAPS/Imagery

	#region LegendName

	public string LegendName
	{
		get { return legendName; }
		set
		{
			legendName = value;
			RaisePropertyChanged("LegendName");
		}
	}

	#endregion LegendName

	#region Job Information

	/// <summary>
	/// The job properties only store and notify, for display.
	/// </summary>
	public bool OnJob
	{
		get { return onJob; }
		set
		{
			onJob = value;
			RaisePropertyChanged("OnJob");
		}
	}

	public string JobDate
	{
		get { return jobDate; }
		set
		{
			jobDate = value;
			RaisePropertyChanged("JobDate");
		}
	}

	public string JobCreatedBy
	{
		get { return jobCreatedBy; }
		set
		{
			jobCreatedBy = value;
			RaisePropertyChanged("JobCreatedBy");
		}
	}

	public string JobType
	{
		get { return jobType; }
		set
		{
			jobType = value;
			RaisePropertyChanged("JobType");
		}
	}

	public bool CropPlantingDeleted
	{
		get { return cropPlantingDeleted; }
		set
		{
			cropPlantingDeleted = value;
			RaisePropertyChanged("CropPlantingDeleted");
		}
	}

	#endregion Job Information

	#region Combo Box Commands

	/// <summary>
	/// Only UnLinkedComboBoxTextViewModel items are applied; any other item, or null, is ignored
	/// because the type test fails. The text is assigned through Operation1, so slot 0 is persisted
	/// by its setter.
	/// </summary>
	public RelayCommand<ViewModelBaseWPF> SelectOperation1Command
	{
		get
		{
			return new RelayCommand<ViewModelBaseWPF>(async (ViewModelBaseWPF viewModelBase) =>
			{
				if (viewModelBase is UnLinkedComboBoxTextViewModel)
				{
					var item = viewModelBase as UnLinkedComboBoxTextViewModel;

					Operation1 = item.Text;
				}
			});
		}
	}
	public RelayCommand<ViewModelBaseWPF> SelectOperation2Command
	{
		get
		{
			return new RelayCommand<ViewModelBaseWPF>(async (ViewModelBaseWPF viewModelBase) =>
			{
				if (viewModelBase is UnLinkedComboBoxTextViewModel)
				{
					var item = viewModelBase as UnLinkedComboBoxTextViewModel;

					Operation2 = item.Text;
				}
			});
		}
	}
	public RelayCommand<ViewModelBaseWPF> SelectOperation3Command
	{
		get
		{
			return new RelayCommand<ViewModelBaseWPF>(async (ViewModelBaseWPF viewModelBase) =>
			{
				if (viewModelBase is UnLinkedComboBoxTextViewModel)
				{
					var item = viewModelBase as UnLinkedComboBoxTextViewModel;

					Operation3 = item.Text;
				}
			});
		}
	}
	public RelayCommand<ViewModelBaseWPF> SelectOperation4Command
	{
		get
		{
			return new RelayCommand<ViewModelBaseWPF>(async (ViewModelBaseWPF viewModelBase) =>
			{
				if (viewModelBase is UnLinkedComboBoxTextViewModel)
				{
					var item = viewModelBase as UnLinkedComboBoxTextViewModel;

					Operation4 = item.Text;
				}
			});
		}
	}
	public RelayCommand<ViewModelBaseWPF> SelectOperation5Command
	{
		get
		{
			return new RelayCommand<ViewModelBaseWPF>(async (ViewModelBaseWPF viewModelBase) =>
			{
				if (viewModelBase is UnLinkedComboBoxTextViewModel)
				{
					var item = viewModelBase as UnLinkedComboBoxTextViewModel;

					Operation5 = item.Text;
				}
			});
		}
	}
	/// <summary>
	/// Assigning through MachineControllerType runs that setter's full sequence: save if changed,
	/// notify, validate, and recompute max polygons.
	/// </summary>
	public RelayCommand<ViewModelBaseWPF> SelectMachineControllerCommand
	{
		get
		{
			return new RelayCommand<ViewModelBaseWPF>(async (ViewModelBaseWPF viewModelBase) =>
			{
				if (viewModelBase is UnLinkedComboBoxTextViewModel)
				{
					var item = viewModelBase as UnLinkedComboBoxTextViewModel;

					MachineControllerType = item.Text;
				}
			});
		}
	}
	#endregion Combo Box Commands

	#endregion Extras
}
