/*
 * Presents one zone's yield statistics as display strings for a read-only row.
 * SetCropPlantingZoneYield copies each value from the zone yield into its backing field and
 * formats the numbers. It then raises a change notification for each property, so bound views
 * refresh once the row is loaded.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System;

namespace DalbeZo.Views.YieldPotentialProgram;

public class CropPlantingZoneYieldViewOnly_Row_ViewModel : ViewModelBase
{
    private ICropPlantingZoneYield _cropPlantingZoneYield;

    public override Type WPFViewType()
    {
        return typeof(CropPlantingZoneYieldViewOnly_Row_View);
    }

    /// <summary>
    /// Each property is a string whose setter raises its change by a literal name; the literal must
    /// match the property name or bindings will not update.
    /// </summary>
    private string _zone = "";
    public string Zone
    {
        get { return _zone; }
        set
        {
            _zone = value;
            RaisePropertyChanged("Zone");
        }
    }

    private string _yieldAverage = "";
    public string YieldAverage
    {
        get { return _yieldAverage; }
        set
        {
            _yieldAverage = value;
            RaisePropertyChanged("YieldAverage");
        }
    }
    private string _yieldStdDev = "";
    public string YieldStdDev
    {
        get { return _yieldStdDev; }
        set
        {
            _yieldStdDev = value;
            RaisePropertyChanged("YieldStdDev");
        }
    }
    private string _yieldMin = "";
    public string YieldMin
    {
        get { return _yieldMin; }
        set
        {
            _yieldMin = value;
            RaisePropertyChanged("YieldMin");
        }
    }
    private string _yieldMax = "";
    public string YieldMax
    {
        get { return _yieldMax; }
        set
        {
            _yieldMax = value;
            RaisePropertyChanged("YieldMax");
        }
    }

    private string _percentOfFieldAverage = "";
    public string PercentOfFieldAverage
    {
        get { return _percentOfFieldAverage; }
        set
        {
            _percentOfFieldAverage = value;
            RaisePropertyChanged("PercentOfFieldAverage");
        }
    }

    private string _zoneAcres = "";
    public string ZoneAcres
    {
        get { return _zoneAcres; }
        set
        {
            _zoneAcres = value;
            RaisePropertyChanged("ZoneAcres");
        }
    }

    private string _yieldGoal = "";
    public string YieldGoal
    {
        get { return _yieldGoal; }
        set
        {
            _yieldGoal = value;
            RaisePropertyChanged("YieldGoal");
        }
    }

    private string _yieldUnit = "";
    public string YieldUnit
    {
        get { return _yieldUnit; }
        set
        {
            _yieldUnit = value;
            RaisePropertyChanged("YieldUnit");
        }
    }

    /// <summary>
    /// Call once per row after construction; it also sets App, and the source object is kept only
    /// as a reference.
    /// </summary>
    public void SetCropPlantingZoneYield(CropRecordsApp app, ICropPlantingZoneYield cropPlantingZoneYield)
    {
        App = app;
        _cropPlantingZoneYield = cropPlantingZoneYield;

        // Zone is copied unformatted.
        _zone = _cropPlantingZoneYield.Zone;
        RaisePropertyChanged("Zone");
        // The "0.###" format shows at most three decimals and drops trailing zeros, so 182.45678
        // becomes "182.457" and 50.0 becomes "50". The same format applies to every numeric value
        // below.
        _yieldAverage = _cropPlantingZoneYield.YieldAverage.ToString("0.###");
        RaisePropertyChanged("YieldAverage");
        _yieldStdDev = _cropPlantingZoneYield.YieldStdDev.ToString("0.###");
        RaisePropertyChanged("YieldStdDev");
        _yieldMin = _cropPlantingZoneYield.YieldMin.ToString("0.###");
        RaisePropertyChanged("YieldMin");
        _yieldMax = _cropPlantingZoneYield.YieldMax.ToString("0.###");
        RaisePropertyChanged("YieldMax");
        _percentOfFieldAverage = _cropPlantingZoneYield.PercentOfFieldAverage.ToString("0.###");
        RaisePropertyChanged("PercentOfFieldAverage");
        _zoneAcres = _cropPlantingZoneYield.ZoneAcres.ToString("0.###");
        RaisePropertyChanged("ZoneAcres");
        _yieldGoal = _cropPlantingZoneYield.YieldGoal.ToString("0.###");
        RaisePropertyChanged("YieldGoal");
        // The unit is copied as-is rather than formatted.
        YieldUnit = _cropPlantingZoneYield.YieldUnit;
        RaisePropertyChanged("YieldUnit");
    }
}
