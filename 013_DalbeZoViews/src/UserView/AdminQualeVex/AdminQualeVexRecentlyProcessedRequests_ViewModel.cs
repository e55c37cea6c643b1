/*
 * Loads the recently processed map requests. LoadData clears RecentRequests and fetches the server
 * result on a worker thread. On the caller's synchronization context, it resolves a row view model
 * per request, passes along this tab's TabbedView so each row's command can open a details tab,
 * and fills the row with SetField.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.UserView.AdminQualeVex;

[SRDITransient]
public class AdminQualeVexRecentlyProcessedRequests_ViewModel : ViewModelBase
{
	private readonly IClientDeviceUser _clientDeviceUser;
	private readonly MELLAREXServerConnection _srServerConnection;
	private readonly IServiceProvider _serviceProvider;

	public BindingList<AdminQualeVexRecentlyProcessedRequests_Row_ViewModel> RecentRequests { get; set; } = new();

	public override Type? WPFViewType()
	{
		return typeof(AdminQualeVexRecentlyProcessedRequests_View);
	}

	public AdminQualeVexRecentlyProcessedRequests_ViewModel(CropRecordsApp app, IClientDeviceUser clientDeviceUser, MELLAREXServerConnection srServerConnection, IServiceProvider serviceProvider)
	{
		_serviceProvider = serviceProvider;
		_clientDeviceUser = clientDeviceUser;
		_srServerConnection = srServerConnection;
		App = app;
		HeaderText = "Recent Requests";
	}

	public void LoadData()
	{
		QualeVexAdminGetRecentlyProcessedRequestsResultDTO fieldsWithMapsToBuild = null;
		// The clear runs before the fetch starts, so the list is empty while the request is in
		// flight.
		ViewModelBase_Manager.ClearBindingList(RecentRequests);
		Task.Run(async delegate
		{
			fieldsWithMapsToBuild = await QualeVexAdminGetRecentlyProcessedRequests.GetQualeVexAdminRecentlyProcessedRequests(_srServerConnection);
		}).ContinueWith(delegate(Task t)
		{
			if (fieldsWithMapsToBuild != null)
			{
				foreach (QualeVexAdminGetRecentlyProcessedRequestsResult_RequestDTO request in fieldsWithMapsToBuild.Requests)
				{
					AdminQualeVexRecentlyProcessedRequests_Row_ViewModel requiredService = _serviceProvider.GetRequiredService<AdminQualeVexRecentlyProcessedRequests_Row_ViewModel>();
					requiredService.TabbedView = TabbedView;
					requiredService.SetField(request);
					RecentRequests.Add(requiredService);
				}
			}
		}, TaskScheduler.FromCurrentSynchronizationContext());
	}

	public override void Dispose()
	{
		base.Dispose();
	}
}
