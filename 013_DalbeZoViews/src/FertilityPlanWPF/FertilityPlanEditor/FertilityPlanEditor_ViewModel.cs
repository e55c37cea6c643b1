/*
 * Edits one fertility plan: a grid of crop-planting rows under blend column headings, a popup for
 * choosing which plantings are on the plan, a popup for choosing and ordering its blends and
 * fertilizers, and report printing. SetFertilityPlan must run first; it stores the app, farm, plan
 * and user, fills the header properties and calls LoadData, which builds the headings, the
 * matching FertilityPlanBlendIDs list and one row view model per planting. Commands change the
 * plan by saving or deleting entities and calling the managers, and the view lists then catch up
 * through the notification handlers in the Events region once SubscribeEvents has attached them.
 * Printing checks blend units first and then builds either the classic report or the newer one and
 * launches it as a PDF.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Reports.CropFertilityPlanReport;
using CropRecordsPCL.Reports.FertilityPlanReport;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using JalmeDor.Core.Reports.Reports.CropFertilityPlanReport;
using JalmeDor.Core.Reports.Reports.FertilityPlanReport;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
	/// <summary>
	/// Holds one plan at a time; the DBRows fields stay null until SetFertilityPlan runs, so the
	/// commands assume it has been called, while the planting and blend event handlers check
	/// _fertilityPlan for null themselves.
	/// </summary>
	[SRDITransient]
	public class FertilityPlanEditor_ViewModel : ViewModelBase
	{
		/// <summary>
		/// Services injected through the constructor; the service provider is kept so LoadData and
		/// AddFertilityPlanCropPlantingToList can resolve a fresh row view model for each planting.
		/// </summary>
		private readonly DalbeZo.Views.MainWPF.TabbedView.FarmBlends_TabNavigator _farmBlendsTabNavigator;
		private readonly CropFertilityPlanReportXMLLoader                               _cropFertilityPlanReportXmlLoader;
		private readonly ReportsLauncher                                                _reportsLauncher;
		private readonly CropFertilityPlanReportXSLGenerator                            _cropFertilityPlanReportXslGenerator;
		private readonly FertilityPlanReportXSLGenerator                                _reportXslGenerator;
		private readonly FertilityPlanReportBuilder                                     _fertilityPlanReportBuilder;
		private readonly ILogger<FertilityPlanEditor_ViewModel> _logger;
		private readonly IServiceProvider _serviceProvider;

		#region DBRows
		/// <summary>
		/// Set together by SetFertilityPlan; _dbinfo is the farm's DBInfo and is used to load
		/// single plantings when their events arrive.
		/// </summary>
		DBInfo          _dbinfo;
		Farm_Desktop    _farm;
		FertilityPlan   _fertilityPlan;
		ClientDeviceUser _clientDeviceUser;
		#endregion

		#region Controls
		/// <summary>
		/// Turned on only at the end of SetFertilityPlan, after LoadData has built the rows.
		/// </summary>
		bool            _enableNpksCalculator;
		/// <summary>
		/// The popup flags are written directly by the commands, which then raise the change for
		/// ShowFieldsPopup or ShowBlendsPopup themselves.
		/// </summary>
		bool            _showFieldsPopup      = false;
		bool            _showBlendsPopup      = false;

		/// <summary>
		/// Shared by both print commands.
		/// </summary>
		XSLFO_PageSize  _selectedPageSize;
		bool            _includePricingInNewReport;
		#endregion

		#region DataStructures
		/// <summary>
		/// BlendHeadingsList and FertilityPlanBlendIDs are cleared and filled in the same loop in
		/// LoadData, so entry i of one belongs to entry i of the other; the ID list is handed to
		/// new rows so their cells line up with the headings.
		/// </summary>
		public BindingList<FertilityPlanEditor_BlendHeading_ViewModel>                  BlendHeadingsList { get; set; } = new BindingList<FertilityPlanEditor_BlendHeading_ViewModel>();
		public List<FertilityPlanBlendID_FertilizerID_ApplicationPeriod>                FertilityPlanBlendIDs = new List<FertilityPlanBlendID_FertilizerID_ApplicationPeriod>();
		public BindingList<FertilityPlanEditor_Row_ViewModel>                           FertilityPlanCropPlantingsList { get; set; } = new BindingList<FertilityPlanEditor_Row_ViewModel>();

		/// <summary>
		/// Despite its name, RefreshCropPlantingsNotOnFertilityPlan fills this with every planting
		/// of the plan's crop year, with RowSelected already set for those that have a row on the
		/// plan.
		/// </summary>
		public BindingList<FertilityPlanEditor_CropPlanting_ViewModel>                  CropPlantingsNotOnFertilityPlan { get; set; } = new BindingList<FertilityPlanEditor_CropPlanting_ViewModel>();

		/// <summary>
		/// Lists for the blends popup: RefreshBlends fills both, and the blend event handlers move
		/// entries from one to the other while the popup is in use.
		/// </summary>
		public BindingList<FertilityPlanEditor_SelectBlend_ViewModel>                   UnSelectedBlends { get; set; } = new BindingList<FertilityPlanEditor_SelectBlend_ViewModel>();
		public BindingList<FertilityPlanEditor_SelectBlend_ViewModel>                   SelectedBlends { get; set; } = new BindingList<FertilityPlanEditor_SelectBlend_ViewModel>();

		#endregion

		#region Properties

		/// <summary>
		/// Backing text for the header bindings; all stay empty until SetFertilityPlan assigns
		/// them.
		/// </summary>
		string _farmName = "";
		string _year = "";
		string _cropYear = "";
		string _cropYearMinus1 = "";
		string _description = "";
		string _reportTitle = "";
		string _acresUnitHeading = "";
		string _totalNpksUnit = "";
		#endregion

		#region Constructors

		/// <summary>
		/// Only stores the services; nothing is loaded until SetFertilityPlan is called.
		/// </summary>
		public FertilityPlanEditor_ViewModel(CropFertilityPlanReportXMLLoader cropFertilityPlanReportXmlLoader, ReportsLauncher reportsLauncher, CropFertilityPlanReportXSLGenerator cropFertilityPlanReportXslGenerator, ILogger<FertilityPlanEditor_ViewModel> logger, DalbeZo.Views.MainWPF.TabbedView.FarmBlends_TabNavigator farmBlendsTabNavigator, FertilityPlanReportXSLGenerator reportXslGenerator, FertilityPlanReportBuilder fertilityPlanReportBuilder, IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
			_farmBlendsTabNavigator = farmBlendsTabNavigator;
			_cropFertilityPlanReportXmlLoader = cropFertilityPlanReportXmlLoader;
			_reportsLauncher = reportsLauncher;
			_cropFertilityPlanReportXslGenerator = cropFertilityPlanReportXslGenerator;
			_reportXslGenerator = reportXslGenerator;
			_fertilityPlanReportBuilder = fertilityPlanReportBuilder;
			_logger = logger;
		}

		public override Type WPFViewType()
		{
			return typeof(FertilityPlanEditor_View);
		}

		public bool EnableNPKSCalculator
		{
			get { return _enableNpksCalculator; }
			set { _enableNpksCalculator = value; RaisePropertyChanged(nameof(EnableNPKSCalculator)); }
		}

		/// <summary>
		/// Setting this through a binding raises no change notification; the commands change
		/// _showFieldsPopup and raise the notification for this property themselves.
		/// </summary>
		public bool ShowFieldsPopup
		{
			get { return _showFieldsPopup; }
			set { _showFieldsPopup = value; }
		}

		public bool ShowBlendsPopup
		{
			get { return _showBlendsPopup; }
			set { _showBlendsPopup = value; }
		}

		public string FarmName
		{
			get { return _farmName; }
			set { _farmName = value; RaisePropertyChanged(nameof(FarmName)); }
		}

		public string Year
		{
			get { return _year; }
			set { _year = value; RaisePropertyChanged(nameof(Year)); }
		}

		public string CropYear
		{
			get { return _cropYear; }
			set { _cropYear = value; RaisePropertyChanged(nameof(CropYear)); }
		}

		public string CropYearMinus1
		{
			get { return _cropYearMinus1; }
			set { _cropYearMinus1 = value; RaisePropertyChanged(nameof(CropYearMinus1)); }
		}

		/// <summary>
		/// Saves the plan only when a plan is set and the text actually differs, so echoing the
		/// loaded value back writes nothing, while every real edit is saved at once. No change is
		/// raised here; SetFertilityPlan raises it after filling the field directly.
		/// </summary>
		public string Description
		{
			get { return _description; }
			set
			{
				_description = value;
				if (_fertilityPlan == null) return;
				if (_fertilityPlan.Description == _description) return;
				_fertilityPlan.Description = _description;
				_fertilityPlan.Save();
			}
		}
		/// <summary>
		/// Same rule as Description: the plan's FertilityPlanTitle is saved only when a plan is set
		/// and the text has changed.
		/// </summary>
		public string ReportTitle
		{
			get { return _reportTitle; }
			set
			{
				_reportTitle = value;
				if (_fertilityPlan == null) return;
				if (_fertilityPlan.FertilityPlanTitle == _reportTitle) return;
				_fertilityPlan.FertilityPlanTitle = _reportTitle;
				_fertilityPlan.Save();
			}
		}

		public string AcresUnitHeading
		{
			get { return _acresUnitHeading; }
			set { _acresUnitHeading = value;  RaisePropertyChanged(nameof(AcresUnitHeading)); }
		}

		public string TotalNPKSUnit
		{
			get { return _totalNpksUnit; }
			set { _totalNpksUnit = value; RaisePropertyChanged(nameof(TotalNPKSUnit)); }
		}
		/// <summary>
		/// Fills every header value from the plan and farm, then builds the grid. For crop year Y,
		/// Year reads "(Y-1)-Y" and CropYearMinus1 reads Y-1. A farm whose AcresUnit is exactly
		/// "hectares" gets "Total kg/ha"; any other unit gets "Total lbs/ac".
		/// </summary>
		public void SetFertilityPlan(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, FertilityPlan fertilityPlan)
		{
			App = app;
			_dbinfo = farm.DBInfo;
			_clientDeviceUser = clientDeviceUser;
			_farm = farm;
			_fertilityPlan = fertilityPlan;
			HeaderText = "Fertility Plan - " + farm.FarmName;
			FarmName = farm.FarmName;
			TotalNPKSUnit = (farm.AcresUnit == "hectares") ? "Total kg/ha" : "Total lbs/ac";
			Year = (fertilityPlan.CropYear - 1).ToString() + "-" + fertilityPlan.CropYear.ToString();
			CropYear = fertilityPlan.CropYear.ToString();
			CropYearMinus1 = (fertilityPlan.CropYear - 1).ToString();
			AcresUnitHeading = AcresConverter.AcresUnitHeading(farm.AcresUnit);
			// The fields are assigned directly rather than through the setters, so loading the
			// plan does not save it back; the change notifications are raised by hand instead.
			_description = fertilityPlan.Description;
			RaisePropertyChanged(nameof(Description));
			_reportTitle = fertilityPlan.FertilityPlanTitle;
			RaisePropertyChanged(nameof(ReportTitle));
			LoadData();
			EnableNPKSCalculator = true;
		}

		/// <summary>
		/// Rebuilds the blend headings and all grid rows from the stored plan. Called by
		/// SetFertilityPlan and when the blends popup closes, so columns and row cells follow the
		/// plan's current blend list. Each row gets TabbedView before SetFertilityPlanBlend is
		/// called on it.
		/// </summary>
		public void LoadData()
		{
			BlendHeadingsList.Clear();
			FertilityPlanBlendIDs.Clear();
			foreach (FertilityPlanBlend blend in FertilityPlan_Manager.FertilityPlanBlends(_fertilityPlan))
			{
				FertilityPlanEditor_BlendHeading_ViewModel blendVM = new FertilityPlanEditor_BlendHeading_ViewModel(_farm.AcresUnit);
				blendVM.SetFertilityPlanBlend(App, blend);
				FertilityPlanBlendIDs.Add(new FertilityPlanBlendID_FertilizerID_ApplicationPeriod(blend));
				BlendHeadingsList.Add(blendVM);
			}

			ViewModelBase_Manager.ClearBindingList(FertilityPlanCropPlantingsList);
			foreach (FertilityPlanCropPlantingRow row in FertilityPlan_Manager.FertilityPlanCropPlantingRows(_fertilityPlan))
			{
				var rowVM = _serviceProvider.GetRequiredService<FertilityPlanEditor_Row_ViewModel>();
				rowVM.TabbedView = this.TabbedView;
				rowVM.SetFertilityPlanBlend(App, _farm, row);
				FertilityPlanCropPlantingsList.Add(rowVM);
			}
		}

		/// <summary>
		/// Lists every planting of the farm for the plan's crop year and pre-ticks those that
		/// already have a row, so the popup opens showing the current plan. For example, three
		/// plantings in the year with one on the plan give three entries, one of them ticked.
		/// </summary>
		void RefreshCropPlantingsNotOnFertilityPlan()
		{
			ViewModelBase_Manager.ClearBindingList(CropPlantingsNotOnFertilityPlan);
			foreach (var cropPlanting in Farm_Manager.GetCropPlantingsForCropYear(_farm, _fertilityPlan.CropYear))
			{
				FertilityPlanEditor_CropPlanting_ViewModel cpVM = new FertilityPlanEditor_CropPlanting_ViewModel();
				cpVM.setCropPlanting(App, cropPlanting);
				if (FertilityPlanCropPlantingsList.Any(t => t.CropPlantingID == cropPlanting.CropPlantingID))
				{
					cpVM.RowSelected = true;
				}
				CropPlantingsNotOnFertilityPlan.Add(cpVM);
			}
		}
		#endregion

		#region  Reports

		public XSLFO_PageSize SelectedPageSize
		{
			get { return _selectedPageSize; }
			set { _selectedPageSize = value; RaisePropertyChanged(nameof(SelectedPageSize)); }
		}
		/// <summary>
		/// Each get returns a new command. An exception while printing is logged and shown as a
		/// message; a failed unit check returns quietly after its own message.
		/// </summary>
		public ICommand PrintClassicReportCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					try
					{
						PrintReport(SelectedPageSize);
					}
					catch (Exception ex)
					{
						_logger?.LogError($"Print failed exception: {ex}");
						MessageBox.Show("Error: Print Failed");
					}
				});
			}
		}

		/// <summary>
		/// Entries with an empty BlendID are skipped, so only blends are checked. Stops at the
		/// first blend whose DefaultUnits resolves to a quantity unit named "Unknown", shows one
		/// message and returns false; a plan with no blends passes.
		/// </summary>
		bool FertilityPlanBlendUnitsAreValid()
		{
			foreach (IFertilityPlanBlend iFertilityPlanBlend in _fertilityPlan.IFertilityPlanBlends())
			{
				if (iFertilityPlanBlend.BlendID != Guid.Empty)
				{
					if (RatePerAreaUOMFactory.GetRatePerAreaUOM(iFertilityPlanBlend.IBlend.DefaultUnits).QuantityUnit.Name.Equals("Unknown"))
					{
						MessageBox.Show("Print Error: One or more of your blends has either invalid or no units set. Please check for valid units.");
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The order matters: the XML is loaded, its style sheet is generated for that XML and page
		/// size, and only then is the PDF produced and opened.
		/// </summary>
		public void PrintReport(XSLFO_PageSize pageSize)
		{
			if(!FertilityPlanBlendUnitsAreValid())
			{
				return;
			}
			// Guid.Empty and null are passed through to the loader as they stand.
			CropFertilityPlanReportXML reportXML = _cropFertilityPlanReportXmlLoader.LoadReport(_fertilityPlan, _clientDeviceUser.IContact(), Guid.Empty, null);
			_cropFertilityPlanReportXslGenerator.GenerateXSL(reportXML, pageSize);
			_reportsLauncher.PrintAndLaunchPDF(reportXML);
		}

		public bool IncludePricingInNewReport
		{
			get { return _includePricingInNewReport; }
			set { _includePricingInNewReport = value; RaisePropertyChanged(nameof(IncludePricingInNewReport)); }
		}

		public ICommand PrintNewReportCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					try
					{
						await PrintNewReport(SelectedPageSize, IncludePricingInNewReport);
					}
					catch (Exception ex)
					{
						_logger?.LogError($"Print failed exception: {ex}");
						MessageBox.Show("Error: Print Failed");
					}
				});
			}
		}

		/// <summary>
		/// Same flow as PrintReport, except the builder also returns style sheet data, which goes
		/// to the generator along with the page size, and pricing can be included.
		/// </summary>
		public async Task PrintNewReport(XSLFO_PageSize pageSize, bool includePricing)
		{
			if (!FertilityPlanBlendUnitsAreValid())
			{
				return;
			}
			var (reportXML, styleSheetData) = await _fertilityPlanReportBuilder.BuildReport(_fertilityPlan, _farm, _clientDeviceUser.IContact(), Guid.Empty, includePricing);
			_reportXslGenerator.GenerateXSL(reportXML, styleSheetData, pageSize);
			_reportsLauncher.PrintAndLaunchPDF(reportXML);
		}

		/// <summary>
		/// The list is refreshed before the popup opens so the ticks match the rows currently on
		/// the plan.
		/// </summary>
		public ICommand EditFieldsCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					RefreshCropPlantingsNotOnFertilityPlan();
					_showFieldsPopup = true;
					RaisePropertyChanged(nameof(ShowFieldsPopup));
				});
			}
		}

		/// <summary>
		/// Rebuilds both blend lists from the store before showing the popup.
		/// </summary>
		public ICommand AddRemoveBlendsCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					RefreshBlends();
					_showBlendsPopup = true;
					RaisePropertyChanged(nameof(ShowBlendsPopup));
				});
			}
		}

		/// <summary>
		/// Opens the farm's blends in the tabbed view; changes made there come back through
		/// On_Blend_Event.
		/// </summary>
		public ICommand EditBlendsCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					_farmBlendsTabNavigator.DisplayBlends(TabbedView, _farm);				
				});
			}
		}
		#endregion

		#region ICommands

		public ICommand AddSelectedCropPlantingsCommand
		{
			get
			{
				return new DelegateCommand(AddSelectedCropPlantings);
			}
		}

		/// <summary>
		/// Applies the popup: a ticked planting with no row is added through the manager, and its
		/// row arrives later through the Create event; an unticked planting that has rows gets
		/// those rows deleted. Rows are gathered first and deleted after the loop, so the row list
		/// is not changed while it is being searched.
		/// </summary>
		private async Task AddSelectedCropPlantings()
		{
			List<FertilityPlanEditor_Row_ViewModel> rowsToRemove = new List<FertilityPlanEditor_Row_ViewModel>();
			foreach (var cpvm in CropPlantingsNotOnFertilityPlan)
			{
				if (cpvm.RowSelected)
				{
					if (!FertilityPlanCropPlantingsList.Any(t => t.CropPlantingID == cpvm.cropPlanting.CropPlantingID))
					{
						FertilityPlan_Manager.AddCropPlanting(_fertilityPlan, cpvm.cropPlanting.CropPlantingID);
					}
				}
				else
				{
					foreach (var row in FertilityPlanCropPlantingsList.Where(t => t.CropPlantingID == cpvm.cropPlanting.CropPlantingID).ToList())
					{
						rowsToRemove.Add(row);
					}
				}
			}
			foreach (var row in rowsToRemove)
			{
				row.DeleteRow();
			}
			_showFieldsPopup = false;
			RaisePropertyChanged(nameof(ShowFieldsPopup));
		}

		public ICommand CloseSelectCropPlantingsPopupCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					_showFieldsPopup = false;
					RaisePropertyChanged(nameof(ShowFieldsPopup));
				});
			}
		}

		/// <summary>
		/// Unlike closing the fields popup, this also calls LoadData, because blend changes in the
		/// popup only touch the popup lists and the grid's columns must be rebuilt.
		/// </summary>
		public ICommand CloseSelectBlendsPopupCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					_showBlendsPopup = false;
					RaisePropertyChanged(nameof(ShowBlendsPopup));
					LoadData();
				});
			}
		}

		/// <summary>
		/// Only changes the ticks; nothing is saved until AddSelectedCropPlantingsCommand runs.
		/// </summary>
		public ICommand SelectAllFieldsCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					foreach (var vm in CropPlantingsNotOnFertilityPlan)
					{
						vm.RowSelected = true;
					}
				});
			}
		}

		public ICommand DeselectAllFieldsCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					foreach (var vm in CropPlantingsNotOnFertilityPlan)
					{
						vm.RowSelected = false;
					}
				});
			}
		}
		public ICommand AddAllBlendsCommand
		{
			get
			{
				return new DelegateCommand(AddAllBlends);
			}
		}

		/// <summary>
		/// Adds only entries that are blends, not single fertilizers. SortOrder starts at the
		/// current UTC tick count and rises by 10000 per entry, so three blends get T, T+10000 and
		/// T+20000 and keep their list order among themselves. Entries are copied out first because
		/// the Create handler removes saved entries from UnSelectedBlends.
		/// </summary>
		private async Task AddAllBlends()
		{
			long sortOrder = DateTime.UtcNow.Ticks;
			List<FertilityPlanEditor_SelectBlend_ViewModel> list = new List<FertilityPlanEditor_SelectBlend_ViewModel>();
			foreach (var blend in UnSelectedBlends)
			{
				if (blend.IsBlend)
					list.Add(blend);
			}
			foreach (var blend in list)
			{
				var fertilityPlanBlend = new FertilityPlanBlend(App.NavigationState.dbinfo)
				{
					FertilityPlanID = _fertilityPlan.FertilityPlanID,
					BlendID = blend.BlendID,
					FertilizerID = blend.FertilizerID,
					ApplicationPeriod = (blend.FertilizerID != Guid.Empty ? blend.ApplicationPeriod : ""),
					SortOrder = sortOrder
				};
				fertilityPlanBlend.Save();
				sortOrder += 10000;
			}
			// No need to refresh here, The FertilityPlanBlend_Event will refresh FertilityPlan
		}

		public ICommand RemoveAllBlendsCommand
		{
			get
			{
				return new DelegateCommand(RemoveAllBlends);
			}
		}

		/// <summary>
		/// Deletes every entry in SelectedBlends whether ticked or not; entries without a loaded
		/// FertilityPlanBlend are skipped. The copy is taken because the Destroy handler removes
		/// entries from SelectedBlends.
		/// </summary>
		private async Task RemoveAllBlends()
		{
			var list = new List<FertilityPlanEditor_SelectBlend_ViewModel>();
			foreach (var blend in SelectedBlends)
			{
				list.Add(blend);
			}

			foreach (var blend in list)
			{
				blend.FertilityPlanBlend?.Delete();
			}
		}

		public ICommand AddSelectedBlendsCommand
		{
			get
			{
				return new DelegateCommand(AddSelectedBlends);
			}
		}

		/// <summary>
		/// Same as AddAllBlends but takes the ticked entries, fertilizers included; a fertilizer
		/// keeps its application period while a blend gets an empty one.
		/// </summary>
		private async Task AddSelectedBlends()
		{
			long sortOrder = DateTime.UtcNow.Ticks;
			List<FertilityPlanEditor_SelectBlend_ViewModel> list = new List<FertilityPlanEditor_SelectBlend_ViewModel>();
			foreach (var blend in UnSelectedBlends)
			{
				if (blend.IsSelected)
					list.Add(blend);
			}
			foreach (var blend in list)
			{
				var fertilityPlanBlend = new FertilityPlanBlend(App.NavigationState.dbinfo)
				{
					FertilityPlanID = _fertilityPlan.FertilityPlanID,
					BlendID = blend.BlendID,
					FertilizerID = blend.FertilizerID,
					ApplicationPeriod = (blend.FertilizerID != Guid.Empty ? blend.ApplicationPeriod : ""),
					SortOrder = sortOrder
				};
				fertilityPlanBlend.Save();
				sortOrder += 10000;
			}
			// No need to refresh here, The FertilityPlanBlend_Event will refresh FertilityPlan
		}

		public ICommand RemoveSelectedBlendsCommand
		{
			get
			{
				return new DelegateCommand(RemoveSelectedBlends);
			}
		}

		/// <summary>
		/// Only ticked entries that have both a FertilityPlanBlendID and a loaded
		/// FertilityPlanBlend are deleted.
		/// </summary>
		private async Task RemoveSelectedBlends()
		{
			List<FertilityPlanEditor_SelectBlend_ViewModel> list = new List<FertilityPlanEditor_SelectBlend_ViewModel>();
			foreach (var blend in SelectedBlends)
			{
				if (blend.IsSelected)
					list.Add(blend);
			}
			foreach (var blend in list)
			{
				if (blend.FertilityPlanBlendID != Guid.Empty && blend.FertilityPlanBlend != null)
				{
					blend.FertilityPlanBlend.Delete();
				}
			}
			// No need to refresh here, The FertilityPlanBlend_Event will refresh FertilityPlan
		}

		public ICommand MoveBlendUpCommand
		{
			get
			{
				return new DelegateCommand(MoveBlendUp);
			}
		}

		/// <summary>
		/// IDs are collected before any move, then moved in the order they appear in
		/// SelectedBlends, top first; MoveBlendDown walks the same IDs from the bottom.
		/// </summary>
		private async Task MoveBlendUp()
		{
			List<Guid> fertilityPlanBlendIDs = new List<Guid>();
			foreach (var blend in SelectedBlends)
			{
				if (blend.IsSelected)
					fertilityPlanBlendIDs.Add(blend.FertilityPlanBlendID);
			}
			foreach (var fertilityPlanBlendID in fertilityPlanBlendIDs)
			{
				FertilityPlan_Manager.MoveBlendUp(_fertilityPlan, fertilityPlanBlendID);
			}
		}
		
		public ICommand MoveBlendDownCommand
		{
			get
			{
				return new DelegateCommand(MoveBlendDown);
			}
		}

		private async Task MoveBlendDown()
		{
			List<Guid> fertilityPlanBlendIDs = new List<Guid>();
			foreach (var blend in SelectedBlends)
			{
				if (blend.IsSelected)
					fertilityPlanBlendIDs.Add(blend.FertilityPlanBlendID);
			}
			// Moved in reverse order so checked neighbours keep their relative order.
			foreach (var fertilityPlanBlendID in Enumerable.Reverse(fertilityPlanBlendIDs))
			{
				FertilityPlan_Manager.MoveBlendDown(_fertilityPlan, fertilityPlanBlendID);
			}
		}

		/// <summary>
		/// The manager reorders the stored plan; the view is not rebuilt here.
		/// </summary>
		public ICommand SortByFieldNameCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					FertilityPlan_Manager.SortReportByFieldName(_fertilityPlan);
				});
			}
		}
		/// <summary>
		/// Opens the work-order dialog as a modal window owned by the main form.
		/// </summary>
		public ICommand CreateSeedAndFertilizerJobsCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					FertilityPlan_CreateWorkOrders_Dialog dialog = new FertilityPlan_CreateWorkOrders_Dialog();
					dialog.SetFertilityPlan(App, _fertilityPlan);
					dialog.ShowDialog(App.MainForm);
				});
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// The SubscribedToEvents guard keeps repeated calls from adding the handlers twice.
		/// WeakEventManager is used so the shared notification source does not keep this view model
		/// alive.
		/// </summary>
		public override void SubscribeEvents()
		{
			if (!SubscribedToEvents)
			{
				WeakEventManager<CREventSource, FertilityPlan_EventArgs>.AddHandler(App.crNotificationSource, "FertilityPlan_Event", On_FertilityPlan_Event);
				WeakEventManager<CREventSource, FertilityPlanCropPlanting_EventArgs>.AddHandler(App.crNotificationSource, "FertilityPlanCropPlanting_Event", On_FertilityPlanCropPlanting_Event);
				WeakEventManager<CREventSource, FertilityPlanBlend_EventArgs>.AddHandler(App.crNotificationSource, "FertilityPlanBlend_Event", On_FertilityPlanBlend_Event);
				WeakEventManager<CREventSource, Blend_EventArgs>.AddHandler(App.crNotificationSource, "Blend_Event", On_Blend_Event);
			}
			base.SubscribeEvents();

		}

		/// <summary>
		/// Removes the same four handlers only when they were added.
		/// </summary>
		public override void UnsubscribeEvents()
		{
			if (SubscribedToEvents)
			{
				WeakEventManager<CREventSource, FertilityPlan_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilityPlan_Event", On_FertilityPlan_Event);
				WeakEventManager<CREventSource, FertilityPlanCropPlanting_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilityPlanCropPlanting_Event", On_FertilityPlanCropPlanting_Event);
				WeakEventManager<CREventSource, FertilityPlanBlend_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilityPlanBlend_Event", On_FertilityPlanBlend_Event);
				WeakEventManager<CREventSource, Blend_EventArgs>.RemoveHandler(App.crNotificationSource, "Blend_Event", On_Blend_Event);
			}
			base.UnsubscribeEvents();
		}

		public void On_FertilityPlan_Event(Object Source, FertilityPlan_EventArgs args)
		{
		}

		/// <summary>
		/// Handles only events for this plan. Create adds a row; Update reloads matching rows, adds
		/// one if none matched, and then re-sorts the grid; Destroy removes and disposes the
		/// matching rows.
		/// </summary>
		public void On_FertilityPlanCropPlanting_Event(Object Source, FertilityPlanCropPlanting_EventArgs args)
		{
			if (_fertilityPlan != null && args.FertilityPlanID == _fertilityPlan.FertilityPlanID)
			{
				if (args.EventTypeVerb == CREventTypeVerb.Create)
				{
					AddFertilityPlanCropPlantingToList(args.FertilityPlanCropPlantingID);
				}
				else if (args.EventTypeVerb == CREventTypeVerb.Update)
				{
					if(!UpdateFertilityPlanRowsInList(args.FertilityPlanCropPlantingID))
					{
						// if there is no existing ViewModel that matches, add it
						AddFertilityPlanCropPlantingToList(args.FertilityPlanCropPlantingID);
					}
					SortRows();
				}
				else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
				{
					RemoveFertilityPlanCropPlantingFromList(args.FertilityPlanCropPlantingID);
				}
			}
		}

		/// <summary>
		/// Builds the row against the current FertilityPlanBlendIDs so its cells match the column
		/// headings, and appends it at the end without sorting.
		/// </summary>
		void AddFertilityPlanCropPlantingToList
			(Guid fertilityPlanCropPlantingID)
		{
			var fertilityPlanCropPlanting = new FertilityPlanCropPlanting(_dbinfo, fertilityPlanCropPlantingID);
			var row = new FertilityPlanCropPlantingRow(_dbinfo, FertilityPlanBlendIDs, fertilityPlanCropPlantingID);
			row.Reload(FertilityPlanBlendIDs);
			var rowVM = _serviceProvider.GetRequiredService<FertilityPlanEditor_Row_ViewModel>();
				rowVM.TabbedView = this.TabbedView;
				rowVM.SetFertilityPlanBlend(App, _farm, row);
			FertilityPlanCropPlantingsList.Add(rowVM);
		}

		/// <summary>
		/// Blend events for this plan only update the popup lists; the grid itself is rebuilt by
		/// LoadData when the blends popup closes.
		/// </summary>
		public void On_FertilityPlanBlend_Event(Object Source, FertilityPlanBlend_EventArgs args)
		{
			if (_fertilityPlan != null && args.FertilityPlanID == _fertilityPlan.FertilityPlanID)
			{
				if (args.EventTypeVerb == CREventTypeVerb.Create)
				{
					CreateFertilityPlanBlend(args.FertilityPlanBlendID);
				}
				else if (args.EventTypeVerb == CREventTypeVerb.Update)
				{
					UpdateFertilityPlanBlend(args.FertilityPlanBlendID);
				}
				else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
				{
					DeleteFertilityPlanBlend(args.FertilityPlanBlendID);
				}
			}
		}

		/// <summary>
		/// Not filtered by plan: any heading showing the changed blend is refreshed, and the rows
		/// are told about the change only if at least one heading matched.
		/// </summary>
		public void On_Blend_Event(Object Source, Blend_EventArgs args)
		{
			bool findRows = false;
			foreach (var blendHeadingVM in BlendHeadingsList)
			{
				if (blendHeadingVM.BlendID == args.BlendID)
				{
					blendHeadingVM.Refresh();
					findRows = true;
				}
			}
			if (findRows)
			{
				foreach (var rowVM in FertilityPlanCropPlantingsList)
				{
					rowVM.BlendChanged(args.BlendID);
				}
			}
		}

		/// <summary>
		/// Matches are collected first, then each is removed from the list and disposed.
		/// </summary>
		void RemoveFertilityPlanCropPlantingFromList(Guid fertilityPlanCropPlantingID)
		{
			List<FertilityPlanEditor_Row_ViewModel> toBeRemoved = new List<FertilityPlanEditor_Row_ViewModel>();
			foreach (var rowVM in FertilityPlanCropPlantingsList)
			{
				if (rowVM.FertilityPlanCropPlantingID == fertilityPlanCropPlantingID)
				{
					toBeRemoved.Add(rowVM);
				}
			}

			foreach (var rowVM in toBeRemoved)
			{
				FertilityPlanCropPlantingsList.Remove(rowVM);
				rowVM.Dispose();
			}
		}
		/// <summary>
		/// Reloads every row for the planting from freshly loaded data and returns true if at least
		/// one row matched, which tells the caller whether it must add a row instead.
		/// </summary>
		bool UpdateFertilityPlanRowsInList(Guid fertilityPlanCropPlantingID)
		{
			bool updated = false;
			foreach (var rowVM in FertilityPlanCropPlantingsList)
			{
				if (rowVM.FertilityPlanCropPlantingID == fertilityPlanCropPlantingID)
				{
					var row = new FertilityPlanCropPlanting(_dbinfo, fertilityPlanCropPlantingID);
					rowVM.Reload(row);
					updated = true;
				}
			}
			return updated;
		}

		void SortRows()
		{
			BindingListHelper.Sort(FertilityPlanCropPlantingsList);
		}

		/// <summary>
		/// Only acts while the blends popup is open; matching entries are reloaded and the list
		/// re-sorted.
		/// </summary>
		void UpdateFertilityPlanBlend(Guid fertilityPlanBlendID)
		{
			if (_showBlendsPopup)
			{
				foreach (FertilityPlanEditor_SelectBlend_ViewModel selectedblendVM in SelectedBlends)
				{
					if (selectedblendVM.FertilityPlanBlendID == fertilityPlanBlendID)
					{
						selectedblendVM.Reload();
					}
				}
				SortSelectedBlendRows();
			}
		}

		/// <summary>
		/// Moves each matching entry back to UnSelectedBlends, unticked and reset as a plain blend
		/// or as a fertilizer with its application period, then re-sorts that list.
		/// </summary>
		void DeleteFertilityPlanBlend(Guid fertilityPlanBlendID)
		{
			List<FertilityPlanEditor_SelectBlend_ViewModel> blendsToRemove = new List<FertilityPlanEditor_SelectBlend_ViewModel>();
			foreach (FertilityPlanEditor_SelectBlend_ViewModel selectedblendVM in SelectedBlends)
			{
				if (selectedblendVM.FertilityPlanBlendID == fertilityPlanBlendID)
				{
					blendsToRemove.Add(selectedblendVM);
				}
			}
			foreach (FertilityPlanEditor_SelectBlend_ViewModel selectedblendVM in blendsToRemove)
			{
				SelectedBlends.Remove(selectedblendVM);
				selectedblendVM.IsSelected = false;
				if (selectedblendVM.IsBlend)
				{
					selectedblendVM.SetBlend(App, selectedblendVM.Blend);
				}
				else
				{
					selectedblendVM.SetFertilizer(App, selectedblendVM.Fertilizer, selectedblendVM.ApplicationPeriod);
				}
				UnSelectedBlends.Add(selectedblendVM);
			}
			SortUnSelectedBlendRows();
		}

		/// <summary>
		/// Loads the new plan blend and removes its counterparts from UnSelectedBlends: a blend
		/// matches by BlendID, a fertilizer only by FertilizerID and the same application period. A
		/// new Fall entry for a fertilizer therefore removes its Fall entry while its Spring entry
		/// stays.
		/// </summary>
		void CreateFertilityPlanBlend(Guid fertilityPlanBlendID)
		{
			var fertilityPlanBlend = new FertilityPlanBlend(_fertilityPlan.DBInfo, fertilityPlanBlendID);
			FertilityPlanEditor_SelectBlend_ViewModel selectBlendVM;
				List<FertilityPlanEditor_SelectBlend_ViewModel> toBeRemoved = new List<FertilityPlanEditor_SelectBlend_ViewModel>();
				foreach (FertilityPlanEditor_SelectBlend_ViewModel blendVM in UnSelectedBlends)
				{
					if (fertilityPlanBlend.BlendID != Guid.Empty && fertilityPlanBlend.BlendID == blendVM.BlendID)
					{
						toBeRemoved.Add(blendVM);
					}
					if (fertilityPlanBlend.FertilizerID != Guid.Empty && fertilityPlanBlend.FertilizerID == blendVM.FertilizerID && 
						fertilityPlanBlend.ApplicationPeriod == blendVM.ApplicationPeriod)
					{
						toBeRemoved.Add(blendVM);
					}
				}

				foreach(var blendVM in toBeRemoved)
				{
					UnSelectedBlends.Remove(blendVM);
				}
			selectBlendVM = new FertilityPlanEditor_SelectBlend_ViewModel();
			selectBlendVM.SetFertilityPlanBlend(App, fertilityPlanBlend);
			SelectedBlends.Add(selectBlendVM);
			SortSelectedBlendRows();
		}

		void SortSelectedBlendRows()
		{
			BindingListHelper.Sort(SelectedBlends);
		}

		void SortUnSelectedBlendRows()
		{
			BindingListHelper.Sort(UnSelectedBlends);
		}

		/// <summary>
		/// SelectedBlends gets one entry per plan blend, in the order the manager returns them.
		/// UnSelectedBlends gets each farm blend not on the plan, then up to two entries per
		/// fertilizer, "Spring" and "Fall", skipping any period already on the plan; a fertilizer
		/// with a Spring entry on the plan is offered only for Fall.
		/// </summary>
		void RefreshBlends()
		{
			ViewModelBase_Manager.ClearBindingList(UnSelectedBlends);
			ViewModelBase_Manager.ClearBindingList(SelectedBlends);

			List<Blend> blends = Farm_Manager.Blends(_farm);
			List<Fertilizer> fertilizers = Common.Fertilizers(_farm.DBInfo);
			List<FertilityPlanBlend> fertilityBlendPlanBlends = FertilityPlan_Manager.FertilityPlanBlends(_fertilityPlan);
			List<BlendFertilizer> blendFertilizers = new List<BlendFertilizer>();
			foreach (var blend in blends)
			{
				blendFertilizers.AddRange(Blend_Manager.GetBlendFertilizers(blend));
			}
			foreach (FertilityPlanBlend fertilityPlanBlend in fertilityBlendPlanBlends)
			{
				var blendVM = new FertilityPlanEditor_SelectBlend_ViewModel();
				blendVM.SetFertilityPlanBlend(App, fertilityPlanBlend);
				SelectedBlends.Add(blendVM);
			}

			foreach (Blend blend in blends)
			{
				if (fertilityBlendPlanBlends.Any(t => t.BlendID == blend.BlendID))
					continue;
				var blendVM = new FertilityPlanEditor_SelectBlend_ViewModel();
				blendVM.SetBlend(App, blend);
				UnSelectedBlends.Add(blendVM);
			}

			foreach (Fertilizer fertilizer in fertilizers)
			{
				if (!fertilityBlendPlanBlends.Any(t => t.FertilizerID == fertilizer.FertilizerID && t.ApplicationPeriod == "Spring"))
				{
					var blendVM = new FertilityPlanEditor_SelectBlend_ViewModel();
					blendVM.SetFertilizer(App, fertilizer, "Spring");
					UnSelectedBlends.Add(blendVM);
				}
				if (!fertilityBlendPlanBlends.Any(t => t.FertilizerID == fertilizer.FertilizerID && t.ApplicationPeriod == "Fall"))
				{
					var blendVM = new FertilityPlanEditor_SelectBlend_ViewModel();
					blendVM.SetFertilizer(App, fertilizer, "Fall");
					UnSelectedBlends.Add(blendVM);
				}
			}
		}

		#endregion

		#region ViewModelBase

		/// <summary>
		/// Clears all five view lists before the base class disposes.
		/// </summary>
		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(BlendHeadingsList);
			ViewModelBase_Manager.ClearBindingList(FertilityPlanCropPlantingsList);
			ViewModelBase_Manager.ClearBindingList(CropPlantingsNotOnFertilityPlan);
			ViewModelBase_Manager.ClearBindingList(UnSelectedBlends);
			ViewModelBase_Manager.ClearBindingList(SelectedBlends);

			base.Dispose();
		}
		#endregion
	}
}
