/*
 * Represents one swat map row in the observation grid of the main swat map screen.
 * SetSwatMapDetail copies display values from a swat map and keeps the report-field record and
 * parent view model it came with. The delete command uses both of these: it removes the record and
 * then asks the parent to drop this row.
 */
using CropRecordsWPF;
using System.Windows;
using System.Windows.Input;
namespace DalbeZo.Views.FarmView.SwatMaps.SwatMapMainView;

public class SwatMapObservationDataListViewModel : ViewModelBase
{

    private CropRecordsClientDB.SwatMap swatMap;
    private CropRecordsClientDB.SwatMapReportField swatMapReportField;
    SwatMaps_ViewModel mainparentViewModel;

    private Guid swatMapID { get; set; }
    private bool swatMapIsSelected { get; set; }
	private string fieldName;
    private string swatMapCropName;
    private string swatMapObservationDate;    

    public SwatMapObservationDataListViewModel()
    {
    }

    public Guid SwatMapID
    {
        get { return swatMapID; }
        set { swatMapID = value; OnPropertyChanged("SwatMapID"); }
    }
    public bool SwatMapIsSelected
    {
        get { return swatMapIsSelected; }
        set { swatMapIsSelected = value; OnPropertyChanged("SwatMapIsSelected"); }
    }

	public string FieldName
	{
		get { return fieldName; }
		set { fieldName = value; OnPropertyChanged("FieldName"); }
	}
	public string SwatMapCropName
    {
        get { return swatMapCropName; }
        set { swatMapCropName = value; OnPropertyChanged("SwatMapCropName"); }
    }

    public string SwatMapObservationDate
    {
        get { return swatMapObservationDate; }
        set { swatMapObservationDate = value; OnPropertyChanged("SwatMapObservationDate"); }
    }


    /// <summary>
    /// Reads swatMap.Field and swatMap.CropPlanting directly, so the map must arrive with both
    /// present.
    /// </summary>
    public void SetSwatMapDetail(CropRecordsClientDB.SwatMap swatMap, CropRecordsClientDB.Farm_Desktop farm1, CropRecordsClientDB.SwatMapReportField swatMapReportField, SwatMaps_ViewModel mainparentViewModel)
    {
        this.swatMap = swatMap;
        this.swatMapReportField = swatMapReportField;
        this.mainparentViewModel = mainparentViewModel;

        SwatMapID = swatMap.SwatMapID;
               
        FieldName = swatMap.Field.FieldName;

        this.SwatMapCropName = swatMap.CropPlanting.CropsAndVarietiesPlantedString();

        long dateCreatedTicks = swatMap.DateCreatedTicks;

        // The stored ticks become a DateTime with no time-zone conversion. The text is then a
        // three-letter month, two-digit day and four-digit year, with month names from the current
        // culture.
        DateTime obsDated = new DateTime(dateCreatedTicks);
        SwatMapObservationDate = obsDated.ToString("MMM dd yyyy");       
    }

    #region buttom methods
    private ICommand deleteSwatObsPressed;
    public ICommand DeleteSwatObsPressed =>
        deleteSwatObsPressed ?? (deleteSwatObsPressed = new DelegateCommand(DeleteSwatObs));

    private void DeleteSwatObs()
    {
        // Only a Yes answer deletes. The record removed is the report-field link, and the parent
        // then removes this row from its grid.
        if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
        {
            swatMapReportField.Delete();
            mainparentViewModel.RemoveChildViewModel(this);
        }
    }
    #endregion
}
