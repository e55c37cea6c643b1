/*
 * Shows one report in detail: SetApp fills the date, the creator, the description and one row per
 * report field, or blanks everything when given null. Editing the description writes it back to
 * the report and saves it. The add command opens the map picker for the shown report, and printing
 * builds the report data and launches a PDF on a background task. Field create, update and destroy
 * notifications for the shown report keep the rows in step.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
namespace DalbeZo.Views.Reports.SwatMap3DReportEditor.SwatMap3DReportMainView
{
    /// <summary>
    /// Interaction logic for SwatMap3DReportSelectedView.xaml
    /// </summary>
    public partial class SwatMap3DReportSelectedView : UserControl
    {
        public SwatMap3DReportSelectedView()
        {
            InitializeComponent();
        }
    }
    [CropRecordsPCL.SRDITransient]
    public class SwatMap3DReportSelectedView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Both services are injected and used only by PrintReport.
        /// </summary>
        private CropRecordsPCL.Reports.ReportsLauncher _reportsLauncher;
        private CropRecordsPCL.Reports.SwatMaps3DReportXMLLoader _swatMaps3DReportXmlLoader;

        private Farm_Desktop farm1;
		private ClientDeviceUser clientDeviceUser;
		/// <summary>
		/// The report on display, or null when none is shown. It is read by the commands, the
		/// description setter and the event filters.
		/// </summary>
		public CropRecordsClientDB.Map3DReport map3DReport;

        /// <summary>
        /// Guid.Empty while no report is shown. The main view model compares this ID to decide
        /// highlighting and whether to reset this view.
        /// </summary>
        Guid map3DReportID;
        Boolean reportExists;
        private String selectedReportDate;
        private String createdby;
        private String selectedReportDescription;

        public SwatMap3DReportSelectedView_ViewModel(CropRecordsPCL.Reports.ReportsLauncher reportsLauncher, CropRecordsPCL.Reports.SwatMaps3DReportXMLLoader swatMaps3DReportXmlLoader)
        {
            _reportsLauncher = reportsLauncher;
            _swatMaps3DReportXmlLoader = swatMaps3DReportXmlLoader;
            map3DReportID = Guid.Empty;
            // The list is created once here. SetApp clears it instead of replacing it, so bindings
            // keep pointing at the same instance.
            Map3dReportFieldRows = new BindingList<SwatMap3DReportFieldRow_ViewModel>();
        }
        public Guid Map3DReportID
        {
            get { return map3DReportID; }
        }
        public BindingList<SwatMap3DReportFieldRow_ViewModel> Map3dReportFieldRows { get; set; }
		/// <summary>
		/// Clearing the rows before anything else means switching reports never mixes rows from the
		/// old report and the new one.
		/// </summary>
		public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm1, Map3DReport map3DReport)
		{
			App = app;
			this.farm1 = farm1;
			this.clientDeviceUser = clientDeviceUser;

			this.map3DReport = map3DReport;
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Map3dReportFieldRows);
			if (map3DReport == null)
			{
				map3DReportID = Guid.Empty;
				SelectedReportDate = "";
				// The backing field is set directly so the description setter does not save, and
				// the change is then announced under the property name so a bound TextBox updates.
				selectedReportDescription = "";

				RaisePropertyChanged("SelectedReportDescription");
				CreatedBy = "";
			}
			else
			{
				map3DReportID = map3DReport.Map3DReportID;
				// Ticks are read as UTC and converted to local time before being formatted with a
				// short weekday name.
				DateTime reportDate = new DateTime(map3DReport.ReportDateTicks, DateTimeKind.Utc).ToLocalTime();
				SelectedReportDate = reportDate.ToString("ddd MMM dd, yyyy");
				selectedReportDescription = map3DReport.Description;
				RaisePropertyChanged("SelectedReportDescription");
				CreatedBy = map3DReport.FarmContact.Contact.FullName;
				// Each stored field of the report becomes one row through AddRow, in the order the
				// manager returns them.
				List<Map3DReportField> map3DReportFields = Map3DReport_Manager.GetMap3DReportFields(map3DReport);
				foreach (Map3DReportField swatMap3Dreportfield in map3DReportFields)
				{
					AddRow(swatMap3Dreportfield);
				}
			}
			// True exactly when a report was passed in.
			ReportExists = (map3DReport != null);
		}
		/// <summary>
		/// The row receives the current report and farm as well as its field, so map3DReport must
		/// be set before rows are added.
		/// </summary>
		private void AddRow(CropRecordsClientDB.Map3DReportField swatMap3Dreportfield)
        {
            SwatMap3DReportFieldRow_ViewModel row = new SwatMap3DReportFieldRow_ViewModel();
            row.SetSwatMap3DReportDetail(map3DReport, farm1, swatMap3Dreportfield);
            Map3dReportFieldRows.Add(row);
        }
        public Boolean ReportExists
        {
            get { return reportExists; }
            set
            {
                reportExists = value;
                OnPropertyChanged("ReportExists");
            }
        }
        public String SelectedReportDate
        {
            get { return selectedReportDate; }
            set
            {
                selectedReportDate = value;
                OnPropertyChanged("SelectedReportDate");
            }
        }
        public String CreatedBy
        {
            get { return createdby; }
            set
            {
                createdby = value;
                OnPropertyChanged("CreatedBy");
            }
        }

        /// <summary>
        /// Only a real change goes further: the new text is announced, and when a report is loaded
        /// whose stored description differs, the text is written to it and saved. As a result, each
        /// value the binding pushes can cause a save.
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

                    if (map3DReport != null && map3DReport.Description != SelectedReportDescription)
                    {
                        map3DReport.Description = SelectedReportDescription;
                        map3DReport.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Drops the row from the list without disposing it, unlike RemoveRows.
        /// </summary>
        public void RemoveChildViewModel(SwatMap3DReportFieldRow_ViewModel swatMap3DReportObservationDataListViewModel)
        {
            Map3dReportFieldRows.Remove(swatMap3DReportObservationDataListViewModel);
        }
        #region Add Field Command
        private ICommand addSwatMap3DFieldCommand;
        public ICommand AddSwatMap3DFieldCommand
        {
            get { return addSwatMap3DFieldCommand ?? (addSwatMap3DFieldCommand = new DelegateCommand(AddSwatMap3DFieldAction)); }
        }
        /// <summary>
        /// Opens the 700 by 800 map picker for the report currently shown, with a new view model
        /// each time.
        /// </summary>
        void AddSwatMap3DFieldAction()
        {
            SwatMap3DAddFields.SwatMap3DAddFieldsView_ViewModel SwatMap3DAddFields_ViewModel = new SwatMap3DAddFields.SwatMap3DAddFieldsView_ViewModel();
            SwatMap3DAddFields_ViewModel.SetMap3DReport(App, farm1, map3DReport);


            App.DisplayWPFWindow(null, "Select 3D Maps", System.Windows.ResizeMode.NoResize,
                new SwatMap3DAddFields.SwatMap3DAddFieldsView(), SwatMap3DAddFields_ViewModel, 700, 800);
        }
        #endregion
        #region Print Command
        private ICommand printCommand;
        public ICommand PrintCommand
        {
            get
            {
                return printCommand ?? (printCommand = new DelegateCommand(PrintReport));
            }
        }

        private Boolean isPrinting;

        public Boolean IsPrinting
        {
            get { return isPrinting; }
            set
            {
                isPrinting = value;
                RaisePropertyChanged("IsPrinting");
            }
        }

        /// <summary>
        /// The work runs on a task started on the default scheduler, off the calling thread.
        /// Nothing is printed unless a report is loaded and ExistsInDatabase is true. The finally
        /// block sets IsPrinting back to false even when loading or printing throws.
        /// </summary>
        public void PrintReport()
        {
            Task printorderTask = new Task(() =>
            {
                try
                {
                    IsPrinting = true;
                    if(map3DReport != null && map3DReport.ExistsInDatabase)
                    {
                        CropRecordsPCL.Reports.SwatMap3DReportXML swatMaps3DReportXml = _swatMaps3DReportXmlLoader.LoadReport(map3DReport, farm1);
                        _reportsLauncher.PrintAndLaunchPDF(swatMaps3DReportXml);

                    }
                }
                finally
                {
                    IsPrinting = false;
                }

            }
            );
            printorderTask.Start();
        }

        #endregion
        /// <summary>
        /// Both handlers are added together and only once, guarded by SubscribedToEvents; App must
        /// be set beforehand.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Map3DReport_EventArgs>.AddHandler(App.crNotificationSource, "Map3DReport_Event", On_Map3DReport_Event);
                WeakEventManager<CREventSource, Map3DReportField_EventArgs>.AddHandler(App.crNotificationSource, "Map3DReportField_Event", On_Map3DReportField_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Map3DReport_EventArgs>.RemoveHandler(App.crNotificationSource, "Map3DReport_Event", On_Map3DReport_Event);
                WeakEventManager<CREventSource, Map3DReportField_EventArgs>.RemoveHandler(App.crNotificationSource, "Map3DReportField_Event", On_Map3DReportField_Event);
            }
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Only events for the shown report pass the filter, and a null map3DReport lets none
        /// through.
        /// </summary>
        public void On_Map3DReport_Event(object Source, Map3DReport_EventArgs args)
        {
            if (map3DReport != null && args.Map3DReportID == map3DReport.Map3DReportID)
            {
                switch (args.EventTypeVerb)
                {
                    case CREventTypeVerb.Create:
                        break;
                    case CREventTypeVerb.Update:
						break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Handles field changes for the shown report only. Create loads the field by ID from the
        /// report's database info and appends a row, Update reloads matching rows in place, Destroy
        /// removes them, and other verbs are ignored.
        /// </summary>
        public void On_Map3DReportField_Event(object Source, Map3DReportField_EventArgs args)
        {
            if (map3DReport != null && args.Map3DReportID == map3DReport.Map3DReportID)
            {
				if (args.EventTypeVerb == CREventTypeVerb.Create)
				{
					Map3DReportField swatMap3Dreportfield = new Map3DReportField(map3DReport.DBInfo, args.Map3DReportFieldID);
					AddRow(swatMap3Dreportfield);
				}
				else if (args.EventTypeVerb == CREventTypeVerb.Update)
				{
					UpdateRows(args.Map3DReportFieldID);
				}
				else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
				{
					RemoveRows(args.Map3DReportFieldID);
				}
			}
		}
		/// <summary>
		/// Rows are collected before removal, because a BindingList cannot be changed during its
		/// own foreach; each removed row is disposed.
		/// </summary>
		private void RemoveRows(Guid Map3DReportFieldID)
		{
			List<SwatMap3DReportFieldRow_ViewModel> removelist = new List<SwatMap3DReportFieldRow_ViewModel>();
			foreach (SwatMap3DReportFieldRow_ViewModel row in Map3dReportFieldRows)
			{
				if (row.Map3DReportFieldID == Map3DReportFieldID)
				{
					removelist.Add(row);
				}
			}
			foreach (SwatMap3DReportFieldRow_ViewModel row in removelist)
			{
				Map3dReportFieldRows.Remove(row);
				row.Dispose();
			}
		}
		/// <summary>
		/// Reload is called on every row with the given ID, and the list itself is left unchanged.
		/// </summary>
		private void UpdateRows(Guid Map3DReportFieldID)
		{
			foreach (SwatMap3DReportFieldRow_ViewModel row in Map3dReportFieldRows)
			{
				if (row.Map3DReportFieldID == Map3DReportFieldID)
				{
					row.Reload();
				}
			}
		}
	}

}
