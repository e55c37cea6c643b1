/*
 * Opens a tab for a field work order by resolving its view model, giving it the host's App and the
 * work order, and adding it. No screen ID is used, so each call adds a tab.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FieldWorkOrderScreens;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FieldWorkOrderView_TabNavigator(IServiceProvider serviceProvider)
{
    public void DisplayFieldWorkOrderView(TabbedView_ViewModel tabbedView, FieldWorkOrder fieldWorkOrder)
    {
        var viewModelToShow = serviceProvider.GetRequiredService<FieldWorkOrder_View_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetApp(tabbedView.App, fieldWorkOrder);

        tabbedView.AddDocument(viewModelToShow);
    }
}
