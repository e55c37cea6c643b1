/*
 * Shows a company's farms as rows against columns of standard responsibilities for a selected
 * season, and prints or exports those responsibilities. The constructor fills the season list and
 * the column headers. SetApp stores App and the company and sets a flag, so that FinishLoading
 * then sets the company name and header and builds the farm rows. Changing CropYear rebuilds the
 * rows for the new season. Responsibility events from App's notification source are passed to the
 * matching rows. Print and export fetch every responsibility from the server in a background task,
 * then build the report on the synchronization context that was captured.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.ComponentModel;
using System.Net.Http;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF;
using CropRecordsPCL.Reports;
using System.Diagnostics;
using NLog;
using Sentry;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;
using RenraTec.CSV;
using System.IO;


namespace DalbeZo.Views.Logistics
{
    [SRDITransient]
    public class CompanyFarmResponsibilitiesView_ViewModel : ViewModelBase
    {
        #region Designer Attributes
        private string _companyName = "";
        private string _cropYear = "";
        private CropRecordsClientDB.DBInfo _dbinfo;
        private CropRecordsClientDB.Company _company;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private readonly ReportsLauncher _reportsLauncher;
        private readonly CompanyResponsibilitiesReportLoader _companyResponsibilitiesReportLoader;
		private MELLAREXServerConnection _serverConnection;

		#endregion Designer Attributes

		private readonly IServiceProvider _serviceProvider;

		/// <summary>
		/// This list is emptied and refilled by GetFarms, with one row view model per farm, and it
		/// is cleared again in Dispose.
		/// </summary>
		public BindingList<CompanyFarmResponsibilitiesView_Row_ViewModel> Farms { get; set; } = new BindingList<CompanyFarmResponsibilitiesView_Row_ViewModel>();
        public BindingList<CompanyFarmResponsibilitiesView_ColumnHeader_ViewModel> ColumnHeaders { get; set; } = new BindingList<CompanyFarmResponsibilitiesView_ColumnHeader_ViewModel>();

        public override Type WPFViewType()
        {
            return typeof(CompanyFarmResponsibilitiesView);
        }
        #region Binding Views
        public BindingList<string> CropYears { get; set; } = new BindingList<string>();
        #endregion Binding Views
        #region Implement Properties
        public string CompanyName
        {
            get { return _companyName; }
        }
        public string CropYear
        {
            get { return _cropYear; }
            set
            {
                // Every set rebuilds all the rows; each row is given App and _company, and only
                // SetApp assigns those.
                _cropYear = value;
                RaisePropertyChanged("CropYear");
				GetFarms();
            }
        }
		#endregion Implement Properties

		public CompanyFarmResponsibilitiesView_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection,
            ReportsLauncher reportsLauncher, CompanyResponsibilitiesReportLoader companyResponsibilitiesReportLoader,
            IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _reportsLauncher = reportsLauncher;
            _companyResponsibilitiesReportLoader = companyResponsibilitiesReportLoader;
            GetCropYears();
            GetColumnHeaders();
        }
        private void GetCropYears()
        {
            ViewModelBase_Manager.ClearBindingList<string>(this.CropYears);

            // Seasons are listed newest first, two per year, from next year down to 2001. For
            // example, in 2024 the list starts Fall 2025, Spring 2025, Fall 2024 and ends with
            // Spring 2001.
            for (int year = DateTime.Now.Year + 1; year > 2000; year--)
            {
                CropYears.Add($"Fall {year}");
                CropYears.Add($"Spring {year}");
            }

            // Set default value
            var current = DateTime.Now;
            // The default is written to the field rather than through the setter, so no farm rows
            // are built before SetApp. July to December select Fall of the current year and
            // January to June select Spring; for example, August 2024 gives "Fall 2024".
            _cropYear = current.Month > 6 ? $"Fall {current.Year}" : $"Spring {current.Year}";
            RaisePropertyChanged("CropYear");
        }

        private void GetFarms()
        {
            ViewModelBase_Manager.ClearBindingList<CompanyFarmResponsibilitiesView_Row_ViewModel>(this.Farms);
            var farms = ClientDeviceUserManager.Farms(_clientDeviceUser, true, false, true);

            foreach (var farm in farms)
            {
                // Each row is resolved from the injected service provider and then filled by
                // SetFarm for the selected season.
                var view = _serviceProvider.GetRequiredService<CompanyFarmResponsibilitiesView_Row_ViewModel>();
                view.SetFarm(App, _company, farm, _cropYear);
                Farms.Add(view);
            }
        }
        private void GetFarmContacts()
        {
        }
        /// <summary>
        /// SetApp sets this flag and FinishLoading clears it, so the name, the header and the farm
        /// rows are built once per SetApp call and not on every FinishLoading.
        /// </summary>
        bool _setAppNeedsCompleted = false;
        public void SetApp(CropRecordsApp app, Company company)
        {
            this.App = app;
            // The company must not be null, because its DBInfo is read here.
            _dbinfo = company.DBInfo;
            _company = company;

            _setAppNeedsCompleted = true;
        }
        public override void FinishLoading()
        {
            if (_setAppNeedsCompleted)
            {
                _companyName = _company.CompanyName;
                RaisePropertyChanged("CompanyName");

                base.HeaderText = $"Responsibilities-{_companyName}";
                GetFarms();
                _setAppNeedsCompleted = false;
            }
            base.FinishLoading();
        }
		#region ColumnHeaders and Data
		// The column headers are based on what responsibilities are set as standard.
		private void GetColumnHeaders()
		{
			// This is called only from the constructor, and it appends one column per standard
			// responsibility without clearing ColumnHeaders first.
			var responsibilities = ICompanyFarmResponsibility_Manager.StandardResponsibilities();
			foreach (var responsibility in responsibilities)
			{
				ColumnHeaders.Add(new CompanyFarmResponsibilitiesView_ColumnHeader_ViewModel(responsibility.Title, responsibility.Tag));
			}
		}

		#endregion ColumnHeaders and Data

		#region Event Handling

		public override void SubscribeEvents()
		{
			// The SubscribedToEvents guard stops the handler from being registered twice, while
			// the base method is still called every time.
			if (!base.SubscribedToEvents)
			{
				// WeakEventManager keeps only a weak reference to the handler, so the notification
				// source does not keep this view model alive. The event name string must match the
				// event declared on CREventSource.
				WeakEventManager<CREventSource, CompanyFarmResponsibility_EventArgs>.AddHandler(App.crNotificationSource, "CompanyFarmResponsibility_Event", On_CompanyFarmResponsibility_Event);
			}
			base.SubscribeEvents();
		}
		public override void UnsubscribeEvents()
		{
			if (base.SubscribedToEvents)
			{
				WeakEventManager<CREventSource, CompanyFarmResponsibility_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyFarmResponsibility_Event", On_CompanyFarmResponsibility_Event);
			}
			base.UnsubscribeEvents();
		}
		public void On_CompanyFarmResponsibility_Event(object source, CompanyFarmResponsibility_EventArgs args)
		{
			// Events for other companies are ignored. Within this company, only rows whose ID
			// equals the event's farm are updated, and only when the event's season string exactly
			// equals the selected one, for example "Fall 2024".
			if (args.CompanyID != _company.CompanyID)
			{
				return;
			}
			foreach (var farm in Farms)
			{
				if (farm.ID == args.FarmID && _cropYear == args.Season)
				{
					farm.On_CompanyFarmResponsibility_Event(args);
				}
			}
		}


		#endregion Event Handling

		#region Reports

		/// <summary>
		/// Each get returns a new command. When run, it asks every current row to carry its
		/// responsibilities forward.
		/// </summary>
		public ICommand CarryForwardFromPreviousSeasonCommand
		{
			get
			{
				return new DelegateCommand( () => 
				{
					foreach (var farm in Farms)
					{
						farm.CarryForwardResponsibilities();
					}
				});
			}
		}
		public ICommand commandName
		{
			get
			{
				return new DelegateCommand(
					() =>
					{
						string cropYear = _cropYear;
						// This path uses the LoadReport overload that takes only the company and
						// season, and makes no server request here.
						var reportXml = _companyResponsibilitiesReportLoader.LoadReport(_company, cropYear);
						_reportsLauncher.PrintAndLaunchPDF(reportXml);
					});
			}
		}

		private ICommand printAllResponsibilitiesCommand;
		public ICommand PrintAllResponsibilitiesCommand
		{
			get
			{
				// The command is created on first access and cached.
				if (printAllResponsibilitiesCommand is null)
				{
					printAllResponsibilitiesCommand = new DelegateCommand(PrintAllResponsibilitiesAction);
				}
				return printAllResponsibilitiesCommand;
			}
		}

		/// <summary>
		/// Gets the responsibilities of all the company's farms for the selected season
		/// in one server request and prints them as one report.
		/// </summary>
		private void PrintAllResponsibilitiesAction()
		{
			// Both lambdas capture result. The first task writes it on the thread pool, and the
			// continuation reads it only after that task has completed.
			GetCompanyResponsibilitiesResultDTO? result = null;
			// Task.Run keeps the network call off the calling thread. The continuation runs on the
			// synchronization context captured when this method starts, so building and launching
			// the report happen on that context.
			Task.Run(async () =>
			{
				try
				{
					// The server request uses the company of the user's contact, while the report
					// below is built for _company.
					var company = _clientDeviceUser.Contact.Company;
					string cropYear = _cropYear;

					result = await GetCompanyResponsibilitiesRequest.GetCompanyResponsibilities(_serverConnection, company.CompanyID, cropYear);
				}
				catch(Exception ex)
				{

				}
			}).ContinueWith((t) =>
			{
				try
				{
					// A null result means the request threw (the exception was caught) or returned
					// nothing. Errors means the server reported a failure. In both cases the
					// action ends without printing anything.
					if (result is null)
						return;
					if (result.Errors)
						return;

					string cropYear = _cropYear;
					var report = _companyResponsibilitiesReportLoader.LoadReport(_company, cropYear, result);
					_reportsLauncher.PrintAndLaunchPDF(report);

				}
				catch (Exception ex)
				{
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		/// <summary>
		/// This follows the same fetch-then-continue pattern as printing, but the report is saved
		/// as CSV in the daily temp folder and opened.
		/// </summary>
		public ICommand ExportAllResponsibilitiesCommand
		{
			get
			{
				return new DelegateCommand(
					() =>
					{
						GetCompanyResponsibilitiesResultDTO? result = null;
						Task.Run(async () =>
						{
							try
							{
								var company = _clientDeviceUser.Contact.Company;
								string cropYear = _cropYear;

								result = await GetCompanyResponsibilitiesRequest.GetCompanyResponsibilities(_serverConnection, company.CompanyID, cropYear);
							}
							catch (Exception ex)
							{

							}
						}).ContinueWith((t) =>
						{
							try
							{
								if (result is null)
									return;
								if (result.Errors)
									return;

								string cropYear = _cropYear;
								var report = _companyResponsibilitiesReportLoader.LoadReport(_company, cropYear, result);
								CRCSV csv = report.ToCSV();
								var folder = _dbinfo.TempDirectoryDaily;
								// The daily temp folder is created when it does not exist yet.
								if (!Directory.Exists(folder))
								{
									Directory.CreateDirectory(folder);
								}
								string filenamePath = "";
								bool fileexists = true;
								int attempt = 0;
								// The first free name is chosen: Responsibilities.csv, then
								// Responsibilities1.csv, Responsibilities2.csv and so on. If the
								// first two exist, attempt 2 gives Responsibilities2.csv, and the
								// loop ends with attempt at 3.
								while (fileexists)
								{
									string easypostFolderDate = attempt == 0 ? "" : attempt.ToString();
									filenamePath = Path.Combine(folder, $"Responsibilities" + easypostFolderDate + ".csv");
									if (!File.Exists(filenamePath))
									{
										fileexists = false;
									}
									attempt++;
								}

								csv.Save(filenamePath);
								// UseShellExecute opens the saved file with whatever program the
								// system associates with .csv files.
								System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = filenamePath, UseShellExecute = true });
							}
							catch (Exception ex)
							{
							}
						}, TaskScheduler.FromCurrentSynchronizationContext());
					});
			}
		}

		#endregion Reports

		/// <summary>
		/// Both bound lists are emptied before the base disposal, while ColumnHeaders is left as it
		/// is.
		/// </summary>
		public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<string>(this.CropYears);
            ViewModelBase_Manager.ClearBindingList<CompanyFarmResponsibilitiesView_Row_ViewModel>(this.Farms);

            base.Dispose();
        }

    }
}
