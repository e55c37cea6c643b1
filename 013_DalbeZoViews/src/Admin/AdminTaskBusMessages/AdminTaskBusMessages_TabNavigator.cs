/*
 * Opens the task bus messages admin screen in a tabbed view and keeps at most one such tab per
 * client device user. The tab name includes the user's ClientDeviceID, and if a tab with that name
 * already exists it is focused instead of creating a second one. Otherwise a view model is
 * resolved from the service provider, given the tabbed view and its app, and added as a document.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminTaskBusMessages;

[SRDISingleton]
public class AdminTaskBusMessages_TabNavigator
{
    private IServiceProvider _serviceProvider;
    private ClientDeviceUser _clientDeviceUser;
    public AdminTaskBusMessages_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
    {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
    }

    public void DisplayAdminTaskBusMessages(TabbedView_ViewModel tabbedView)
    {
        // only one task bus messages tab allowed
        var elementName = $"AdminTaskBusMessages {_clientDeviceUser.ClientDeviceID}";
        if (tabbedView.ScreenAlreadyExists(elementName))
        {
            tabbedView.FocusTab(elementName);
            return;
        }

        var adminTaskBusMessages = _serviceProvider.GetRequiredService<AdminTaskBusMessages_ViewModel>();
        adminTaskBusMessages.TabbedView = tabbedView;
        adminTaskBusMessages.SetApp(tabbedView.App);

        tabbedView.AddDocument(adminTaskBusMessages, elementName);
    }
}
