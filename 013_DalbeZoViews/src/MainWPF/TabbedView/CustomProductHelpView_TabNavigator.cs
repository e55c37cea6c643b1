/*
 * Opens the custom product help screen as a tab in the given tabbed view, or focuses it if it is
 * already open. The screen ID is a fixed string, so only one such tab is matched.
 */
using DalbeZo.Views.FarmView.FarmInventory;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class CustomProductHelpView_TabNavigator
    {

        public void DisplayCustomProductHelpView(TabbedView_ViewModel tabbedView)
        {
            var screenID = $"CustomProductHelp";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            // Built directly with new instead of being resolved from a service provider, unlike
            // the other navigators here.
            var parameterViewModel = new FarmView.FarmBlends.CustomProductHelpView_ViewModel();
            parameterViewModel.TabbedView = tabbedView;

            parameterViewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(parameterViewModel, screenID);

        }

    }
}
