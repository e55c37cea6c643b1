/*
 * The view control loads its XAML, makes sure the accent colour is initialized and applies the
 * current theme. The row view model stands for one prescription on a variable-rate map report. It
 * is constructed with only a tab navigator, and SetPrescriptionDetailReport must run before its
 * other members are used, because most fields are null until then. ValidatePrescriptionsRows works
 * out the exported, historical and file-sync status and, through a validator service taken from
 * the stored service provider, the error and caution messages. Those flags decide whether the row
 * may be checked: a row with errors is locked unless it is exported, historical or not
 * file-synced. RefreshReportPrescription reloads the records and runs the setup again, and
 * CompareTo orders rows by their stored sort order.
 */
using CropRecordsWPF.Helper;
#nullable enable
using DalbeZo.Helper;
using DalbeZo.Helper.VariableRate;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using DynamicData;
using NLog;
using ReactiveUI;
using Sentry;
using SkiaSharp;
using JalmeDor.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using ApplicationThemeManager = Wpf.Ui.Appearance.ApplicationThemeManager;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF
{
	/// <summary>
	/// Interaction logic for VariableRateMapReport_PrescriptionRow_View.xaml
	/// </summary>
	public partial class VariableRateMapReport_PrescriptionRow_View : UserControl
	{
		public VariableRateMapReport_PrescriptionRow_View()
		{
			this.InitializeComponent();
			InterfaceColourHelper.EnsureAccentColorInitialized();
			ApplicationThemeManager.Apply(this);
		}
	}

	[SRDITransient]
	public class VariableRateMapReport_PrescriptionRow_ViewModel : ViewModelBase,
		IComparable<VariableRateMapReport_PrescriptionRow_ViewModel>
	{
		#region local variables

		#region Defines
		public delegate void CheckBoxValueChangedHandler(object sender, EventArgs e);
		#endregion

		#region NonPropVariables

		/// <summary>
		/// Used only by ViewPrescriptionCommand to open this row's prescription in a tab.
		/// </summary>
		private VariableRatePrescriptionWPFView_TabNavigator _prescriptionTabNavigator;

		/// <summary>
		/// Copied from the report prescription's SortOrder in SetPrescriptionDetailReport;
		/// CompareTo sorts on it.
		/// </summary>
		private long _sortOrder;

		private VariableRateMapReport _variableRateMapReport = null!;

		private Farm_Desktop _farm = null!;

		private ClientDeviceUser _clientDeviceUser = null!;

		private IServiceProvider _serviceProvider = null!;

		#endregion

		#region PublicVariables

		public VariableRateMapReportPrescription VRMapReportPrescription = null!;
		/// <summary>
		/// Starts as true, so a row counts as synced, and therefore not print-only, until
		/// ValidatePrescriptionsRows checks the field folder.
		/// </summary>
		private bool _isFileSynced = true;
		private bool _hasBeenSwatMapped = true;
		private bool _isExported = false;
		private bool _isHistorical = false;
		private bool _hasErrors;
		private bool _hasCaution;
		/// <summary>
		/// Written only by the HasErrors setter. It starts false, so IsCheckboxEnabled is false
		/// until HasErrors is assigned or a print-only condition holds.
		/// </summary>
		private bool _checkboxEnabled;
		private string _errorMessage = "";
		private string _cautionMessage = string.Empty;
		# endregion

		# region Properties

		#region PrivateProperties

		private VariableRatePrescription _prescription = null!;

		private VariableRatePrescription_Data_V1? _prescriptionData;

		private Guid _vrMapReportPrescriptionId;

		private Guid _vrRatePrescriptionId;

		private bool _rxExportEnabled;

		private IFieldProperties _field = null!;

		private string _fieldName = null!;
		private string _cropName = null!;
		private string _vrWarnings = null!;

		private BindingList<VRMRProduct> _rxLayers = new BindingList<VRMRProduct>();

		private string? _prescriptionDate;
		private bool _isChecked;
		private bool _isGrouped = false;
		#endregion

		#endregion

		# endregion

		#region Constructor(s)

		public VariableRateMapReport_PrescriptionRow_ViewModel(
			VariableRatePrescriptionWPFView_TabNavigator variableRatePrescriptionWPFViewTabNavigator)
		{
			this._prescriptionTabNavigator = variableRatePrescriptionWPFViewTabNavigator;
		}


		#endregion

		#region LocalProperties
		public event CheckBoxValueChangedHandler? CheckBoxValueChanged;
		/// <summary>
		/// The setter raises only its own name. Bindings to IsCheckboxEnabled see the new sync
		/// state when a later HasErrors, IsExported or IsHistorical assignment raises it, as
		/// ValidatePrescriptionsRows does.
		/// </summary>
		public bool IsFiledSynced
		{
			get => _isFileSynced;
			set
			{
				_isFileSynced = value;
				RaisePropertyChanged(nameof(IsFiledSynced));
			}
		}
		public bool HasBeenSwatMapped
		{
			get => _hasBeenSwatMapped;
			set
			{
				_hasBeenSwatMapped = value;
				RaisePropertyChanged(nameof(HasBeenSwatMapped));
			}
		}
		/// <summary>
		/// Also raises the derived properties that read _isExported, so the checkbox state and the
		/// error text update with it.
		/// </summary>
		public bool IsExported
		{
			get => _isExported;
			set
			{
				_isExported = value;
				RaisePropertyChanged(nameof(IsExported));
				RaisePropertyChanged(nameof(IsCheckboxEnabled));
				RaisePropertyChanged(nameof(DisplayErrorMessage));
			}
		}
		public bool IsHistorical
		{
			get => _isHistorical;
			set
			{
				_isHistorical = value;
				RaisePropertyChanged(nameof(IsHistorical));
				RaisePropertyChanged(nameof(IsCheckboxEnabled));
				RaisePropertyChanged(nameof(DisplayErrorMessage));
			}
		}
		public bool HasErrors
		{
			get => _hasErrors;
			set
			{
				_hasErrors = value;
				// This is the only place the checkbox flag is set: the row is enabled exactly when
				// it has no errors.
				this._checkboxEnabled = !_hasErrors;
				RaisePropertyChanged(nameof(HasErrors));
				RaisePropertyChanged(nameof(IsCheckboxEnabled));
			}
		}

		public bool HasCaution
		{
			get => _hasCaution;
			set
			{
				_hasCaution = value;
				RaisePropertyChanged(nameof(HasCaution));
			}
		}

		/// <summary>
		/// For example, an exported row with errors gives true, so the row can still be checked and
		/// printed.
		/// </summary>
		public bool IsPrintOnlyAllowed => _isExported || _isHistorical || !_isFileSynced;

		/// <summary>
		/// For example, HasErrors true on a synced, current, unexported row gives false || false,
		/// so the checkbox is disabled.
		/// </summary>
		public bool IsCheckboxEnabled => (_checkboxEnabled || IsPrintOnlyAllowed);

		public string ErrorMessage
		{
			get => _errorMessage;
			set
			{
				_errorMessage = value;
				RaisePropertyChanged(nameof(ErrorMessage));
			}
		}

		public string CautionMessage
		{
			get => _cautionMessage;
			set
			{
				_cautionMessage = value;
				RaisePropertyChanged(nameof(CautionMessage));
			}
		}

		/// <summary>
		/// A prefix is added only when errors exist and the row is exported or historical, and
		/// exported is checked first. Errors on an unsynced row return the plain message.
		/// </summary>
		public string? DisplayErrorMessage
		{
			get
			{
				if (!_hasErrors)
				{
					return ErrorMessage;
				}

				if (_isExported)
				{
					return "Errors Present, Exported - Only Printing Allowed\n" + ErrorMessage;
				}

				if (_isHistorical)
				{
					return "Errors Present, Historical Prescription - Only Printing Allowed\n" + ErrorMessage;
				}

				return ErrorMessage;
			}
		}

		public VariableRatePrescription Prescription
		{
			get => _prescription;
			set
			{
				this._prescription = value;
				RaisePropertyChanged(nameof(Prescription));
				RaisePropertyChanged(nameof(PrescriptionFileName));
			}
		}

		/// <summary>
		/// Read from Prescription on every get, so Prescription must already be set when this is
		/// bound.
		/// </summary>
		public string? PrescriptionFileName => Prescription.PrescriptionFileName;

		public VariableRatePrescription_Data_V1? PrescriptionData
		{
			get => _prescriptionData;
			set
			{
				_prescriptionData = value;
				RaisePropertyChanged(nameof(PrescriptionData));
			}
		}

		public Guid VRMapReportPrecriptionID
		{
			get => _vrMapReportPrescriptionId;
			set
			{
				_vrMapReportPrescriptionId = value;
				RaisePropertyChanged(nameof(VRMapReportPrecriptionID));
			}
		}

		/// <summary>
		/// The base ID is the report-prescription id, not the variable-rate prescription id.
		/// </summary>
		public override Guid ID => _vrMapReportPrescriptionId;

		public Guid VRRatePrecriptionID
		{
			get => _vrRatePrescriptionId;
			set
			{
				_vrRatePrescriptionId = value;
				RaisePropertyChanged(nameof(VRRatePrecriptionID));
			}
		}

		public bool RxExportEnabled
		{
			get => _rxExportEnabled;
			set
			{
				_rxExportEnabled = value;
				RaisePropertyChanged(nameof(RxExportEnabled));
			}
		}

		public IFieldProperties Field
		{
			get => _field;
			set
			{
				_field = value;
				RaisePropertyChanged(nameof(Field));
			}
		}

		public string FieldName
		{
			get => _fieldName;
			set
			{
				_fieldName = value;
				RaisePropertyChanged(nameof(FieldName));
			}
		}

		public string CropName
		{
			get => _cropName;
			set
			{
				_cropName = value;
				RaisePropertyChanged(nameof(CropName));
			}
		}

		public string VrWarnings
		{
			get => _vrWarnings;
			set
			{
				_vrWarnings = value;
				RaisePropertyChanged(nameof(VrWarnings));
			}
		}

		public BindingList<VRMRProduct> RxLayers
		{
			get => _rxLayers;
			set
			{
				_rxLayers = value;
				RaisePropertyChanged(nameof(RxLayers));
			}
		}

		public string? PrescriptionDate
		{
			get => _prescriptionDate;
			set
			{
				_prescriptionDate = value;
				RaisePropertyChanged(nameof(PrescriptionDate));
			}
		}

		public bool IsChecked
		{
			get => _isChecked;

			set
			{
				if (_isChecked == value) return;
				// With errors and no print-only condition, the flag is forced to false and the
				// method returns without raising the event or PropertyChanged.
				if (_hasErrors && !IsPrintOnlyAllowed)
				{
					_isChecked = false;
					return;
				}

				_isChecked = value;

				CheckBoxValueChanged?.Invoke(this, EventArgs.Empty);

				RaisePropertyChanged(nameof(IsChecked));
			}
		}

		public bool IsGrouped
		{
			get => _isGrouped;

			set
			{
				if (_isGrouped == value) return;
				_isGrouped = value;
				RaisePropertyChanged(nameof(IsGrouped));
			}
		}
		#endregion

		#region Command Buttons
		public ICommand DeleteButtonPressed
		{
			get
			{
				return new DelegateCommand(async () =>
					{
						// SourceScreen comes from the base class. Only the record is deleted here;
						// this row does not remove itself from any list.
						if (MessageBox.Show("Are you sure you want to delete the prescription for field: " +
						                    FieldName + "?",
							    "Confirm Delete!", MessageBoxButton.YesNo)
						    == MessageBoxResult.Yes)
						{
							VRMapReportPrescription.Delete(SourceScreen);
						}
					});
			}
		}

		/// <summary>
		/// Uses the farm and Prescription stored by SetPrescriptionDetailReport and opens the
		/// prescription in the base class's TabbedView.
		/// </summary>
		public ICommand ViewPrescriptionCommand => new DelegateCommand(async () =>
		{
			await _prescriptionTabNavigator.DisplayVariableRatePrescriptionWPF(this.TabbedView, _farm, Prescription);
		});
		#endregion

		#region overrides

		public override void Refresh()
		{
			RefreshReportPrescription();
		}
		#endregion

		#region helpers

		/// <summary>
		/// Fills every field the other members rely on, so it must run before validation, the
		/// commands or RefreshReportPrescription. It also runs on each refresh, which is why the
		/// existing layers' Interpolated flags are carried over.
		/// </summary>
		public void SetPrescriptionDetailReport(VariableRateMapReport variableRateMapReport,
			ClientDeviceUser clientDeviceUser, Farm_Desktop farm1,
			VariableRateMapReportPrescription vrmapreportprescription, bool rxExportEnabled,
			IServiceProvider serviceProvider)
		{
			_variableRateMapReport = variableRateMapReport;
			RxExportEnabled = rxExportEnabled;
			_farm = farm1;
			VRMapReportPrescription = vrmapreportprescription;
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
			_sortOrder = vrmapreportprescription.SortOrder;
			VRMapReportPrecriptionID = vrmapreportprescription.VariableRateMapReportPrescriptionID;
			// Assigned through the backing field, so PropertyChanged is not raised for
			// Prescription or PrescriptionFileName here.
			_prescription = vrmapreportprescription.VariableRatePrescription;
			// An explicit cast: a null ToData result leaves PrescriptionData null, which
			// validation reports as an error, while a data object of another type throws.
			_prescriptionData = (VariableRatePrescription_Data_V1)_prescription.ToData();
			VRRatePrecriptionID = _prescription.VariableRatePrescriptionID;
			var cropPlanting = _prescription.CropPlanting;
			Field = cropPlanting.Field;
			FieldName = cropPlanting.Field.FieldName;
			CropName = cropPlanting.CropsAndVarietiesPlantedString();
			PrescriptionDate = _prescription.PrescriptionDate.ToLocalTime().ToLongDateString();
			VrWarnings = cropPlanting.Field.VRWarnings;
			// Interpolated flags are kept by position across a reload. For example, old flags
			// [true, false, true] and two valid new layers give the new layers true and false, and
			// any layers beyond the old count keep their own value.
			var productLayerTemp = RxLayers.Select(layer => layer.Interpolated).ToList();
			RxLayers.Clear();
			if (PrescriptionData != null)
			{
				// Only products that pass IsValidLayer become rows.
				RxLayers.AddRange(PrescriptionData.Products.Where(x => x.IsValidLayer()));
				for (int i = 0; i < RxLayers.Count; i++)
				{
					if (i < productLayerTemp.Count)
					{
						RxLayers[i].Interpolated = productLayerTemp[i];
					}
				}
			}
		}
		#endregion

		#region Database Calls
		/// <summary>
		/// Sets the status flags first, then gathers error lines in a StringBuilder and at most one
		/// caution message, and writes them to the bound properties at the end. The validator is
		/// only consulted when the data exists and the field is file-synced.
		/// </summary>
		public async Task ValidatePrescriptionsRows()
		{
			// Update status indicators for exported/historical prescriptions
			IsExported = VariableRatePrescription_Manager
				.VariableRatePrescriptionExports(Prescription).Count > 0;
			var cropPlanting = Prescription.CropPlanting;
			// A planting is historical if it is inactive or its crop year is not the current local
			// year; for example, a planting from last year counts as historical even while active.
			IsHistorical = !cropPlanting.Active || cropPlanting.CropYear != DateTime.Now.Year;
			var hasEncounteredError = false;
			var errorMessages = new StringBuilder();

			bool hasCautionMessage = false;
			string cautionMessage = string.Empty;
			if (PrescriptionData is null)
			{
				hasEncounteredError = true;
				errorMessages.AppendLine("Prescription data failed to initialize");
			}
			else
			{
				var field = this.Prescription.CropPlanting.Field;
				var fieldSyncTopic = await CropRecordsClientDB.FieldManager.GKFieldTopic(field, _farm, _clientDeviceUser);
				// Check if prescription is file synced
				var fieldDirectory = fieldSyncTopic?.FolderPath.ToString() ?? string.Empty;
				IsFiledSynced = VariableRateFileHelper.IsFieldFileSynced(fieldDirectory);
				if (!IsFiledSynced)
				{
					hasEncounteredError = true;
					errorMessages.AppendLine("Field is not file synced, Rx Export disabled");
				}
				else
				{
					// The swat map SHA is looked up only when a sync topic was found; otherwise it
					// stays empty.
					var swatMapSHA = fieldSyncTopic is not null ? field.GetSelectedSwatMapSHA(_clientDeviceUser, fieldDirectory) : string.Empty;

					// Shared validation logic (PCL) 
					var validator = _serviceProvider.GetRequiredService<PrescriptionValidatorService_Desktop>();
					var request = new PrescriptionValidationRequestDesktopDto
					{
						Prescription = Prescription.ToDto(),
						VrWarningsText = VrWarnings,
						VrDefaultMapFileReference = FieldManager.FieldVRDefault(field).MapFileReference,
						RxSourceMapFileReference = Prescription.MapFileReference2,
						SwatMapSHA = swatMapSHA,
						FieldId = field.FieldID,
						FarmId = _farm.FarmID,
					};

					var result = await validator.ValidateAsync(request);

					// Update model state (optional but keeps UI + logic consistent)
					HasBeenSwatMapped = result.HasBeenSwatMapped;

					if (result.HasErrors)
					{
						hasEncounteredError = true;
						errorMessages.AppendLine(result.ErrorMessage);
					}

					if (result.HasCaution)
					{
						hasCautionMessage = true;
						cautionMessage = result.CautionMessage;
					}					
				}
			}

			// Update prescription state (error vs valid)
			if (hasEncounteredError)
			{
				HasErrors = true;
				// Trim trailing newline from error message
				if (errorMessages.ToString().EndsWith(Environment.NewLine))
				{
					errorMessages.Length -= Environment.NewLine.Length;
				}

				ErrorMessage = errorMessages.ToString();
			}
			else
			{
				// ErrorMessage is cleared on success so no earlier text remains visible.
				HasErrors = false;
				ErrorMessage = string.Empty;
			}

			// Assigned on every run, so a caution from an earlier validation is cleared when none
			// is found now.
			HasCaution = hasCautionMessage;
			CautionMessage = cautionMessage;

			// Refresh UI bindings
			RaisePropertyChanged(nameof(DisplayErrorMessage));
		}

		/// <summary>
		/// Reloads the report, farm and report prescription from storage, then rebuilds the row
		/// from the fields stored by the last SetPrescriptionDetailReport call, so that call must
		/// have happened first.
		/// </summary>
		public void RefreshReportPrescription()
		{
			_variableRateMapReport.Reload();
			_farm.Reload();
			VRMapReportPrescription.Reload();
			SetPrescriptionDetailReport(_variableRateMapReport, _clientDeviceUser, _farm,
				VRMapReportPrescription, RxExportEnabled, _serviceProvider);
		}
		#endregion

		#region icomparable

		public int CompareTo(VariableRateMapReport_PrescriptionRow_ViewModel? other)
		{
			// Sorts ascending by sort order; other must not be null.
			return _sortOrder.CompareTo(other!._sortOrder);
		}
		#endregion
	}
}
