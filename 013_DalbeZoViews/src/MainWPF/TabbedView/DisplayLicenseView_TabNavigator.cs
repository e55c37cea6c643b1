/*
 * Shows the license screen under the fixed key "LicenseView", focusing an existing tab instead of
 * opening a second one.
 */
using CropRecordsPCL;

using DalbeZo.Views.Main.DisplayLicenseScreen;


namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class DisplayLicenseView_TabNavigator
	{
		public void DisplayLicenseView(TabbedView_ViewModel tabbedView, bool showAcceptLicenseButtons)
		{
			string screenId = "LicenseView";

			if (tabbedView.ScreenAlreadyExists(screenId) == true)
			{
				tabbedView.FocusTab(screenId);
				return;
			}

			var screenView_ViewModel = new DisplayLicenseView_ViewModel();
			screenView_ViewModel.TabbedView = tabbedView;
			// showAcceptLicenseButtons reaches the view model only for a new tab; if the tab
			// exists, the flag is ignored.
			screenView_ViewModel.SetApp(tabbedView.App, showAcceptLicenseButtons);
			tabbedView.AddDocument(screenView_ViewModel, screenId);
		}
	}
}
