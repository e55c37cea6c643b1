/*
 * Shows the mobile database importer under the fixed key "MobileDBImporterView", focusing an
 * existing tab or adding a new one.
 */
using CropRecordsPCL;

using DalbeZo.Views.Main.DiagnosticSystemInformation;
using DalbeZo.Views.About;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class MobileDBImporterView_TabNavigator
	{		
		public void DisplayMobileDBImporterView(TabbedView_ViewModel tabbedView)
		{
			string screenId = "MobileDBImporterView";

			if (tabbedView.ScreenAlreadyExists(screenId))
			{
				tabbedView.FocusTab(screenId);
				return;
			}

			// Built directly with new rather than resolved from the service provider.
			var screenView_ViewModel = new MobileDBImporterView_ViewModel();
            screenView_ViewModel.TabbedView = tabbedView;
            screenView_ViewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(screenView_ViewModel, screenId);
		}
	}
}
