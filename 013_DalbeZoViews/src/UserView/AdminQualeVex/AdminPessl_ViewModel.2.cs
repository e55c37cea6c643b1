/*
 * Backs a searchable list of weather-station rows. LoadData fetches stations from the server
 * connection on a worker thread. Back on the caller's synchronization context, it resolves one row
 * view model per station, hands it the shared TabbedView and the station data, and sorts the list.
 * Changing WeatherStationSearchText raises the binding notification and then re-runs each row's
 * Filter with the new text. The clear command goes through the same setter.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.UserView.AdminQualeVex;

[SRDITransient]
public class AdminPessl_ViewModel : ViewModelBase
{
	private readonly IClientDeviceUser _clientDeviceUser;
	private readonly MELLAREXServerConnection _srServerConnection;
	private readonly IServiceProvider _serviceProvider;

	/// <summary>
	/// Rows are only added by the LoadData continuation, which runs on the context LoadData was
	/// called from, so bound controls see changes on that thread.
	/// </summary>
	public BindingList<AdminPessl_Row_ViewModel> WeatherStations { get; set; } = new();

	private string _WeatherStationSearchText = "";

	public string WeatherStationSearchText
	{
		get
		{
			return _WeatherStationSearchText;
		}
		set
		{
			_WeatherStationSearchText = value;
			this.RaisePropertyChanged("WeatherStationSearchText");
			// Filtering runs after the notification and reads the field just assigned, so every
			// row gets the new text, even an empty one.
			FilterWeatherStations();
		}
	}

	public ICommand ClearWeatherStationSearchTextCommand =>
		new DelegateCommand(delegate
		{
			WeatherStationSearchText = "";
		});

	private void FilterWeatherStations()
	{
		foreach (AdminPessl_Row_ViewModel weatherStation in WeatherStations)
		{
			weatherStation.Filter(_WeatherStationSearchText);
		}
	}

	public override Type? WPFViewType()
	{
		return typeof(AdminPessl_View);
	}

	public AdminPessl_ViewModel(CropRecordsApp app, IClientDeviceUser clientDeviceUser, MELLAREXServerConnection srServerConnection, IServiceProvider serviceProvider)
	{
		_serviceProvider = serviceProvider;
		_clientDeviceUser = clientDeviceUser;
		_srServerConnection = srServerConnection;
		App = app;
		HeaderText = "Fields With Maps To Build";
	}

	public void LoadData()
	{
		QualeVexAdminGetPesslWeatherStationsResultDTO qualeVexAdminGetPesslWeatherStationsResultDTO = null;
		// The clear happens synchronously before the fetch starts, so the list is empty while the
		// request is in flight.
		ViewModelBase_Manager.ClearBindingList(WeatherStations);
		Task.Run(async delegate
		{
			qualeVexAdminGetPesslWeatherStationsResultDTO = await QualeVexAdminGetPesslWeatherStations.GetPesslWeatherStations(_srServerConnection);
		}).ContinueWith(delegate(Task t)
		{
			// The continuation runs whether the fetch finished or threw. If it threw or returned
			// null, the variable stays null and no rows are added.
			if (qualeVexAdminGetPesslWeatherStationsResultDTO != null)
			{
				foreach (QualeVexAdminGetWeatherStations_StationDTO weatherStation in qualeVexAdminGetPesslWeatherStationsResultDTO.WeatherStations)
				{
					AdminPessl_Row_ViewModel requiredService = _serviceProvider.GetRequiredService<AdminPessl_Row_ViewModel>();
					requiredService.TabbedView = TabbedView;
					requiredService.SetWeatherStation(weatherStation);
					WeatherStations.Add(requiredService);
				}
				// The list is sorted once, after every row is in.
				BindingListHelper.Sort(WeatherStations);
			}
		}, TaskScheduler.FromCurrentSynchronizationContext());
	}

	public override void Dispose()
	{
		// Rows are released before the base disposal runs.
		ViewModelBase_Manager.ClearBindingList(WeatherStations);
		base.Dispose();
	}
}
