/*
 * Shows the support screen under the fixed key "Support", focusing an existing tab or adding a new
 * view model linked to the tabbed view and its App.
 */
using CropRecordsPCL;

using DalbeZo.Views.About;


namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class SupportView_TabNavigator
	{
		public void DisplaySupportView(TabbedView_ViewModel tabbedView)
		{
			string screenId = $"Support";

			if (tabbedView.ScreenAlreadyExists(screenId))
			{
				tabbedView.FocusTab(screenId);
				return;
			}

			var screenView_ViewModel = new SupportView_ViewModel();
			screenView_ViewModel.TabbedView = tabbedView;
			screenView_ViewModel.SetApp(tabbedView.App);
			tabbedView.AddDocument(screenView_ViewModel, screenId);
		}
	}
}
