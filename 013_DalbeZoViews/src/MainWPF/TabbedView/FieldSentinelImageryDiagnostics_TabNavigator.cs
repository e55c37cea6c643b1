/*
 * Shows Sentinel imagery diagnostics for one field in a tab keyed by user, farm and field IDs. If
 * a tab with that key is open it is focused; otherwise a resolved view model is initialized and
 * added under the key.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class FieldSentinelImageryDiagnostics_TabNavigator
	{
		CropRecordsClientDB.ClientDeviceUser ClientDeviceUser;
		IServiceProvider ServiceProvider;

		public FieldSentinelImageryDiagnostics_TabNavigator(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsApp app, IServiceProvider serviceProvider)
		{
			this.ClientDeviceUser = clientDeviceUser;
			this.ServiceProvider = serviceProvider;
		}

		public async Task DisplayFieldSentinelImageryDiagnosticsView(TabbedView_ViewModel tabbedView, Guid farmID, string farmName, Guid fieldID, string fieldName)
		{
			// The prefix separates these keys from FieldSentinelImagery keys, which are built from
			// the same three IDs.
			string unq = $"FieldSentinelImageryDiagnostics {ClientDeviceUser.ClientDeviceUserID} {farmID} {fieldID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
			}
			else
			{
				DalbeZo.Views.Sentinel.FieldSentinelImageryDiagnostics_ViewModel vm = ServiceProvider.GetRequiredService<DalbeZo.Views.Sentinel.FieldSentinelImageryDiagnostics_ViewModel>();

				vm.TabbedView = tabbedView;
				vm.SetApp(farmID, farmName, fieldID, fieldName);

				tabbedView.AddDocument(vm, unq);
			}
		}
	}
}
