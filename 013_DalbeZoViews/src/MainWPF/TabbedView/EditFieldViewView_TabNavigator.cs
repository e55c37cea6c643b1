/*
 * Opens or focuses the field edit tab for one farm and field, using a screen ID that ties the tab
 * to that pair. A new view model is loaded asynchronously and added only once loading finishes.
 * Any failure is logged instead of thrown.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FieldView.EditFieldScreen;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class EditFieldViewView_TabNavigator(IServiceProvider serviceProvider)
{
    public async Task DisplayEditFieldViewView(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field)
    {
        // The two IDs are joined with no separator, for example FarmID 12 and FieldID 7 give
        // "EditFieldView 127".
        var screenID = $"EditFieldView {farm.FarmID}{field.FieldID}";

        //if a screen with the given ID already exists, focus it
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            // Exceptions from resolving, loading or adding are caught and logged with NLog. A
            // caller awaiting this method never sees the failure, and no tab appears.
            try
            {
                var viewModel = serviceProvider.GetRequiredService<EditFieldView_WPF_ViewModel>();
                viewModel.TabbedView = tabbedView;

                await viewModel.Load(tabbedView.App, field, farm);

                // Adding comes after the await, so a Load that throws leaves no half-set-up tab.
                tabbedView.AddDocument(viewModel, screenID);
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e);
            }
        }
    }
}
