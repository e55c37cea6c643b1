/*
 * Opens the tissue test print report for a farm, one tab per farm ID. A matching open tab is
 * focused; otherwise a resolved view model is given the farm and added.
 */
using CropRecordsPCL;
using DalbeZo.Views.TissueTests.TissueTestPrintReportWPF;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TissueTestPrintReportView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        public TissueTestPrintReportView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayTissueTestPrintReportView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Farm_Desktop farm)
        {
            
            // The key holds only the farm ID, not a device or user ID, so reuse is decided by farm
            // alone. The farm must be non-null for its ID to be read.
            var screenIdentifier = $"TissueTestREport {farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<TissueTestPrintReport_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetFarm(farm);
			tabbedView.AddDocument(screen, screenIdentifier);

		}
    }
}
