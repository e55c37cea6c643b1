using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	/// <summary>
	/// Registered as a singleton, so one navigator serves every request; the tab key, not this
	/// object, keeps each screen to one tab.
	/// </summary>
	[SRDISingleton]
	public class BayMapsObservationMainView_Tab_Navigator
	{
		private IServiceProvider _ServiceProvider;
		private ClientDeviceUser? _clientDeviceUser;

		public BayMapsObservationMainView_Tab_Navigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
		{
			_ServiceProvider = serviceProvider;
			_clientDeviceUser = clientDeviceUser;
		}

		/// <summary>
		/// Any null among the user, farm, field or planting makes this return silently with no tab
		/// opened or focused.
		/// </summary>
		public void ShowBayMapsObservationMainView_Screen(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field, CropPlanting cropPlanting)
		{
			ClientDeviceUser? cdu = _clientDeviceUser;

			if (cdu != null)
			{
				if (farm != null)
				{
					if (field != null)
					{
						if (cropPlanting != null)
						{
							// The key joins farm, field and planting IDs, so each planting of each
							// field gets its own tab, e.g. farm 3, field 17, planting 42.
							string screenID;

							////	Setup the id for the new screen.
							screenID = $"BayMapsObservationMainViewModel {farm.FarmID} {field.FieldID} {cropPlanting.CropPlantingID}";

							////	Does the new screen already exist?
							if (tabbedView.ScreenAlreadyExists(screenID) == true)
							{
								////	Tell the tab view to move the window forward but DO NOT create a new window.
								tabbedView.FocusTab(screenID);
							}
							else    //	Get the view model.
							{
								BayMaps.BayMapsObservationMainView.BayMapsObservationMainViewModel viewModel;

								//	Get the view model.
								viewModel = _ServiceProvider.GetRequiredService<BayMaps.BayMapsObservationMainView.BayMapsObservationMainViewModel>();

								// The tab view is assigned before SetApp so the view model already
								// holds it while it loads.
								viewModel.TabbedView = tabbedView;

								//	Pass in the app.
								viewModel.SetApp(tabbedView.App, farm, field, cropPlanting);

								//	Create the window.
								tabbedView.AddDocument(viewModel, screenID);
							}
						}
					}
				}
			}
		}
	}
}
