/*
 * Opens the stewardship report editor as a tab in a tabbed view, with one editor tab per screen
 * name. If a tab named "Stewardship Report Editor" already exists it is focused and the new data
 * is ignored. Otherwise a view model is resolved, loaded with the farm's plantings, year, area
 * units and farm id, given the tabbed view, and added as a document, in that order.
 */
using System;
using System.Collections.Generic;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportEditor
{
    [SRDISingleton]
    public class StewardshipReportManagement_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;

        public StewardshipReportManagement_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }
        public void DisplayStewardshipReportEditor(TabbedView_ViewModel tabbedView, StewardshipReport_ViewModel stewardshipReportViewModel, List<StewardshipCropPlanting> cropPlantingsAndStewardshipManagementForFarm, int selectedYear, string areaUnits, Guid farmId)
        {
            const string screenName = "Stewardship Report Editor";
            if (tabbedView.ScreenAlreadyExists(screenName))
            {
                tabbedView.FocusTab(screenName);
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<StewardshipReportEditor_ViewModel>();
            viewModel.LoadEditorData(cropPlantingsAndStewardshipManagementForFarm, selectedYear, areaUnits, farmId, stewardshipReportViewModel);
            viewModel.TabbedView = tabbedView;
            tabbedView.AddDocument(viewModel, screenName);
        }
    }
}
