/*
 * Drives a dialog that lists bay maps scouted in a date range and attaches the ticked ones to a
 * bay-map report. One of the two loaders must run first, because they store the app, farm and main
 * bay-maps view model that every list rebuild reads. The option and date-picker setters each work
 * out StartDate and EndDate and call LoadBayMapList, which picks a query from BayMapObsChecked and
 * rebuilds BayMapLists. SelectCommandPressed then saves either a new report or extra field rows on
 * the main view's current report, refreshes the main view and closes the dialog.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.BayMaps.BayMapAddNewReport
{
	public class AddNewBayMapObservationReportViewModel : ViewModelBase
	{
		private CropRecordsApp app;
		/// <summary>
		/// Non-null only once LoadBayMapObservations has run; SelectCommandPressed uses it to
		/// choose between creating a new report and extending the main view's current one.
		/// </summary>
		private AddNewBayMapReportViewModel addNewBayMapReportViewModel;
		private Farm_Desktop farm1;
		/// <summary>
		/// Holds the last map passed through GenerateMapList; a new report takes its FarmContactID
		/// from here.
		/// </summary>
		private BayMap bayMap;
		private BayMaps_ViewModel bayMaps_MainViewModel;

		public BindingList<BayMaplistViewModel> BayMapLists { get; set; }
		public AddNewBayMapObservationReportViewModel()
		{
			BayMapLists = new BindingList<BayMaplistViewModel>();
		}


		private DateTime date;
		private DateTime startDate;
		private DateTime endDate;
		private bool mapListDetailVisible;
		private bool optionDetailVisible;

		/// <summary>
		/// Entry from the add-report flow: copies that view model's date range, selects the
		/// empty-report option and loads once, choosing the query from its BayMapChecked flag
		/// rather than from BayMapObsChecked.
		/// </summary>
		public void LoadBayMapObservations(CropRecordsApp app, AddNewBayMapReportViewModel addNewBayMapReportViewModel, bool maplistDetailVisible, bool optionDetailVisible, Farm_Desktop farm1, BayMaps_ViewModel bayMaps_MainViewModel)
		{
			this.app = app;
			this.addNewBayMapReportViewModel = addNewBayMapReportViewModel;
			this.farm1 = farm1;
			this.bayMaps_MainViewModel = bayMaps_MainViewModel;
			StartDate = addNewBayMapReportViewModel.StartDate;
			EndDate = addNewBayMapReportViewModel.EndDate;
			// The empty-report setter only disables the pickers, and setting Today to false does
			// not reload, so the only load here is the one below.
			ButtonEmptyReportChecked = true;
			ButtonFieldTodayChecked = false;
			OptionDetailVisible = optionDetailVisible;
			MapListDetailVisible = maplistDetailVisible;
			if (addNewBayMapReportViewModel.BayMapChecked)
			{
				LoadBayMapListMostRecent(StartDate, EndDate);
			}
			else
			{
				LoadBayMapListAll(StartDate, EndDate);
			}
		}
		/// <summary>
		/// This is the entry point from the main screen. Setting ButtonFieldTodayChecked loads
		/// today's maps straight away. The date pickers are filled through their fields, so they
		/// do not reload the list. The dates are set to UTC now, while the radio buttons
		/// use local now.
		/// </summary>
		public void LoadBayMapObsForMainWindow(CropRecordsApp app, BayMaps_ViewModel bayMaps_ViewModel, bool maplistdtvisible, bool optdtlVisible, Farm_Desktop farm1)
		{
			// These fields must be set before ButtonFieldTodayChecked, because its setter loads
			// the list through farm1 and bayMaps_MainViewModel at once.
			this.app = app;
			this.farm1 = farm1;
			this.bayMaps_MainViewModel = bayMaps_ViewModel;
			OptionDetailVisible = maplistdtvisible;
			MapListDetailVisible = optdtlVisible;
			ButtonFieldTodayChecked = true;
			ButtonFieldTodayYesterdayChecked = false;
			ButtonFieldCheckedSinceDate = false;
			ButtonFieldCheckedInDateRange = false;
			if (OptionDetailVisible)
			{
				// Today is already checked, so this setter reloads today's maps again, now with
				// the most-recent query.
				BayMapObsChecked = true;
			}
			// The pickers are filled through their fields, so today's list stays as loaded.
			date = DateTime.Now.ToUniversalTime();
			selectedSinceDate = date;
			selectedFromDate = date;
			selectedToDate = date;
			OnPropertyChanged("SelectedSinceDate");
			OnPropertyChanged("SelectedFromDate");
			OnPropertyChanged("SelectedToDate");
			SelectedSinceDateEnable = false;
			SelectedFromDateEnable = false;
			SelectedToDateEnable = false;
		}
		/// <summary>
		/// True uses Farm_Manager's most-recent query and false its query over all scouted maps;
		/// both replace the list's contents.
		/// </summary>
		public void LoadBayMapList(DateTime dt1, DateTime dt2)
		{
			if (BayMapObsChecked)
			{
				LoadBayMapListMostRecent(dt1, dt2);
			}
			else
			{
				LoadBayMapListAll(dt1, dt2);
			}
		}
		public void LoadBayMapListMostRecent(DateTime dt1, DateTime dt2)
		{
			// Clearing first makes each load replace, not append to, the rows bound to the view;
			// an empty ID list leaves it empty.
			BayMapLists.Clear();
			List<Guid> sponaceousInfestedTransectIDs = Farm_Manager.GetMostRecentBayMapScoutedInDateRange(farm1, dt1, dt2);
			foreach (Guid id in sponaceousInfestedTransectIDs)
			{
				// One ID can yield several maps, and all of them are appended in order.
				List<BayMap> bayMapsList = BayMaps_Manager.BayMapListsForReport(id, farm1);
				GenerateMapList(bayMapsList);
			}
		}
		public void LoadBayMapListAll(DateTime dt1, DateTime dt2)
		{
			BayMapLists.Clear();
			List<Guid> sponaceousInfestedTransectIDs = Farm_Manager.GetBayMapsScoutedInDateRange(farm1, dt1, dt2);
			foreach (Guid id in sponaceousInfestedTransectIDs)
			{
				List<BayMap> bayMapsList = BayMaps_Manager.BayMapListsForReport(id, farm1);
				GenerateMapList(bayMapsList);
			}
		}
		/// <summary>
		/// bayMaps_MainViewModel must already be set, or reading its ObservationMapListInfo throws
		/// NullReferenceException.
		/// </summary>
		public void GenerateMapList(List<BayMap> bayMaps)
		{
			foreach (BayMap bayMap in bayMaps)
			{
				// Ends pointing at the last map processed; an empty input keeps the previous
				// value.
				this.bayMap = bayMap;
				var lists = new BayMaplistViewModel();
				lists.BayMapLists(bayMap, this, app, farm1, this.bayMaps_MainViewModel.ObservationMapListInfo);
				BayMapLists.Add(lists);
			}
		}

		public DateTime StartDate
		{
			get { return startDate; }
			set
			{
				startDate = value;
				OnPropertyChanged("StartDate");
			}
		}
		public DateTime EndDate
		{
			get { return endDate; }
			set
			{
				endDate = value;
				OnPropertyChanged("EndDate");
			}
		}
		public bool MapListDetailVisible
		{
			get { return mapListDetailVisible; }
			set
			{
				mapListDetailVisible = value;
				OnPropertyChanged("MapListDetailVisible");
			}
		}
		public bool OptionDetailVisible
		{
			get { return optionDetailVisible; }
			set
			{
				optionDetailVisible = value;
				OnPropertyChanged("OptionDetailVisible");
			}
		}

		private bool buttonEmptyReportChecked;
		private bool buttonFieldTodayChecked;
		private bool buttonFieldTodayYesterdayChecked;
		private bool buttonFieldCheckedSinceDate;
		private bool buttonFieldCheckedInDateRange;
		private string displaySinceDate;
		private DateTime selectedSinceDate;
		private DateTime selectedFromDate;
		private DateTime selectedToDate;
		private bool selectedSinceDateEnable;
		private bool selectedFromDateEnable;
		private bool selectedToDateEnable;
		private bool bayMapObsChecked;

		/// <summary>
		/// The option setters act only when set to true; setting one false just raises the change
		/// notice, so unticking never reloads.
		/// </summary>
		public bool ButtonEmptyReportChecked
		{
			get { return buttonEmptyReportChecked; }
			set
			{
				buttonEmptyReportChecked = value;
				OnPropertyChanged("ButtonEmptyReportChecked");
				if (ButtonEmptyReportChecked)
				{
					SelectedSinceDateEnable = false;
					SelectedFromDateEnable = false;
					SelectedToDateEnable = false;
				}
			}
		}
		public bool ButtonFieldTodayChecked
		{
			get { return buttonFieldTodayChecked; }
			set
			{
				buttonFieldTodayChecked = value;
				OnPropertyChanged("ButtonFieldTodayChecked");
				if (ButtonFieldTodayChecked)
				{
					SelectedSinceDateEnable = false;
					SelectedFromDateEnable = false;
					SelectedToDateEnable = false;
					// The range runs from midnight today to now.
					StartDate = DateTime.Now.Date;
					EndDate = DateTime.Now;
					// At 14:30, for example, the query covers 00:00 to 14:30 of the same local
					// day.
					LoadBayMapList(StartDate, EndDate);
				}
			}
		}
		public bool ButtonFieldTodayYesterdayChecked
		{
			get { return buttonFieldTodayYesterdayChecked; }
			set
			{
				buttonFieldTodayYesterdayChecked = value;
				OnPropertyChanged("ButtonFieldTodayYesterdayChecked");
				if (ButtonFieldTodayYesterdayChecked)
				{
					SelectedSinceDateEnable = false;
					SelectedFromDateEnable = false;
					SelectedToDateEnable = false;
					// At 14:30 this gives 00:00 of the previous day to 14:30 today, about 38.5
					// hours.
					StartDate = DateTime.Now.Date.AddDays(-1);
					EndDate = DateTime.Now;
					LoadBayMapList(StartDate, EndDate);
				}
			}
		}

		public bool ButtonFieldCheckedSinceDate
		{
			get { return buttonFieldCheckedSinceDate; }
			set
			{
				buttonFieldCheckedSinceDate = value;
				OnPropertyChanged("ButtonFieldCheckedSinceDate");
				if (ButtonFieldCheckedSinceDate)
				{
					// Only enables the since picker; the list reloads when SelectedSinceDate is
					// next set, not here.
					SelectedSinceDateEnable = true;
					SelectedFromDateEnable = false;
					SelectedToDateEnable = false;
				}
			}
		}
		public bool ButtonFieldCheckedInDateRange
		{
			get { return buttonFieldCheckedInDateRange; }
			set
			{
				buttonFieldCheckedInDateRange = value;
				OnPropertyChanged("ButtonFieldCheckedInDateRange");
				if (ButtonFieldCheckedInDateRange)
				{
					SelectedFromDateEnable = true;
					SelectedToDateEnable = true;
					SelectedSinceDateEnable = false;
				}
			}
		}
		public string DisplaySinceDate
		{
			get { return displaySinceDate; }
			set
			{
				displaySinceDate = value;
				OnPropertyChanged("DisplaySinceDate");
			}
		}
		/// <summary>
		/// Reloads every time the date is set, whichever option is checked, covering the chosen
		/// date up to the current moment.
		/// </summary>
		public DateTime SelectedSinceDate
		{
			get { return selectedSinceDate; }
			set
			{
				selectedSinceDate = value;
				OnPropertyChanged("SelectedSinceDate");
				StartDate = SelectedSinceDate;
				EndDate = DateTime.Now;
				LoadBayMapList(StartDate, EndDate);
			}
		}
		public DateTime SelectedFromDate
		{
			get { return selectedFromDate; }
			set
			{
				// Changing either end reloads with both ends: start at SelectedFromDate, end at
				// CRDateTimeHelper.EndOfDay applied to SelectedToDate.
				selectedFromDate = value;
				OnPropertyChanged("SelectedFromDate");
				StartDate = SelectedFromDate;
				EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);
				LoadBayMapList(StartDate, EndDate);
			}
		}
		public DateTime SelectedToDate
		{
			get { return selectedToDate; }
			set
			{
				selectedToDate = value;
				OnPropertyChanged("SelectedToDate");
				StartDate = SelectedFromDate;
				EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);
				LoadBayMapList(StartDate, EndDate);
			}
		}
		public bool SelectedSinceDateEnable
		{
			get { return selectedSinceDateEnable; }
			set
			{
				selectedSinceDateEnable = value;
				OnPropertyChanged("SelectedSinceDateEnable");
			}
		}
		public bool SelectedFromDateEnable
		{
			get { return selectedFromDateEnable; }
			set
			{
				selectedFromDateEnable = value;
				OnPropertyChanged("SelectedFromDateEnable");
			}
		}
		public bool SelectedToDateEnable
		{
			get { return selectedToDateEnable; }
			set
			{
				selectedToDateEnable = value;
				OnPropertyChanged("SelectedToDateEnable");
			}
		}
		/// <summary>
		/// Toggling reloads with the range of the checked option; LoadBayMapList reads the new
		/// flag, so both branches run the same steps.
		/// </summary>
		public bool BayMapObsChecked
		{
			get { return bayMapObsChecked; }
			set
			{
				bayMapObsChecked = value;
				OnPropertyChanged("BayMapObsChecked");
				if (BayMapObsChecked)
				{
					// If several options are true, each reload clears the list first, so the last
					// matching block decides the rows; with only empty report set, nothing
					// reloads.
					if (ButtonFieldTodayChecked)
					{
						StartDate = DateTime.Now.Date;
						EndDate = DateTime.Now;
						LoadBayMapList(StartDate, EndDate);
					}
					if (ButtonFieldTodayYesterdayChecked)
					{
						StartDate = DateTime.Now.Date.AddDays(-1);
						EndDate = DateTime.Now;
						LoadBayMapList(StartDate, EndDate);
					}
					if (ButtonFieldCheckedSinceDate)
					{
						StartDate = SelectedSinceDate;
						EndDate = DateTime.Now;
						LoadBayMapList(StartDate, EndDate);
					}
					if (ButtonFieldCheckedInDateRange)
					{
						StartDate = SelectedFromDate;
						EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);
						LoadBayMapList(StartDate, EndDate);
					}
				}
				else
				{
					if (ButtonFieldTodayChecked)
					{
						StartDate = DateTime.Now.Date;
						EndDate = DateTime.Now;
						LoadBayMapList(StartDate, EndDate);
					}
					if (ButtonFieldTodayYesterdayChecked)
					{
						StartDate = DateTime.Now.Date.AddDays(-1);
						EndDate = DateTime.Now;
						LoadBayMapList(StartDate, EndDate);
					}
					if (ButtonFieldCheckedSinceDate)
					{
						StartDate = SelectedSinceDate;
						EndDate = DateTime.Now;
						LoadBayMapList(StartDate, EndDate);
					}
					if (ButtonFieldCheckedInDateRange)
					{
						StartDate = SelectedFromDate;
						EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);
						LoadBayMapList(StartDate, EndDate);
					}
				}
			}
		}

		private ICommand selectCommand;
		public ICommand SelectCommand
		{
			get
			{
				if (selectCommand == null)
				{
					selectCommand = new DelegateCommand(SelectCommandPressed);
				}
				return selectCommand;
			}
		}
		/// <summary>
		/// After LoadBayMapObservations this creates a new report; otherwise it adds rows to the
		/// main view's current bayMapReport, which must then be non-null.
		/// </summary>
		public void SelectCommandPressed()
		{
			var dBInfo = app.NavigationState.dbinfo;
			if (addNewBayMapReportViewModel != null)
			{
				// The report is saved before its field rows are built, each row pointing at it
				// through BayMapReportID; FarmContactID is copied only if a map has been listed.
				var bayMapReport = new BayMapReport(dBInfo);
				bayMapReport.FarmID = farm1.FarmID;
				if (this.bayMap != null)
				{
					bayMapReport.FarmContactID = this.bayMap.FarmContactID;
				}
				// Local now in ticks; BayMapObservationDateListViewModel turns these back into the
				// shown date.
				bayMapReport.ReportDateTicks = DateTime.Now.Ticks;
				bayMapReport.Save();
				// Only ticked rows become BayMapReportField records, one per map; with nothing
				// ticked the report is saved without fields.
				foreach (BayMaplistViewModel f in BayMapLists)
				{
					if (f.BayMapIsSelected)
					{
						var bayMapReportFld = new BayMapReportField(dBInfo);
						bayMapReportFld.BayMapReportID = bayMapReport.BayMapReportID;
						bayMapReportFld.BayMapID = f.bayMap.BayMapID;
						bayMapReportFld.Save();
					}
				}
				// The date list is reloaded so the new report appears, then its fields fill the
				// main view's observation list.
				this.bayMaps_MainViewModel.LoadDateList();
				this.bayMaps_MainViewModel.LoadBayMapObservationData(bayMapReport);
			}
			else
			{
				foreach (BayMaplistViewModel f in BayMapLists)
				{
					if (f.BayMapIsSelected)
					{
						var bayMapReportFld = new BayMapReportField(dBInfo);
						// No new report on this path; the rows join the report already shown.
						bayMapReportFld.BayMapReportID = bayMaps_MainViewModel.bayMapReport.BayMapReportID;
						bayMapReportFld.BayMapID = f.bayMap.BayMapID;
						bayMapReportFld.Save();
					}
				}
				this.bayMaps_MainViewModel.LoadBayMapObservationData(bayMaps_MainViewModel.bayMapReport);
			}
			// Both paths end by disabling the pickers and calling CloseParentWindow.
			CancelCommandPressed();

		}
		private ICommand cancelCommand;
		public ICommand CancelCommand
		{
			get
			{
				if (cancelCommand == null)
				{
					cancelCommand = new DelegateCommand(CancelCommandPressed);
				}
				return cancelCommand;
			}
		}
		public void CancelCommandPressed()
		{
			SelectedSinceDateEnable = false;
			SelectedFromDateEnable = false;
			SelectedToDateEnable = false;
			CloseParentWindow();
		}
	}
}
