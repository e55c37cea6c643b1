/*
 * Opens the fertilizer price screen for a farm as a tab keyed by farm ID, or focuses that tab when
 * it is already open. No current-user check is made here, so a tab is added whenever none exists
 * with the ID.
 */
using DalbeZo.Views.Pricing.FarmFertilizerPrices;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FarmFertilizerPrices_TabNavigator
{
    IServiceProvider _serviceProvider;

    public FarmFertilizerPrices_TabNavigator
    (
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayFarmFertilizerPrices
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"FarmFertilizerPrices {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<FarmFertilizerPrices_ViewModel>();

            viewModel.TabbedView = tabbedView;
            // The app comes from the tabbed view rather than from an injected field.
            viewModel.SetFarm(tabbedView.App, farm);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
