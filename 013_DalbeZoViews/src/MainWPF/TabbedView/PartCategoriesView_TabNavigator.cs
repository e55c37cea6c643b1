/*
 * Opens the part categories editor in a tab named from the device ID. It focuses a tab of that
 * name when one exists, and otherwise adds a newly resolved view model.
 */
using DalbeZo.Views.EditDropDowns.PartCategories;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region PartCategoriesView Region

	[CropRecordsPCL.SRDISingleton]
	public class PartCategoriesView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public PartCategoriesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayPartCategoriesView(TabbedView_ViewModel tabbedView)
		{
			// With device 11 the key is "PartCategories 11". Any user reaches this, as no
			// administrator check is made.
			string tabName = $"PartCategories {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				var model = _serviceProvider.GetRequiredService<PartCategoriesView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);

			}
		}
	}

	#endregion // PartCategoriesView Region

}
