using DalbeZo.Views.BlendSolver;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Singleton navigator; the help screen uses a fixed key with no ID, so only one help tab ever
    /// exists.
    /// </summary>
    [SRDISingleton]
    public class BlendSolverHelpView_TabNavigator
    {
		//	Create or focus an existing BlendSolverHelpView tab.
		public void DisplayBlendSolverHelpView(TabbedView_ViewModel tabbedView)
		{
			string screenID;

			////	Setup the id for the new screen.
			screenID = $"BlendSolverHelp";

			////	Does the new screen already exist?
			if (tabbedView.ScreenAlreadyExists(screenID) == true)
			{
				////	Tell the tab view to move the window forward but DO NOT create a new window.
				tabbedView.FocusTab(screenID);
			}
			else
			{
				BlendSolverHelpView_ViewModel viewModel;

				//	Create the view model.
				viewModel = new BlendSolverHelpView_ViewModel();
				// Set before SetApp so the view model holds the tab view while it loads.
				viewModel.TabbedView = tabbedView;
				viewModel.SetApp(tabbedView.App);

				tabbedView.AddDocument(viewModel, screenID);
			}
		}
	}
}
