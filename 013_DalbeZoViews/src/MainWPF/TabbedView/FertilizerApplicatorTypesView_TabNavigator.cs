/*
 * Opens the fertilizer applicator types editor as a tab, for administrators only. Other users get
 * no tab and no message, because the method simply returns.
 */
using DalbeZo.Views.EditDropDowns.FertilizerApplicatorTypes;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region FertilizerApplicatorTypes_View Region

	[CropRecordsPCL.SRDISingleton]
	public class FertilizerApplicatorTypesView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public FertilizerApplicatorTypesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayFertilizerApplicatorTypesView(TabbedView_ViewModel tabbedView)
		{
			if (!_clientDeviceUser.IsAdministrator)
				return;

			// The name uses ClientDeviceUserID rather than ClientDeviceID, so with user ID 12 the
			// key is "FertilizerApplicatorTypes 12".
			string tabName = $"FertilizerApplicatorTypes {_clientDeviceUser.ClientDeviceUserID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				FertilizerApplicatorTypes_View_ViewModel model = _serviceProvider.GetRequiredService<FertilizerApplicatorTypes_View_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);
			}
		}
	}

	#endregion // FertilizerApplicatorTypes_View Region

}
