/*
 * Opens the fertilizer rate units editor as a tab keyed by the device ID, focusing that tab when
 * it is already present rather than adding another.
 */
using DalbeZo.Views.EditDropDowns.FertilizerRateUnits;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region FertilizerRateUnitsView Region

	[SRDISingleton]
	public class FertilizerRateUnitsView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public FertilizerRateUnitsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayFertilizerRateUnitsView(TabbedView_ViewModel tabbedView)
		{
			// The name begins with a space, so the key for device 4 is " FertilizerRateUnits 4".
			// Any other lookup of this tab must include that space.
			string tabName = $" FertilizerRateUnits {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				var model = _serviceProvider.GetRequiredService<FertilizerRateUnitsView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);
			}
		}
	}

	#endregion // FertilizerRateUnitsView Region

}
