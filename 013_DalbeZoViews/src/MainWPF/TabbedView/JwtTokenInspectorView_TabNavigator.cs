/*
 * Shows the JWT token inspector under the fixed key "JwtTokenInspectorView", focusing an existing
 * tab or adding a new one linked to the tabbed view and its App.
 */
using CropRecordsPCL;

using DalbeZo.Views.Main.DiagnosticSystemInformation;
using DalbeZo.Views.About;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class JwtTokenInspectorView_TabNavigator
    {
        public void DisplayJwtTokenInspectorView(TabbedView_ViewModel tabbedView)
        {
            string screenId = "JwtTokenInspectorView";

            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            // Built directly with its parameterless constructor, not resolved from the service
            // provider.
            var screenView_ViewModel = new JwtTokenInspectorView_ViewModel();
            screenView_ViewModel.TabbedView = tabbedView;
            screenView_ViewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(screenView_ViewModel, screenId);
        }
    }
}
