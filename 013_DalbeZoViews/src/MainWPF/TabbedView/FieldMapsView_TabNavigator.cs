/*
 * Opens or focuses the field maps tab for a farm and field. An open tab is focused even with no
 * signed-in user. Only creating a new tab needs a current user; the new view model is then loaded
 * with the farm and field and added under the screen ID.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FieldView.FieldMaps;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FieldMapsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
{
    public void DisplayFieldMapsView(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field)
    {
        // For example, FarmID 3 and FieldID 41 give "FieldMapsView 341". The IDs are joined
        // without a separator.
        var screenID = $"FieldMapsView {farm.FarmID}{field.FieldID}";

        //if a screen with the given ID already exists, focus it
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            if (clientDeviceUser.CurrentUser == null)
            {
                return;
            }

            var viewModel = serviceProvider.GetRequiredService<FieldMaps_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.Load(farm, field);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
