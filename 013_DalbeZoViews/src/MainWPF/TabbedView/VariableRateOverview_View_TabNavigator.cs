/*
 * Opens a farm's variable rate overview in a tab, one per farm ID. A matching open tab is focused.
 * Otherwise a view model from the container gets the tabbed view, the App and the farm, and is
 * added under the screen ID.
 */
using DalbeZo.Views.VariableRate.VariableRateOverview;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRateOverview_View_TabNavigator
    {
        IServiceProvider serviceProvider;
        
        public VariableRateOverview_View_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void DisplayVariableRateOverview(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // A null farm makes the call do nothing: no tab is opened or focused.
            if (farm != null)
            {
                // Farm 9 maps to "VariableRateOverview 9" for every user.
                string screenID = $"VariableRateOverview {farm.FarmID}";

                if (tabbedView.ScreenAlreadyExists(screenID))
                {
                    tabbedView.FocusTab(screenID);
                    return;
                }

                VariableRateOverview_View_ViewModel viewModel = this.serviceProvider.GetRequiredService<VariableRateOverview_View_ViewModel>();

                viewModel.TabbedView = tabbedView;
        
                viewModel.SetApp(tabbedView.App, farm);

                tabbedView.AddDocument(viewModel, screenID);
            }
        }
    }
}
