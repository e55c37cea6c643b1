/*
 * Opens the per-product price screen for a farm as a tab, with one overload for a Fertilizer and
 * one for a BlendFertilizer. Both build a "FarmSingleFertilizerPrices" ID from the farm ID and the
 * product's ID, and focus the tab when that ID is already open. Otherwise they resolve a view
 * model and pass it the app, the device user, the farm and the product before adding it.
 */
using DalbeZo.Views.Pricing.FarmSingleFertilizerPrices;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FarmSingleFertilizerPrices_TabNavigator
{
    IServiceProvider _serviceProvider;
    /// <summary>
    /// The device user is handed to the view model on each new screen, and no current-user check is
    /// made in this class.
    /// </summary>
    ClientDeviceUser _clientDeviceUser;

    public FarmSingleFertilizerPrices_TabNavigator
    (
        IServiceProvider serviceProvider,
        ClientDeviceUser clientDeviceUser
    )
    {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
    }

    public void DisplayFarmSingleFertilizerPrices
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm,
        Fertilizer fertilizer
    )
    {
        // Farm 7 and fertilizer 12 give "FarmSingleFertilizerPrices 7 12".
        string screenID = $"FarmSingleFertilizerPrices {farm.FarmID} {fertilizer.FertilizerID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<FarmSingleFertilizerPrices_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetFarmFertilizer(tabbedView.App, _clientDeviceUser, farm, fertilizer);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }

    public void DisplayFarmSingleFertilizerPrices
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm,
        BlendFertilizer blendFertilizer
    )
    {
        string screenID = $"FarmSingleFertilizerPrices {farm.FarmID} {blendFertilizer.BlendFertilizerID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<FarmSingleFertilizerPrices_ViewModel>();

            viewModel.TabbedView = tabbedView;
            // This overload uses the same view model type as the fertilizer overload, set up
            // through the blend-specific setter.
            viewModel.SetFarmBlendFertilizer(tabbedView.App, _clientDeviceUser, farm, blendFertilizer);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
