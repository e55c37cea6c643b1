/*
 * Drives the EULA management tab: it loads all EULAs from the server into a list sorted newest
 * first, and pages in users' EULA acceptance history through a UserEulaHistoryPager. Each listed
 * EULA, and the add command, carries a callback that the edit tab calls to send the result to the
 * server, after which the EULA list is cleared and reloaded. Edit tabs open through
 * EulaManagementPageTabNavigator, which also calls LoadDataAsync after adding this tab. The
 * pager's filters are set in the constructor, which creates the command that history loading
 * executes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.Admin
{
	/// <summary>
	/// View model for the EULA management tab. The TabbedView has a user control - IScreenView - which gets set to this view
	/// Functional Summary: This view lists the EULAs, lets the user add or edit them, and shows the users' EULA acceptance history.
	/// </summary>
	[SRDITransient]
	public class EulaManagementPageViewModel : ViewModelBase
	{
		private readonly EulaManagementPageTabNavigator _eulaManagementPageTabNavigator;
		private readonly ClientDeviceUser _clientDeviceUser;
		private readonly MELLAREXServerConnection _srServer;
		private readonly IServiceProvider _serviceProvider;
		private readonly ILogger<EulaManagementPageViewModel> _logger;
		public UserEulaHistoryPager UserEulaHistoryPager { get; set; }



		public override Type WPFViewType() => typeof(EulaManagementPageView);

		public ObservableCollection<EulaViewModel> EulaList { get; } = new ObservableCollection<EulaViewModel>();

		public EulaManagementPageViewModel(
			CropRecordsApp app,
			ClientDeviceUser clientDeviceUser,
			MELLAREXServerConnection serverConnection,
			UserEulaHistoryPager userEulaHistoryPager,
			IServiceProvider serviceProvider,
			ILogger<EulaManagementPageViewModel> logger,
			EulaManagementPageTabNavigator eulaManagementPageTabNavigator)
		{
			_eulaManagementPageTabNavigator = eulaManagementPageTabNavigator;
			App = app;
			_clientDeviceUser = clientDeviceUser;
			_srServer = serverConnection;
			_serviceProvider = serviceProvider;
			_logger = logger;


			UserEulaHistoryPager = userEulaHistoryPager;
			// SetFilters creates the pager's fetcher and LoadMoreHistoriesCommand, both needed
			// before any history load; all three filters are passed as empty Guids.
			UserEulaHistoryPager.SetFilters(Guid.Empty, Guid.Empty, Guid.Empty);
			HeaderText = "Eula Management";
		}

		/// <summary>
		/// A new EULA starts at version 0.0.0 with empty text; its callback adds it on the server
		/// and then reloads the EULA list.
		/// </summary>
		public ICommand AddNewEulaCommand => _addNewEulaCommand ?? (_addNewEulaCommand = new DelegateCommand(() =>
		{
			EulaViewModel viewModel = new EulaViewModel()
			{
				EulaVersion = "0.0.0",
			};

			Func<EulaViewModel, Task> sendNewEulaToServerAction = async (EulaViewModel eulaParameter) =>
			{
				await AddNewEulaRequest.AddNewEula(_srServer, eulaParameter.EulaVersion, eulaParameter.EulaText, eulaParameter.IsActive, eulaParameter.Description);
				await RefreshEulaList();
			};

			DisplayEditEulaPage(viewModel, sendNewEulaToServerAction);
		}));
		public ICommand RefreshEulaListCommand => _refreshEulaListCommand ?? (_refreshEulaListCommand = new AsyncCommand(async () => await RefreshEulaList()));
		public ICommand RefreshUserEulaHistoryListCommand => _refreshUserEulaHistoryListCommand ?? (_refreshUserEulaHistoryListCommand = new AsyncCommand(async () => await RefreshUserEulaHistoryList()));
		private ICommand _addNewEulaCommand;
		private ICommand _refreshEulaListCommand;
		private ICommand _refreshUserEulaHistoryListCommand;

		private void DisplayEditEulaPage(EulaViewModel eula, Func<EulaViewModel, Task> eulaServerAction)
		{
			_eulaManagementPageTabNavigator.DisplayEditEulaPage(TabbedView, _clientDeviceUser, eula, eulaServerAction);
		}


		/// <summary>
		/// Fills the EULA list first, then loads one page of acceptance history.
		/// </summary>
		public async Task LoadDataAsync()
		{
			await PopulateEulaList();
			await PopulateUserEulaHistoryList();
		}

		/// <summary>
		/// Clearing first keeps a reload from appending a second copy of every EULA.
		/// </summary>
		private async Task RefreshEulaList()
		{
			ViewModelBase_Manager.ClearObservableCollection(EulaList);
			await PopulateEulaList();
		}

		private async Task PopulateEulaList()
		{
			var allEulaResult = await GetAllEulasRequest.GetAllEulas(_srServer);

			// Newest modification comes first; for each EULA the edit callback turns the edited
			// view model back into a Eula, updates it on the server and reloads the list.
			foreach (var eula in allEulaResult.EulaList.OrderByDescending(x => x.LastModifiedUtcTicks))
			{
				Func<EulaViewModel, Task> editEulaServerAction = async (EulaViewModel eulaParameter) =>
				{
					var eulaToSave = eulaParameter.MakeEulaFromViewModel();

					await UpdateEulaRequest.UpdateEula(_srServer, eulaToSave);

					await RefreshEulaList();
				};

				Action<EulaViewModel> showEditEulaPageAction = (EulaViewModel eulaParameter) =>
				{
					DisplayEditEulaPage(eulaParameter, editEulaServerAction);
				};

				var vm = new EulaViewModel(eula, showEditEulaPageAction);

				EulaList.Add(vm);
			}
		}

		private async Task RefreshUserEulaHistoryList()
		{
			// Reset cancels a running fetch, empties the items, returns to page zero and rebuilds
			// the fetcher with the stored filters, so the next load starts again from the first
			// page.
			UserEulaHistoryPager?.Reset();
			await PopulateUserEulaHistoryList();
		}

		private async Task PopulateUserEulaHistoryList()
		{
			try
			{
				await UserEulaHistoryPager?.LoadMoreHistoriesCommand?.ExecuteAsync(null);
			}
			catch (Exception e)
			{
				// Failures are logged by message only and not rethrown, so a failed history load
				// leaves the tab open with whatever items it already holds.
				_logger.LogError(e.Message);
				System.Diagnostics.Debugger.Break();
			}
		}


	}
}
