/*
 * Shows the admin products editor as a tab. If a tab with the same name exists it is focused;
 * otherwise a view model is resolved from the service provider, linked to the tab host and app,
 * and added.
 */
using DalbeZo.Views.EditDropDowns.Products;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region AdminProductsView Region

	[CropRecordsPCL.SRDISingleton]
	public class AdminProductsView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public AdminProductsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayAdminProductsView(TabbedView_ViewModel tabbedView)
		{
			// The same name is both the lookup key and the new tab's title, so with ClientDeviceID
			// 7 every call looks for "AdminProducts 7".
			string tabName = $"AdminProducts {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				var model = _serviceProvider.GetRequiredService<AdminProductsView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);
			}
		}
	}

	#endregion // AdminProductsView Region

}
