/*
 * Opens a filter tab for a field's synced file when a current user exists. The view model is
 * resolved, tied to the tab host, loaded with the farm, field, topic, file and path, and added as
 * a document with no screen ID.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FieldView.FieldFileSyncFilter;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FieldFileSyncFiltersView_TabNavigator(
    ClientDeviceUser clientDeviceUser,
    IServiceProvider serviceProvider)
{
    public void DisplayFieldFileSyncFiltersView(TabbedView_ViewModel tabbedView, IFarm farm,
        IField field, IFileSyncTopic fileSyncTopic,
        IFileSyncFile fileSyncFile, string filePath)
    {
        // No current user means no tab and no message.
        if (clientDeviceUser.CurrentUser == null)
        {
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<FieldFileSyncFilters_View_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        // Arguments are forwarded in the same order they arrive, with no checks here.
        viewModelToShow.Load(farm, field, fileSyncTopic, fileSyncFile, filePath);

        tabbedView.AddDocument(viewModelToShow);
    }
}
