using CropRecordsPCL;
using CropRecordsPCL.Models;

using DalbeZo.Views.Main.DisplayEulaScreen;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class DisplayEulaView_TabNavigator
	{
		/// <summary>
		/// The method is async void, so the caller cannot await it, and an exception from
		/// CheckEulaStatus is not returned to the caller.
		/// </summary>
		public async void DisplayEulaView(TabbedView_ViewModel tabbedView, IEulaStatusService eulaStatusService)
		{
			string screenId = "EulaView";

			if (tabbedView.ScreenAlreadyExists(screenId) == true)
			{
				tabbedView.FocusTab(screenId);
			}
			else
			{
				// The view model is built with the EULA status awaited here. CheckEulaStatus returns
				// null when the status can't be had, and then no tab is opened.
				var eulaStatus = await eulaStatusService.CheckEulaStatus();
				if (eulaStatus == null)
				{
					return;
				}
				var screenView_ViewModel = new DisplayEulaView_ViewModel(eulaStatus);
				screenView_ViewModel.TabbedView = tabbedView;
				screenView_ViewModel.SetApp(tabbedView.App);
				tabbedView.AddDocument(screenView_ViewModel, screenId);
			}
		}
	}
}
