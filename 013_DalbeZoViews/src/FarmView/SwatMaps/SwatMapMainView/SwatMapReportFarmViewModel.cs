/*
 * View model for a farm heading with its own observation row list, which starts empty. SetFarmName
 * copies the farm's name only when the report belongs to that farm; otherwise FarmName keeps its
 * previous value.
 */
using System.ComponentModel;
namespace DalbeZo.Views.FarmView.SwatMaps.SwatMapMainView;

public class SwatMapReportFarmViewModel : ViewModelBase
{
    private String farmName;

    public  BindingList<SwatMapObservationDataListViewModel> ObservationMapListInfo { get; set; }

    public SwatMapReportFarmViewModel() {
        ObservationMapListInfo = new();
    }
    public string FarmName
    {
        get { return farmName; }
        set { farmName = value; OnPropertyChanged("FarmName"); }
    }

    public void SetFarmName(CropRecordsClientDB.SwatMapReport swatMapReport,CropRecordsClientDB.Farm_Desktop farm1) {
       
        Guid farmIDLocal = swatMapReport.FarmID;

        if (farm1.FarmID == farmIDLocal)
        {
            FarmName = farm1.FarmName;
        }
    }
}
