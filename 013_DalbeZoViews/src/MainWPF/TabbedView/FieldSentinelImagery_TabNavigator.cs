/*
 * Shows Sentinel imagery for one field in a tab keyed by user, farm and field IDs. If that key is
 * already open the tab is focused; otherwise a view model from the service provider is initialized
 * and added under it.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class FieldSentinelImagery_TabNavigator
	{
		CropRecordsClientDB.ClientDeviceUser ClientDeviceUser;
		IServiceProvider ServiceProvider;

		public FieldSentinelImagery_TabNavigator(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsApp app, IServiceProvider serviceProvider)
		{
			this.ClientDeviceUser = clientDeviceUser;
			this.ServiceProvider = serviceProvider;
		}

		public async Task DisplayFieldSentinelImageryView(TabbedView_ViewModel tabbedView, Guid farmID, string farmName, Guid fieldID, string fieldName)
		{
			// The same user reopening the same field focuses the existing tab. A different field
			// or farm gives a new key and a new tab.
			string unq = $"FieldSentinelImagery {ClientDeviceUser.ClientDeviceUserID} {farmID} {fieldID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
			}
			else
			{
				DalbeZo.Views.Sentinel.FieldSentinelImagery_ViewModel vm = ServiceProvider.GetRequiredService<DalbeZo.Views.Sentinel.FieldSentinelImagery_ViewModel>();

				vm.TabbedView = tabbedView;
				vm.SetApp(farmID, farmName, fieldID, fieldName);

				tabbedView.AddDocument(vm, unq);
			}
		}
	}
}
