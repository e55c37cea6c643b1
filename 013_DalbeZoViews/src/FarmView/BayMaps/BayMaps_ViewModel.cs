/*
 * Runs the main bay-map reports screen: a list of saved reports and, for the chosen one, a list of
 * the bay maps it holds. SetApp must be called first, since it stores the app and farm that every
 * load, dialog and print reads. The public bayMapReport field is the shared current report:
 * LoadBayMapObservationData sets it, and the description setter, the add-observations dialog and
 * printing all act on it. The two dialog view models are created once and reused each time their
 * window opens, so their state carries over.
 */
using DalbeZo.Views.FarmView.BayMaps.BayMapAddNewReport;
using DalbeZo.Views.FarmView.BayMaps.BayMapMainView;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.BayMaps
{
	public class BayMaps_ViewModel : ViewModelBase
	{
		private readonly BayMapReportXMLLoader bayMapReportXmlLoader;
        private readonly ReportsLauncher reportsLauncher;
        private Farm_Desktop farm1;
		public BayMaps_ViewModel(BayMapReportXMLLoader bayMapReportXmlLoader, ReportsLauncher reportsLauncher)
		{
			this.bayMapReportXmlLoader = bayMapReportXmlLoader;
			this.reportsLauncher = reportsLauncher;
			addNewBayMapReportViewModel = new AddNewBayMapReportViewModel();
			addNewBayMapObservationReportViewModel = new AddNewBayMapObservationReportViewModel();
			BayMapReportDateList = new BindingList<BayMapObservationDateListViewModel>();
			ObservationMapListInfo = new BindingList<BayMapObservationDataViewModel>();
		}

		public BindingList<BayMapObservationDateListViewModel> BayMapReportDateList { get; set; }

		/// <summary>
		/// Assigned here only by LoadBayMapObservationData; null until a report is loaded.
		/// </summary>
		public BayMapReport bayMapReport;
		public BindingList<BayMapObservationDataViewModel> ObservationMapListInfo { get; set; }
		public void SetApp(CropRecordsApp app, Farm_Desktop farm1)
		{
			this.App = app;
			this.farm1 = farm1;
			LoadDateList();
			ReportLoadGridEnable = false;
			ReportLoadGridVisible = false;
		}
		public void LoadDateList()
		{
			BayMapReportDateList.Clear();
			// Rebuilt from scratch on each call, one entry per report returned by
			// BayMapReport_Manager.
			List<BayMapReport> bayMapReports = BayMapReport_Manager.GetBayMapReports(farm1, false);
			foreach (BayMapReport bayMapReport in bayMapReports)
			{
				var bayMapObservationDateListViewModel = new BayMapObservationDateListViewModel();
				bayMapObservationDateListViewModel.LoadDateInfo(bayMapReport, this);
				BayMapReportDateList.Add(bayMapObservationDateListViewModel);
			}
		}
		/// <summary>
		/// One report-field record can give several maps; their rows share that record, so deleting
		/// through any of them deletes the shared record.
		/// </summary>
		public void LoadBayMapObservationData(BayMapReport bayMapReport)
		{
			this.bayMapReport = bayMapReport;
			ObservationMapListInfo.Clear();
			List<BayMapReportField> bayMapReportFields = BayMapReport_Manager.BayMapReportFields(bayMapReport, false);
			foreach (var bayMapReportField in bayMapReportFields)
			{
				List<BayMap> bayMaps = BayMapReportField_Manager.GetBayMapDetails(bayMapReportField);
				foreach (BayMap bayMap in bayMaps)
				{
					var bayMapObservationDataViewModel = new BayMapObservationDataViewModel();
					bayMapObservationDataViewModel.SetBayMapDetail(bayMap, farm1, bayMapReportField, this);
					ObservationMapListInfo.Add(bayMapObservationDataViewModel);
				}
			}
		}
		public void RemoveChildViewModel(BayMapObservationDataViewModel bayMapObservationDataViewModel)
		{
			ObservationMapListInfo.Remove(bayMapObservationDataViewModel);
		}
		/// <summary>
		/// Only records the pressed entry; nothing is removed from BayMapReportDateList.
		/// </summary>
		public void RemovedatelistChilds(BayMapObservationDateListViewModel bayMapObservationDateListViewModel)
		{
			this.bayMapObservationDateListViewModel = bayMapObservationDateListViewModel;
		}
		
		public bool ReportLoadGridVisible
		{
			get { return reportLoadGridVisible; }
			set 
			{
				reportLoadGridVisible = value;
				OnPropertyChanged("ReportLoadGridVisible");
			}
		}
		public bool ReportLoadGridEnable
		{
			get { return reportLoadGridEnable; }
			set 
			{ 
				reportLoadGridEnable = value;
				OnPropertyChanged("ReportLoadGridEnable");
			}
		}
		public string SelectedReportDate
		{
			get { return selectedReportDate; }
			set 
			{
				selectedReportDate = value;
				OnPropertyChanged("SelectedReportDate");
			}
		}
		/// <summary>
		/// Saves only on a real change that also differs from the current report's stored text,
		/// then rebuilds the date list so entries show it; with no current report the text is just
		/// kept.
		/// </summary>
		public string SelectedReportDescription
		{
			get { return selectedReportDescription; }
			set 
			{
				if (selectedReportDescription != value)
				{
					selectedReportDescription = value;
					OnPropertyChanged("SelectedReportDescription");
					if (bayMapReport != null)
					{
						if (bayMapReport.Description != SelectedReportDescription)
						{
							bayMapReport.Description = SelectedReportDescription;
							bayMapReport.Save();
							LoadDateList();
						}
					}
				}
			}
		}
		private AddNewBayMapReportViewModel addNewBayMapReportViewModel;
		private BayMapObservationDateListViewModel bayMapObservationDateListViewModel;
		private AddNewBayMapObservationReportViewModel addNewBayMapObservationReportViewModel;
		private bool reportLoadGridVisible;
		private bool reportLoadGridEnable;
		private string selectedReportDate;
		private string selectedReportDescription;
		private ICommand addReportBtnPressed;
		public ICommand AddReportBtnPressed
		{
			get
			{
				if (addReportBtnPressed == null)
				{
					addReportBtnPressed = new DelegateCommand(AddNewReport);
				}
				return addReportBtnPressed;

			}
		}
		private void AddNewReport()
		{
			// The old report's rows are cleared before the dialog opens, even if it is then
			// cancelled.
			ObservationMapListInfo.Clear();
			addNewBayMapReportViewModel.LoadBayMaps(App, farm1, this);
            App.DisplayWPFWindow(null, "Add Bay Maps", System.Windows.ResizeMode.NoResize, new AddNewBayMapReportView(), addNewBayMapReportViewModel,700,800);
        }
		private ICommand addBayObsPressed;
		public ICommand AddBayObsPressed
		{
			get
			{
				if (addBayObsPressed == null)
				{
					addBayObsPressed = new DelegateCommand(AddNewBaymapObservations);
				}
				return addBayObsPressed;
			}
		}
		private void AddNewBaymapObservations()
		{
			// Passing true for both flags also ticks BayMapObsChecked in the dialog, so it opens
			// on today's maps via the most-recent query and adds selections to the current
			// bayMapReport.
			addNewBayMapObservationReportViewModel.LoadBayMapObsForMainWindow(App, this, true, true, farm1);
            App.DisplayWPFWindow(null, "Add Bay Maps", System.Windows.ResizeMode.NoResize, new AddNewBayMapObservationReportView(), addNewBayMapObservationReportViewModel,700,800);
        }
		private ICommand printCommand;
		public ICommand PrintCommand
		{
			get
			{
				if (printCommand == null)
				{
					printCommand = new DelegateCommand(PrintButtonPressed);
				}
				return printCommand;
			}
		}

		/// <summary>
		/// Prints whichever report LoadBayMapObservationData last loaded, for the app's selected
		/// device user.
		/// </summary>
		private void PrintButtonPressed()
		{

			var user = App.Data.SelectedClientDeviceUser;
			BayMapReportXML reportxml = bayMapReportXmlLoader.LoadReport(farm1, user, bayMapReport);
			reportsLauncher.PrintAndLaunchPDF(reportxml);
			
		}
	}
}
