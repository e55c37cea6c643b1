using CropRecordsApp = DalbeZo.Views.CropRecordsApp;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using System.Collections.Generic;
using System.ComponentModel;
using CropRecordsClientDB;
using System;
using DalbeZo.WPF;
using CropRecordsPCL.Enums;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.RxandReportsLogistics;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
	/// <summary>
	/// Transient, so each opened screen has its own farm list and its own picker state.
	/// </summary>
	[SRDITransient]
	public class CompanyLogisticsRxReport_View_ViewModel : ViewModelBase
	{
		readonly IServiceProvider _serviceProvider;

		Company _company;
		ClientDeviceUser _clientDeviceUser;
		MELLAREXServerConnection _serverConnection;

		public override Type WPFViewType()
		{
			return typeof(CompanyLogisticsRxReport_View);
		}

		private string _companyName = "";
		public string CompanyName
		{
			get
			{
				return _companyName;
			}
		}

		/// <summary>
		/// VERY IMPORTANT, this will AUTOMATICALLY get the report when changed, hence why we have the Publis and Private
		/// </summary>
		private string _cropYear = "";
		public string CropYear
		{
			get
			{
				return _cropYear;
			}
			// Every assignment, even of the same value, starts a new server load for all shown
			// farms. SetApp writes the field directly so that it can issue a single load itself.
			set
			{
				_cropYear = value;
				RaisePropertyChanged("CropYear");

				//then we have to get new data
				GetCompanyLogisticsRxReport();
			}
		}

		public BindingList<string> CropYears { get; set; } = new BindingList<string>();

		//MAIN LIST

		public BindingList<CompanyLogisticsRxReport_Farm_ViewModel> Farms { get; set; } = new BindingList<CompanyLogisticsRxReport_Farm_ViewModel>();



		//////////////////////
		/// ADD/REMOVE FARMS

		private bool _showPickFarmsPopup = false;
		public bool ShowPickFarmsPopup
		{
			get
			{
				return _showPickFarmsPopup;
			}
			set
			{
				_showPickFarmsPopup = value;
				RaisePropertyChanged("ShowPickFarmsPopup");
			}
		}

		public BindingList<CompanyLogisticsRxReport_FarmToPick_ViewModel> FarmsToPickFrom { get; set; } = new BindingList<CompanyLogisticsRxReport_FarmToPick_ViewModel>();

		public CompanyLogisticsRxReport_View_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider) : base()
		{
			_serviceProvider = serviceProvider;

			_clientDeviceUser = clientDeviceUser;

			_serverConnection = serverConnection;

			// Runs in the constructor so the year list exists before the view binds to it.
			GetSeasons();
		}

		public void SetApp(CropRecordsApp app, Company company, string season, Farm_Desktop farm)
		{
			App = app;
			_company = company;
			_companyName = _company.CompanyName;

			// Turns a season name into its year, for example "Fall 2023" becomes "2023". Any other
			// text is kept as it is and may later fail to parse.
			_cropYear = season.Replace("Fall", "").Replace("Spring", "").Trim();

			RaisePropertyChanged("CompanyName");
			RaisePropertyChanged("CropYear");

			HeaderText = "Logistics Rx Report";

			//get rid of what we have
			ViewModelBase_Manager.ClearBindingList(Farms);

			//if we have one then we create its model and then we will get get the quantities
			if (farm != null)
			{
				CompanyLogisticsRxReport_Farm_ViewModel f_vm = _serviceProvider.GetRequiredService<CompanyLogisticsRxReport_Farm_ViewModel>();
				f_vm.SetApp(App, company, _cropYear, farm.FarmName, farm.FarmID);
				Farms.Add(f_vm);
			}
			//if we dont then we might need to pick farms. This is a little different than most.
			else
			{
				ShowPickFarmsPopup = true;
			}

			// Both calls are asynchronous. The picker list marks a farm as already chosen against
			// whatever is in Farms at the moment its reply arrives.
			GetAllFarmsForUser();
			GetCompanyLogisticsRxReport();
		}

		/// <summary>
		/// this is used to create the list of crop years
		/// </summary>
		private void GetSeasons()
		{
			ViewModelBase_Manager.ClearBindingList(CropYears);

			DateTime dtNow = DateTime.Now;
			int year = dtNow.Year;
			year++;

			//so the user can seek data for up to one year in advance
			for (int i = year; i > 2000; i--)
			{
				CropYears.Add(String.Format("{0}", i.ToString()));
			}
			RaisePropertyChanged("CropYear");
		}

		private void GetCompanyLogisticsRxReport()
		{
			List<Guid> farmIDs = new List<Guid>();

			foreach (CompanyLogisticsRxReport_Farm_ViewModel farm in Farms)
			{
				if (farmIDs.Any(t => t == farm.FarmID) == false)
				{
					farmIDs.Add(farm.FarmID);
				}
			}

			// No request is sent when no farms are shown, so picking the first farm relies on
			// SelectFarm loading it.
			if (farmIDs.Count > 0)
			{
				GetCompanyLogisticsRxReportResultDTO result = null;
				string requestedCropYear = _cropYear;

				Task.Run(async () =>
				{
					long.TryParse(requestedCropYear, out var cropYear);

					result = await GetCompanyLogisticsRxReportRequest.GetCompanyLogisticsRxReport(_serverConnection, cropYear, farmIDs);

				}).ContinueWith(t =>
				{
					if (result != null && result.Errors == false && requestedCropYear == _cropYear)
					{
						foreach (ServerSync_GetCompanyLogisticsRxReport_Farm_V1 resultFarm in result.Farms)
						{
							// Results are matched back by FarmID, so a farm removed while the
							// request was running is skipped.
							CompanyLogisticsRxReport_Farm_ViewModel farm = Farms.FirstOrDefault(u => u.FarmID == resultFarm.FarmID);
							if (farm != null)
							{
								farm.SetFarmDataFromServer(resultFarm);
							}
						}
					}
				}, TaskScheduler.FromCurrentSynchronizationContext());
			}
		}

		private void GetAllFarmsForUser()
		{
			GetFarmsForUser3ResultDTO result = null;

			Task.Run(async () =>
			{
				result = await GetFarmsForUser3Request.GetFarmsForUser3(_serverConnection, _clientDeviceUser.ContactID);

			}).ContinueWith(t =>
			{
				if (result != null && result.Errors == false)
				{
					//get rid of what we have
					ViewModelBase_Manager.ClearBindingList(FarmsToPickFrom);

					foreach (CropRecordsPCL.Sync.GetFarmsForUser.Farm_V2 resultFarm in result.Farms)
					{
						CompanyLogisticsRxReport_FarmToPick_ViewModel pickFarmVM = new CompanyLogisticsRxReport_FarmToPick_ViewModel();

						//now we want to see if we have it already
						bool haveFarmAlready = Farms.Any(u => u.FarmID == resultFarm.FarmID);

						pickFarmVM.SetApp(App, resultFarm.FarmName, resultFarm.FarmID, haveFarmAlready, this);

						FarmsToPickFrom.Add(pickFarmVM);
					}
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		public ICommand AddEditFarmsCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					ShowPickFarmsPopup = !ShowPickFarmsPopup;
				});
			}
		}

		public ICommand ClosePickFarmsPopupCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					ShowPickFarmsPopup = false;
				});
			}
		}

		/// <summary>
		/// Called by the picker row. The duplicate check comes first because the picker can call
		/// this for a farm that is already listed.
		/// </summary>
		public void SelectFarm(CompanyLogisticsRxReport_FarmToPick_ViewModel farmToSelect)
		{
			//one last check
			//if this is here already we wont add it
			if (Farms.Any(t => t.FarmID == farmToSelect.FarmID) == false)
			{
				CompanyLogisticsRxReport_Farm_ViewModel addFarm = _serviceProvider.GetRequiredService<CompanyLogisticsRxReport_Farm_ViewModel>();

				addFarm.SetApp(App, _company, _cropYear, farmToSelect.FarmName, farmToSelect.FarmID);

				Farms.Add(addFarm);

				// Sorted before loading so the new row appears in name order at once. Its data
				// arrives later on its own.
				BindingListHelper.Sort(Farms);
				//then we have to get the data for it
				addFarm.GetCompanyLogisticsRxReport();
			}
		}

		public void DeselectFarm(CompanyLogisticsRxReport_FarmToPick_ViewModel farmToDeselect)
		{
			//one last check, if we actually have it in the farms, deactivate it
			CompanyLogisticsRxReport_Farm_ViewModel farm = Farms.FirstOrDefault(t => t.FarmID == farmToDeselect.FarmID);
			// The removed farm view model is not disposed here.
			if (farm != null) { Farms.Remove(farm); }
		}

		public ICommand SelectNoFarmsCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					foreach (CompanyLogisticsRxReport_FarmToPick_ViewModel farm in FarmsToPickFrom)
					{
						farm.Selected = false;
					}
				});
			}
		}

		public ICommand SelectAllFarmsCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					foreach (CompanyLogisticsRxReport_FarmToPick_ViewModel farm in FarmsToPickFrom)
					{
						farm.Selected = true;
					}
				});
			}
		}

		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(FarmsToPickFrom);

			ViewModelBase_Manager.ClearBindingList(Farms);
			base.Dispose();
		}

	}
}
