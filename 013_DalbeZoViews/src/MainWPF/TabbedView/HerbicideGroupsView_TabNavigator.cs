/*
 * Opens the herbicide groups editor in a tabbed view under a device-ID name. It focuses an
 * existing tab of that name or adds a newly resolved view model.
 */
using DalbeZo.Views.EditDropDowns.HerbicideGroups;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region HerbicideGroupsView Region

	[CropRecordsPCL.SRDISingleton]
	public class HerbicideGroupsView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public HerbicideGroupsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayHerbicideGroupsView(TabbedView_ViewModel tabbedView)
		{
			string tabName = $"HerbicideGroups {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// TabbedView and App are set before AddDocument, so the view model already knows
				// its host and app when the tab is added.
				var model = _serviceProvider.GetRequiredService<HerbicideGroupsView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);

			}
		}
	}

	#endregion // HerbicideGroupsView Region

}
