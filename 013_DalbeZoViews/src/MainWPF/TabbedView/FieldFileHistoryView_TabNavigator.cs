/*
 * Opens a file history tab for one synced file of a field, provided a user is signed in. The farm,
 * field, sync topic, sync file and path go straight to the view model's Load. The tab is added
 * without a screen ID, so repeated calls add more tabs.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FieldView.FieldFileHistory;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.Windows;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FieldFileHistoryView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
{
    public void DisplayFieldFileHistoryView(TabbedView_ViewModel tabbedView, IFarm farm, IField field,
        IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile, string filePath)
    {
        if (clientDeviceUser.CurrentUser == null)
        {
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<FieldFileHistory_View_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        // Load is called without awaiting, and the tab is added as soon as it returns.
        viewModelToShow.Load(farm, field, fileSyncTopic, fileSyncFile, filePath);

        tabbedView.AddDocument(viewModelToShow);
    }
}
