/*
 * Shows a farm's swat map report either as a tab in a tabbed view or in a separate window through
 * the injected app. The tab path keys the screen by device user and farm and reuses an open tab.
 * The window path makes no such check, hides the close button and subscribes events itself before
 * display.
 */
using DalbeZo.Views.Reports.SwatMapReports;
using DalbeZo.Views.Reports.SwatMapReports.SwatMapReportMainViews;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class SwatMapReportView_Tab_Navigator
{
    ClientDeviceUser _clientDeviceUser;
    /// <summary>
    /// The app is used only by the window method to show the report.
    /// </summary>
    CropRecordsApp _app;
    IServiceProvider _serviceProvider;

    public SwatMapReportView_Tab_Navigator
    (
        ClientDeviceUser clientDeviceUser,
        CropRecordsApp app,
        IServiceProvider serviceProvider
    )
    {
        _clientDeviceUser = clientDeviceUser;
        _app = app;
        _serviceProvider = serviceProvider;
    }

    public void DisplaySwatMapReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        // nameof yields the bare type name, so user 3 and farm 7 give "SwatMapReport 3 7".
        string screenID = $"{nameof(SwatMapReport)} {_clientDeviceUser.ClientDeviceUserID} {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<SwatMapReportMainView_ViewModel>();

            viewModel.TabbedView = tabbedView;
            // Unlike the window path, events are not subscribed here before the tab is added.
            viewModel.SetApp(farm);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
    
    public void DisplaySwatMapReportViewInNewWindow
    (
        Farm_Desktop farm
    )
    {
        var viewModel = _serviceProvider.GetRequiredService<SwatMapReportMainView_ViewModel>();

        viewModel.ShowTabCloseButton = false;

        viewModel.SetApp(farm);

        // Events are subscribed here, before the window shows; the call made when its view loads then adds nothing.
        viewModel.SubscribeEvents();

        _app.DisplayWPFTabbedWindow
        (
            showDialog: true,
            title: "Edit Mixes",
            resizeMode: System.Windows.ResizeMode.CanResizeWithGrip,
            viewModel: viewModel,
            width: 1000,
            height: 800
        );
    }
}
