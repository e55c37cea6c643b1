/*
 * Opens the editor for one price list as a tab keyed by the price list ID, so list 9 gives
 * "PriceListEditor 9", or focuses the tab already open under that ID.
 */
using DalbeZo.Views.Pricing.PriceListEditor;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;


[SRDISingleton]
public class PriceListEditor_TabNavigator
{
    IServiceProvider _serviceProvider;

    public PriceListEditor_TabNavigator
    (
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayPriceListEditor
    (
        TabbedView_ViewModel tabbedView,
        PriceList priceList
    )
    {
        string screenID = $"PriceListEditor {priceList.PriceListID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<PriceListEditor_ViewModel>();

            viewModel.TabbedView = tabbedView;
            // The farm is read from the price list itself, since this method takes no farm
            // argument.
            viewModel.SetPriceList(tabbedView.App, priceList.Farm, priceList);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
