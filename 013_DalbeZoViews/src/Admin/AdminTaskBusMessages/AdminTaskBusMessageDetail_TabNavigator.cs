/*
 * Opens a detail tab for one task-bus message in a tabbed view, or brings forward the tab already
 * open for it; each new tab gets a fresh view model from the service provider.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.Admin.AdminTaskBusMessages;

[SRDISingleton]
public class AdminTaskBusMessageDetail_TabNavigator
{
    private IServiceProvider _serviceProvider;

    public AdminTaskBusMessageDetail_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayTaskBusMessageDetail(TabbedView_ViewModel tabbedView, Guid taskId)
    {
        // Keying on taskId allows at most one tab per task.
        string screenRef = $"AdminTaskBusMessageDetail {taskId}";
        if (tabbedView.ScreenAlreadyExists(screenRef))
        {
            tabbedView.FocusTab(screenRef);
            return;
        }

        var vm = _serviceProvider.GetRequiredService<AdminTaskBusMessageDetail_ViewModel>();
        vm.TabbedView = tabbedView;
        vm.SetApp(tabbedView.App, taskId);
        tabbedView.AddDocument(vm
            , screenRef);
    }
}
