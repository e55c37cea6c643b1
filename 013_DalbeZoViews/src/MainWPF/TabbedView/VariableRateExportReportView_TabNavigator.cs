/*
 * Opens a farm's variable-rate export report as a tab, or focuses the tab already open for that
 * device user and farm, such as "VariableRateExportReport 3 7" for user 3 and farm 7. A new view
 * model is resolved, given the tabbed view, loaded with the farm, then added.
 */
using DalbeZo.Views.Reports.VariableRateExportReport;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class VariableRateExportReportView_TabNavigator
{
    IServiceProvider _serviceProvider;
    /// <summary>
    /// The device user is read only for its ClientDeviceUserID in the screen ID, and no
    /// current-user check is made.
    /// </summary>
    ClientDeviceUser _clientDeviceUser;

    public VariableRateExportReportView_TabNavigator
    (
        IServiceProvider serviceProvider,
        ClientDeviceUser clientDeviceUser
    )
    {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
    }

    public void DisplayVariableRateExportReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        // The prefix is taken from nameof(Reports.VariableRateExportReport), so renaming that type changes
        // the ID; the ID is also scoped to the device user and farm.
        string screenID = $"{nameof(Reports.VariableRateExportReport)} {_clientDeviceUser.ClientDeviceUserID} {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<VariableRateExportReportView_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.Load(farm);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
