/*
 * Presents one recorded zone water estimate as a history row. LoadData keeps the estimate and
 * derives its date, zone and layer depth display strings. ViewZoneWaterEstimateCommand hands the
 * whole kept estimate to the zone estimate tab navigator, together with the TabbedView the parent
 * assigned.
 */
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;

using CropRecordsPCL;
using CropRecordsPCL.WaterModel.WaterEstimates;

namespace DalbeZo.Views.QualeVex;

[SRDITransient]
public class ZoneQualeVexEstimateHistory_Row_ViewModel : ViewModelBase
{
    private readonly ZoneQualeVexEstimateView_TabNavigator _zoneQualeVexEstimateViewTabNavigator;

    public ZoneQualeVexEstimateHistory_Row_ViewModel(CropRecordsApp app, ZoneQualeVexEstimateView_TabNavigator zoneQualeVexEstimateViewTabNavigator) 
    {
        _zoneQualeVexEstimateViewTabNavigator = zoneQualeVexEstimateViewTabNavigator;
        App = app;
    }

    public override Type WPFViewType()
    {
        return typeof(ZoneQualeVexEstimateHistory_Row_View);

    }

    public string DateZoneWaterEstimateCreated
    {
        get => _dateZoneWaterEstimateCreated;
        set { _dateZoneWaterEstimateCreated = value; RaisePropertyChanged(); }
    }
    string _dateZoneWaterEstimateCreated = "";

    public string Zone
    {
        get => _zone;
        set { _zone = value; RaisePropertyChanged(); }
    }
    string _zone = "";

    public string LayerDepth
    {
        get => _layerDepth;
        set { _layerDepth = value; RaisePropertyChanged(); }
    }
    string _layerDepth = "";

    /// <summary>
    /// Kept so the command can pass the full estimate rather than just the shown strings; it stays
    /// unset until LoadData runs.
    /// </summary>
    private ZoneWaterEstimate _zoneWaterEstimate;

    public void LoadData(ZoneWaterEstimate zoneWaterEstimate)
    {
        _zoneWaterEstimate = zoneWaterEstimate;
        // This row uses yyyyMMdd HH:mm:ss with no dashes, unlike the request views.
        DateZoneWaterEstimateCreated = _zoneWaterEstimate.DateZoneWaterEstimateCreated.ToString("yyyyMMdd HH:mm:ss");
        // A zone value of 3 is shown as zone 3.
        Zone = "zone " + _zoneWaterEstimate.Zone.ToString();
        LayerDepth = zoneWaterEstimate.LayerDepth__inches.ToString();
    }


    public ICommand ViewZoneWaterEstimateCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                _zoneQualeVexEstimateViewTabNavigator.DisplayZoneQualeVexEstimateView(TabbedView, _zoneWaterEstimate);
            });
        }
    }
}
