/*
 * Opens a price editor for one product price as a tab, with one overload for a Fertilizer and one
 * for a BlendFertilizer. Each builds a "PriceEditor" screen ID from the farm, product and price
 * IDs, and focuses the tab when that ID is open. Otherwise it resolves a view model and hands it
 * the app, farm, product and price before adding it.
 */
using DalbeZo.Views.Pricing.PriceEditor;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;


[SRDISingleton]
public class PriceEditor_TabNavigator
{
    IServiceProvider _serviceProvider;

    public PriceEditor_TabNavigator
    (
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayPriceEditor
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm,
        Fertilizer fertilizer,
        ProductPrice productPrice
    )
    {
        // Farm 7, fertilizer 12 and price 5 give "PriceEditor 7 12 5", so each price of a product
        // gets its own tab.
        string screenID = $"PriceEditor {farm.FarmID} {fertilizer.FertilizerID} {productPrice.ProductPriceID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<PriceEditor_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetFertilizerProductPrice(tabbedView.App, farm, fertilizer, productPrice);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
            
    public void DisplayPriceEditor
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm,
        BlendFertilizer blendFertilizer,
        ProductPrice productPrice
    )
    {
        string screenID = $"PriceEditor {farm.FarmID} {blendFertilizer.BlendFertilizerID} {productPrice.ProductPriceID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<PriceEditor_ViewModel>();

            viewModel.TabbedView = tabbedView;
            // The blend overload uses its own setter on the same view model type.
            viewModel.SetBlendFertilizerProductPrice(tabbedView.App, farm, blendFertilizer, productPrice);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
