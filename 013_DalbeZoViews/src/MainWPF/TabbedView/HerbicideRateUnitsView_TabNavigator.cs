/*
 * Shows the herbicide rate units editor as a tab. It reuses the tab named for the current device
 * ID when it exists, and otherwise adds a new one.
 */
using DalbeZo.Views.EditDropDowns.HerbicideRateUnits;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region HerbicideRateUnitsView Region

	[CropRecordsPCL.SRDISingleton]
	public class HerbicideRateUnitsView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public HerbicideRateUnitsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayHerbicideRateUnitsView(TabbedView_ViewModel tabbedView)
		{
			// For device 8 the key is "HerbicideRateUnits 8". No administrator check comes first,
			// so every user reaches this lookup.
			string tabName = $"HerbicideRateUnits {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				var model = _serviceProvider.GetRequiredService<HerbicideRateUnitsView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);

			}
		}
	}

	#endregion // HerbicideRateUnitsView Region

}
