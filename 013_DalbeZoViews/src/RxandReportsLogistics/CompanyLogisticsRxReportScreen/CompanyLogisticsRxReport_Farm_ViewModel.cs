/*
 * One farm's block in the company logistics Rx report. An instance is resolved through dependency
 * injection with the user and the server connection, and SetApp then supplies the crop year,
 * company, farm name and ID. GetCompanyLogisticsRxReport fetches this farm's data in the
 * background, and the parent screen can also pass results straight to SetFarmDataFromServer. That
 * method rebuilds the operation list and the field rows, then recounts seven status totals, which
 * it exposes as strings for binding.
 */
using CropRecordsApp = DalbeZo.Views.CropRecordsApp;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using System.Collections.Generic;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.RxandReportsLogistics;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
	[SRDITransient]
	public class CompanyLogisticsRxReport_Farm_ViewModel : ViewModelBase, IComparable<CompanyLogisticsRxReport_Farm_ViewModel>
	{
		public override Type WPFViewType()
		{
			return typeof(CompanyLogisticsRxReport_Farm_View);
		}

		/// <summary>
		/// Kept as text and parsed only when a request is made. A year that is not numeric, such as
		/// "", makes long.TryParse yield 0, and 0 is the year sent.
		/// </summary>
		private string _cropYear = "";

		private Company _company;
		private ClientDeviceUser _clientDeviceUser;
		private MELLAREXServerConnection _srServerConnection;

		public BindingList<CompanyLogisticsRxReport_Farm_FieldOperation_ViewModel> FieldOperations { get; set; } = new BindingList<CompanyLogisticsRxReport_Farm_FieldOperation_ViewModel>();


		public BindingList<CompanyLogisticsRxReport_Farm_Field_ViewModel> Fields { get; set; } = new BindingList<CompanyLogisticsRxReport_Farm_Field_ViewModel>();

		private string _farmName = "";
		public string FarmName
		{
			get { return _farmName; }
		}

		private Guid _farmID = Guid.Empty;
		public Guid FarmID
		{
			get
			{
				return _farmID;
			}
		}

		/// <summary>
		/// Each total starts as "0", so the view shows zero before the first load. Only
		/// SetFarmDataFromServer replaces these values.
		/// </summary>
		private string _totalReportsMadeButNotSent = "0";
		public string TotalReportsMadeButNotSent
		{
			get
			{
				return _totalReportsMadeButNotSent;
			}
			set
			{
				_totalReportsMadeButNotSent = value;
				RaisePropertyChanged("TotalReportsMadeButNotSent");
			}
		}

		private string _totalReportsMadeButNotApproved = "0";
		public string TotalReportsMadeButNotApproved
		{
			get
			{
				return _totalReportsMadeButNotApproved;
			}
			set
			{
				_totalReportsMadeButNotApproved = value;
				RaisePropertyChanged("TotalReportsMadeButNotApproved");
			}
		}

		private string _totalFilesReadyToBeMade = "0";
		public string TotalFilesReadyToBeMade
		{
			get
			{
				return _totalFilesReadyToBeMade;
			}
			set
			{
				_totalFilesReadyToBeMade = value;
				RaisePropertyChanged("TotalFilesReadyToBeMade");
			}
		}

		private string _totalFilesMadeButNotSent = "0";
		public string TotalFilesMadeButNotSent
		{
			get
			{
				return _totalFilesMadeButNotSent;
			}
			set
			{
				_totalFilesMadeButNotSent = value;
				RaisePropertyChanged("TotalFilesMadeButNotSent");
			}
		}

		private string _totalFilesMadeAndSent = "0";
		public string TotalFilesMadeAndSent
		{
			get
			{
				return _totalFilesMadeAndSent;
			}
			set
			{
				_totalFilesMadeAndSent = value;
				RaisePropertyChanged("TotalFilesMadeAndSent");
			}
		}

		private string _totalNoFileRequired = "0";
		public string TotalNoFileRequired
		{
			get
			{
				return _totalNoFileRequired;
			}
			set
			{
				_totalNoFileRequired = value;
				RaisePropertyChanged("TotalNoFileRequired");
			}
		}

		private string _totalRequired = "0";
		public string TotalRequired
		{
			get
			{
				return _totalRequired;
			}
			set
			{
				_totalRequired = value;
				RaisePropertyChanged("TotalRequired");
			}
		}

		private bool _expanded = true;
		public bool Expanded
		{
			get
			{
				return _expanded;
			}
			set
			{
				_expanded = value;
				RaisePropertyChanged("Expanded");
			}
		}

		public CompanyLogisticsRxReport_Farm_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection) : base()
		{
			_clientDeviceUser = clientDeviceUser;
			_srServerConnection = serverConnection;
		}

		public void SetApp(CropRecordsApp app, Company company, string cropYear, string farmName, Guid farmID)
		{
			App = app;
			_cropYear = cropYear;
			_company = company;
			_farmID = farmID;
			_farmName = farmName;
			RaisePropertyChanged("FarmName");
		}

		/// <summary>
		/// Rebuilds the farm-level operation list and counts each child's RxStatus. The counts
		/// start from zero on every call, and Fields is cleared too, so every field row is rebuilt
		/// with the current operation list.
		/// </summary>
		public void SetFarmDataFromServer(ServerSync_GetCompanyLogisticsRxReport_Farm_V1 farm)
		{
			// These locals shadow the property names, and they are published only by the
			// this.-qualified assignments at the end of the method.
			int TotalReportsMadeButNotSent = 0;
			int TotalReportsMadeButNotApproved = 0;
			int TotalFilesReadyToBeMade = 0;
			int TotalFilesMadeButNotSent = 0;
			int TotalFilesMadeAndSent = 0;
			int TotalNoFileRequired = 0;
			int TotalRequired = 0;

			//so here is here we want to make a behind the scenes list of the farms individual fieldOperation results
			//however we also have to keep in mind this is temporary so we want to clear things out first
			ViewModelBase_Manager.ClearBindingList(FieldOperations);
			ViewModelBase_Manager.ClearBindingList(Fields);
			// Distinct keeps each name once, in the order it first appears. An empty name stays in
			// this list, and the loop below skips it.
			var allFieldOperationNames = farm.FieldOperations.Select(t => t.Operation).Distinct().ToList();

			//first we need the list 
			foreach (string fieldOperationName in allFieldOperationNames)
			{
				if (fieldOperationName != "")
				{
					var foVM = FieldOperations.FirstOrDefault(t => t.FieldOperationName == fieldOperationName);
					if (foVM == null)
					{
						foVM = new CompanyLogisticsRxReport_Farm_FieldOperation_ViewModel();
						foVM.SetApp(App, _company, _clientDeviceUser, fieldOperationName);
						FieldOperations.Add(foVM);
					}
				}
			}

			//then we need our fields/fieldOperations
			foreach (ServerSync_GetCompanyLogisticsRxReport_Farm_FieldOperation_V1 resultFieldOperation in farm.FieldOperations)
			{
				// There is one row per FieldID. The first record for a field creates the row and
				// later records reuse it. For example, records (A, Spray), (A, Seed) and (B,
				// Spray) give two rows, and each row has Spray and Seed slots.
				var fVM = Fields.FirstOrDefault(t => t.FieldID == resultFieldOperation.FieldID);
				if (fVM == null)
				{
					fVM = new CompanyLogisticsRxReport_Farm_Field_ViewModel();
					// The row takes its FieldName from this first record for the field.
					fVM.SetApp(App, _company, _clientDeviceUser, _farmName, allFieldOperationNames, resultFieldOperation );
					Fields.Add(fVM);
				}

				// Null comes back when the record's Operation is empty. Such a record updates no
				// slot and is left out of every total.
				var foVM = fVM.AddFieldOperation(resultFieldOperation);

				//then we need to get totals

				if (foVM != null)
				{
					
					// The match is exact and case-sensitive. A status outside these seven strings
					// adds to no total. Each record counts once, so two records for the same field
					// and operation both count.
					switch (foVM.RxStatus)
					{
						case "Report made but not sent":
							TotalReportsMadeButNotSent++;
							
							break;
						case "Report made but not approved": 
							TotalReportsMadeButNotApproved++;
							
							break;
						case "File Ready to be made": 
							TotalFilesReadyToBeMade++;
							
							break;
						case "File Made but not Sent": 
							TotalFilesMadeButNotSent++;
							
							break;
						case "File Made and Sent": 
							TotalFilesMadeAndSent++;
							break;
						case "No File Required": 
							TotalNoFileRequired++;
							
							break;

						case "Report Required": TotalRequired++;
							break;
					}
				}
			}
			//then we will reorder it everything and set the view model details
			BindingListHelper.Sort(Fields);

			// Assigning through the properties raises a change notification for each total.
			this.TotalReportsMadeButNotSent = TotalReportsMadeButNotSent.ToString();
			this.TotalReportsMadeButNotApproved = TotalReportsMadeButNotApproved.ToString();
			this.TotalFilesReadyToBeMade = TotalFilesReadyToBeMade.ToString();
			this.TotalFilesMadeButNotSent = TotalFilesMadeButNotSent.ToString();
			this.TotalFilesMadeAndSent = TotalFilesMadeAndSent.ToString();
			this.TotalNoFileRequired = TotalNoFileRequired.ToString();
			this.TotalRequired = TotalRequired.ToString();

		}

		public ICommand RemoveFarmCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
				});
			}
		}

		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(FieldOperations);
			base.Dispose();
		}
		
		public int CompareTo(CompanyLogisticsRxReport_Farm_ViewModel other)
		{
			// Farms are ordered by FarmName with the culture-sensitive string comparison. The
			// parent screen sorts Farms after it adds one.
			return FarmName.CompareTo(other.FarmName);
        }

		public void GetCompanyLogisticsRxReport()
		{
			// The continuation below resets Loading whether the request succeeded or failed,
			// because ContinueWith without options runs on every completion.
			Loading = true;
			// The list holds only this farm's ID, so the request covers one farm.
			List<Guid> farmIDs = new List<Guid>();
			farmIDs.Add(_farmID);

			// The background task fills this captured variable. The continuation reads it only
			// after that task has finished, and it stays null if the request threw.
			GetCompanyLogisticsRxReportResultDTO farm = null;

			// The continuation is posted to the caller's synchronization context. For that reason
			// this method is called from the UI thread, where the binding lists can be changed.
			Task.Run(async () =>
			{
				long.TryParse(_cropYear, out var cropYear);
				farm = await GetCompanyLogisticsRxReportRequest.GetCompanyLogisticsRxReport(_srServerConnection, cropYear, farmIDs);
			}).ContinueWith(t =>
			{
				if (farm != null && farm.Errors == false)
				{
					foreach (ServerSync_GetCompanyLogisticsRxReport_Farm_V1 farmResult in farm.Farms)
					{
						//this way we know its this farm
						if (farmResult.FarmID == _farmID)
						{
							SetFarmDataFromServer(farmResult);
						}
					}
				}

				Loading = false;
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
	}
}
