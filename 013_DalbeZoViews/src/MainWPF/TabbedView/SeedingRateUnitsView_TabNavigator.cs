/*
 * Opens the seeding rate units editor as a tab keyed by the device ID, bringing an existing tab
 * forward rather than adding a duplicate.
 */
using DalbeZo.Views.EditDropDowns.SeedingRateUnits;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region SeedingRateUnitsView Region

	[CropRecordsPCL.SRDISingleton]
	public class SeedingRateUnitsView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public SeedingRateUnitsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplaySeedingRateUnitsView(TabbedView_ViewModel tabbedView)
		{
			string tabName = $"SeedingRateUnits {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// The tab host and app are assigned before AddDocument, so the view model is
				// connected to both by the time the tab is added.
				var model = _serviceProvider.GetRequiredService<SeedingRateUnitsView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);
			}
		}
	}

	#endregion // SeedingRateUnitsView Region

}
