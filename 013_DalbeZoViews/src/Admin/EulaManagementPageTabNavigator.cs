/*
 * Opens the EULA management page and the EULA edit page as tabs in a tabbed view. Each method
 * builds a tab key from the page kind and the client device ID, and focuses an existing tab with
 * that key instead of opening a duplicate. Otherwise it resolves the page view model from the
 * current user's service provider and adds it as a document before loading its data. Both methods
 * do nothing when the device has no current user.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Admin;

[SRDISingleton]
public class EulaManagementPageTabNavigator
{
	public async Task DisplayEulaManagementPage(TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser)
	{
		var viewModelKey = $"EulaManagement {clientDeviceUser.ClientDeviceID}";

		if (tabbedView.ScreenAlreadyExists(viewModelKey))
		{
			tabbedView.FocusTab(viewModelKey);
			return;
		}

		var currentUser = clientDeviceUser.CurrentUser;
		if (currentUser is null)
			return;
		var viewModel = currentUser.ServiceProvider.GetRequiredService<EulaManagementPageViewModel>();
		viewModel.TabbedView = tabbedView;

		tabbedView.AddDocument(viewModel, viewModelKey);
		await viewModel.LoadDataAsync();
	}

	public void DisplayEditEulaPage(TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser, EulaViewModel eula, Func<EulaViewModel, Task> sendEditedEulaToServerAction)
	{
		// A null or empty EulaVersion selects the AddNewEula key; any other version shares the
		// single EditEula key, so opening a second EULA for editing focuses the edit tab already
		// open.
		var viewModelKey = string.IsNullOrEmpty(eula.EulaVersion) ? $"AddNewEula {clientDeviceUser.ClientDeviceID}" : $"EditEula {clientDeviceUser.ClientDeviceID}";
		if (tabbedView.ScreenAlreadyExists(viewModelKey))
		{
			tabbedView.FocusTab(viewModelKey);
			return;
		}

		var currentUser = clientDeviceUser.CurrentUser;
		if (currentUser is null)
			return;
		var viewModel = currentUser.ServiceProvider.GetRequiredService<EditEulaPageViewModel>();
		viewModel.TabbedView = tabbedView;
		tabbedView.AddDocument(viewModel, viewModelKey);
		viewModel.LoadData(eula, sendEditedEulaToServerAction);
	}
}
