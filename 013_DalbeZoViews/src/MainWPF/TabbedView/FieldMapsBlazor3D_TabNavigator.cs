/*
 * Opens or focuses the 3D field maps tab for a field and hands the new view model back to the
 * caller. The screen ID uses only the field ID, so there is one tab per field whatever the farm.
 * When the tab is already open, the method focuses it and returns null, so callers must check the
 * result before using it.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FieldMapsBlazor3D;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FieldMapsBlazor3D_TabNavigator(IServiceProvider serviceProvider)
{
    public FieldMapsBlazor3D_ViewModel DisplayFieldMapsBlazor3D(
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm,
        Field field,
        bool showTabCloseButton,
        bool showFileManagementFunctions)
    {
        FieldMapsBlazor3D_ViewModel viewModelToShow = null;

        var screenID = $"FieldMapsBlazor3D {field.FieldID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            viewModelToShow = serviceProvider.GetRequiredService<FieldMapsBlazor3D_ViewModel>();
            // The close-button flag, tab host and parent window are all set before SetField runs.
            viewModelToShow.ShowTabCloseButton = showTabCloseButton;
            viewModelToShow.TabbedView = tabbedView;
            viewModelToShow.ParentWindow = tabbedView.ParentWindow;
            // showFileManagementFunctions is passed only to SetField and does not affect the
            // screen ID.
            viewModelToShow.SetField(tabbedView.App, farm, field, showFileManagementFunctions);

            tabbedView.AddDocument(viewModelToShow, screenID);
        }

        return viewModelToShow;
    }
}
