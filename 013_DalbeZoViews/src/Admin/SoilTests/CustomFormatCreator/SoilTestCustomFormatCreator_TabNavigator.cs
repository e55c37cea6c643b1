/*
 * Opens the soil test custom format creator as a tab, one per client device: when a tab with that
 * device's screen id exists it is focused, otherwise a view model is resolved from the service
 * provider, given the tabbed view and its app, and added as a document under that id.
 */
using System;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Admin.SoilTests.CustomFormatCreator;

[SRDISingleton]
public class SoilTestCustomFormatCreator_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
{
  private readonly IServiceProvider serviceProvider = serviceProvider;
  private readonly ClientDeviceUser clientDeviceUser = clientDeviceUser;

  public void DisplaySoilTestCustomFormatCreator(TabbedView_ViewModel tabbedView)
  {
    var screenId = $"SoilTestCustomFormatCreator {clientDeviceUser.ClientDeviceID}";
    if (tabbedView.ScreenAlreadyExists(screenId))
    {
      tabbedView.FocusTab(screenId);
      return;
    }

    var vm = serviceProvider.GetRequiredService<SoilTestCustomFormatCreator_ViewModel>();
    vm.TabbedView = tabbedView;
    vm.SetApp(tabbedView.App);
    tabbedView.AddDocument(vm, screenId);
  }
}
