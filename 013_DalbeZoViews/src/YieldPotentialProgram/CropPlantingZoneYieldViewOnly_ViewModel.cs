/*
 * Builds the Zone Yield panel's list of read-only rows for one crop planting. SetCropPlanting
 * records the planting, shows its crop year as text, clears the row list and adds one row view
 * model for each zone yield the planting returns. Because the list is a BindingList, bound views
 * see each clear and add.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.ComponentModel;

namespace DalbeZo.Views.YieldPotentialProgram;

public class CropPlantingZoneYieldViewOnly_ViewModel : ViewModelBase
{
    private ICropPlanting _cropPlanting;
    private IClientDeviceUser _clientDeviceUser;

    public override Type WPFViewType()
    {
        return typeof(CropPlantingZoneYieldViewOnly_View);
    }

    private string _cropYear = "";
    public string CropYear
    {
        get { return _cropYear;
        }
        set
        {
            _cropYear = value;
            RaisePropertyChanged("CropYear");
        }
    }

    /// <summary>
    /// Filled by SetCropPlanting and cleared by Dispose.
    /// </summary>
    public BindingList<CropPlantingZoneYieldViewOnly_Row_ViewModel> CropPlantingZoneYieldRowViewModels { get; } = new BindingList<CropPlantingZoneYieldViewOnly_Row_ViewModel>();

    public CropPlantingZoneYieldViewOnly_ViewModel() : base()
    {
        HeaderText = "Zone Yield";
    }

    public void SetCropPlanting(CropRecordsApp app, IClientDeviceUser clientDeviceUser, ICropPlanting cropPlanting)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _cropPlanting = cropPlanting;

        CropYear = _cropPlanting.CropYear.ToString();
        // Clearing first keeps repeated calls from stacking rows from an earlier planting.
        ViewModelBase_Manager.ClearBindingList(CropPlantingZoneYieldRowViewModels);
        foreach (ICropPlantingZoneYield cpzy in cropPlanting.ICropPlantingZoneYieldsForTenZones())
        {
            CropPlantingZoneYieldViewOnly_Row_ViewModel cropPlantingZoneYieldViewOnlyRowViewModel = new CropPlantingZoneYieldViewOnly_Row_ViewModel();
            cropPlantingZoneYieldViewOnlyRowViewModel.SetCropPlantingZoneYield(App, cpzy);
            CropPlantingZoneYieldRowViewModels.Add(cropPlantingZoneYieldViewOnlyRowViewModel);
        }
    }

    public override void Dispose()
    {
        try
        {
            // Exceptions from clearing are swallowed so that base.Dispose still runs.
            ViewModelBase_Manager.ClearBindingList(CropPlantingZoneYieldRowViewModels);
        }
        catch (Exception)
        {
            // Ignore exceptions when disposing
        }

        base.Dispose();
    }
}
