/*
 * Shows a farm's field scouting report either as a tab in a tabbed view or in its own window. The
 * tab path is keyed by farm ID and focuses an existing tab instead of adding a second. The window
 * path makes no existing-screen check and opens through the injected app.
 */
using DalbeZo.Views.Reports.FieldScoutingReportWPF;
using DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingReportWPFMainView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FieldScoutingReportView_TabNavigator
{
    IServiceProvider _serviceProvider;
    /// <summary>
    /// The app is used only by the window path to display the report.
    /// </summary>
    CropRecordsApp _app;

    public FieldScoutingReportView_TabNavigator
    (
        IServiceProvider serviceProvider,
        CropRecordsApp app
    )
    {
        _serviceProvider = serviceProvider;
        _app = app;
    }

    public void DisplayFieldScoutingReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"FieldScoutingReportView {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<FieldScoutingReportsWPFMainViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(farm, null);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }

    public void Display_FieldScoutingReport_Dialog(Farm_Desktop farm)
    {
        var viewModel = _serviceProvider.GetRequiredService<FieldScoutingReportsWPFMainViewModel>();

        viewModel.SetApp(farm, null);

        // This hides the tab close button for the windowed view. TabbedView is left unset on this
        // path.
        viewModel.ShowTabCloseButton = false;

        _app.DisplayWPFTabbedWindow
        (
            showDialog: false,
            title: "Field Scouting Report",
            resizeMode: ResizeMode.CanResizeWithGrip,
            viewModel: viewModel,
            width: 1000,
            height: 600
        );
    }
}
