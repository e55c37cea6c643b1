/*
 * Backs one entry in the main screen's list of saved bay-map reports. LoadDateInfo copies the
 * report's ID, date and description, and pressing the entry shows that report in
 * BayMaps_ViewModel.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.BayMaps.BayMapMainView
{
	public class BayMapObservationDateListViewModel : ViewModelBase
	{
		private BayMaps_ViewModel bayMaps_MainViewModel;
		private BayMapReport bayMapReport;
		public BayMapObservationDateListViewModel()
		{

		}
		public Guid BayMapReportID
		{
			get { return bayMapReportID; }
			set
			{
				bayMapReportID = value;
				OnPropertyChanged("BayMapReportID");
			}
		}
		public long ReportDateTicks
		{
			get { return reportDateTicks; }
			set
			{
				reportDateTicks = value;
				OnPropertyChanged("ReportDateTicks");
			}
		}
		public string ReportDate
		{
			get { return reportDate; }
			set
			{
				reportDate = value;
				OnPropertyChanged("ReportDate");
			}
		}
		public string Description
		{
			get { return description; }
			set { description = value; OnPropertyChanged("Description"); }
		}
		private Guid bayMapReportID;
		private long reportDateTicks;
		private string reportDate;
		private string description;
		public void LoadDateInfo(BayMapReport bayMapReport, BayMaps_ViewModel bayMaps_MainViewModel)
		{
			this.bayMapReport = bayMapReport;
			this.bayMaps_MainViewModel = bayMaps_MainViewModel;
			BayMapReportID = bayMapReport.BayMapReportID;
			// The time of day is dropped, so reports from the same day show the same text.
			DateTime dt = new DateTime(bayMapReport.ReportDateTicks);
			ReportDate = dt.ToString("MMM dd yyyy");
			Description = bayMapReport.Description;
			ReportDateTicks = bayMapReport.ReportDateTicks;
		}
		private ICommand pressedItem;
		public ICommand PressedItem
		{
			get
			{
				if (pressedItem == null)
				{
					pressedItem = new DelegateCommand(PressedItemPressed);
				}
				return pressedItem;
			}
		}

		/// <summary>
		/// LoadBayMapObservationData must run before SelectedReportDescription is set: it makes
		/// this report current, so the setter compares against this report and saves nothing when
		/// the text matches. Set the other way round, with report A shown and this report B, B's
		/// description would be saved into A.
		/// </summary>
		private void PressedItemPressed()
		{
			bayMaps_MainViewModel.ReportLoadGridEnable = true;
			bayMaps_MainViewModel.ReportLoadGridVisible = true;
			bayMaps_MainViewModel.LoadBayMapObservationData(bayMapReport);
			bayMaps_MainViewModel.SelectedReportDate = ReportDate;
			bayMaps_MainViewModel.SelectedReportDescription = Description;
			// Only stores this entry in the main view model.
			bayMaps_MainViewModel.RemovedatelistChilds(this);
		}
	}
}
