/*
 * Shows the seed rate calculator for a farm, one tab per farm. A null farm ends the call.
 * Otherwise an open tab is focused, or a new view model is set up with the farm and crop year and
 * added.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FarmView.SeedRateCalculatorView;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class SeedRateCalculator_TabNavigator(IServiceProvider serviceProvider)
{
    public void ShowSeedRateCalculatorDocument(TabbedView_ViewModel tabbedView, Farm_Desktop farm, int cropYear)
    {
        if (farm == null)
        {
            return;
        }

        // cropYear is not part of the key. Calling again for the same farm with another year
        // focuses the open tab, and the new year is not applied.
        var screenID = $"SeedRateCalculator {farm.FarmID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModelToShow = serviceProvider.GetRequiredService<SeedRateCalculator_ViewModel>();
            viewModelToShow.TabbedView = tabbedView;
            // This SetApp takes no App argument, only the farm and year.
            viewModelToShow.SetApp(farm, cropYear);

            tabbedView.AddDocument(viewModelToShow, screenID);
        }
    }
}
