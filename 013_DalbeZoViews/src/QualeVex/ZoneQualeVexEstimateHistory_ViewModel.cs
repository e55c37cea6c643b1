/*
 * Lists the zone water estimates held by the history recorder as row view models. LoadData
 * rebuilds Rows synchronously from the recorder's ZoneWaterEstimates, resolving each row from the
 * service provider and passing on TabbedView. Dispose empties the list before the base disposal.
 */
using System;
using System.ComponentModel;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

using CropRecordsPCL;
using CropRecordsPCL.WaterModel.WaterEstimates;

namespace DalbeZo.Views.QualeVex;

[SRDITransient]
public class ZoneQualeVexEstimateHistory_ViewModel : ViewModelBase
{
    private readonly IZoneWaterEstimateLoaderHistoryRecorder _zoneWaterEstimateLoaderHistoryRecorder;
    private readonly IServiceProvider _serviceProvider;

    public ZoneQualeVexEstimateHistory_ViewModel(CropRecordsApp app, IZoneWaterEstimateLoaderHistoryRecorder zoneWaterEstimateLoaderHistoryRecorder, IServiceProvider serviceProvider) 
    {
        _serviceProvider = serviceProvider;
        _zoneWaterEstimateLoaderHistoryRecorder = zoneWaterEstimateLoaderHistoryRecorder;
        App = app; 

        HeaderText = "ZoneQualeVexEstimates";
    }

    public override Type WPFViewType()
    {
        return typeof(ZoneQualeVexEstimateHistory_View);

    }

    public BindingList<ZoneQualeVexEstimateHistory_Row_ViewModel> Rows { get; set; } = new();

    public void LoadData()
    {
        // Rows is emptied first, so calling LoadData again shows the recorder's current estimates
        // instead of appending them to the old rows.
        ViewModelBase_Manager.ClearBindingList(Rows);
        foreach (var zoneWaterEstimate in _zoneWaterEstimateLoaderHistoryRecorder.ZoneWaterEstimates)
        {
            var row_vm = _serviceProvider.GetRequiredService<ZoneQualeVexEstimateHistory_Row_ViewModel>();
            row_vm.LoadData(zoneWaterEstimate);
            // This is set after the row's LoadData; the row reads TabbedView only when its command
            // runs.
            row_vm.TabbedView = TabbedView;
            Rows.Add(row_vm);
        }
    }

    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(Rows);
        base.Dispose();
    }
}
