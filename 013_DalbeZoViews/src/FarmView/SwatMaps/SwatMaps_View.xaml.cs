/*
 * Runs the main swat map screen: a list of saved reports by date, and a grid of the swat maps in
 * the selected report. SetApp must be called before use; it stores the app and farm, rebuilds the
 * date list and hides the grid. Pressing a date row makes that report current through
 * LoadSwatMapObservationData and registers the row. Delete and print then act on that current
 * report. The add commands open child windows that receive this view model as their parent.
 */
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
namespace DalbeZo.Views.FarmView.SwatMaps;

/// <summary>
/// Interaction logic for SwatMaps_View.xaml
/// </summary>
public partial class SwatMaps_View : UserControl {
	public SwatMaps_ViewModel ViewModel { get; set; } = new();

	public SwatMaps_View() {
		InitializeComponent();
	}
}

public class SwatMaps_ViewModel : ViewModelBase {
	// variables
	private CropRecordsClientDB.Farm_Desktop farm1;
	/// <summary>
	/// The report whose observations are shown. LoadSwatMapObservationData sets it, and delete and
	/// print read it.
	/// </summary>
	public CropRecordsClientDB.SwatMapReport swatMapReport;
	SwatMapMainView.SwatMapObservationDataListViewModel childitem;
	/// <summary>
	/// The date row last pressed, stored by RemovedatelistChilds; delete removes this row from
	/// SwatMapReportDateList.
	/// </summary>
	SwatMapReportDateListViewModel datelistChileViewModel;
	private bool reportLoadGridVisible;
	private bool reportLoadGridEnable;
	private String selectedReportDate;
	private String selectedReportDescription;

	public IList<string> ComboBoxItemLists { get; set; }
	public string SelectedData { get; set; }

	public BindingList<SwatMapReportDateListViewModel> SwatMapReportDateList { get; set; } = new();

	/// <summary>
	/// Both child view models are created once and reloaded each time their window opens.
	/// </summary>
	SwatMapAddingNewReport.SwatMapAddEditNewReportViewModel addEditNewReportViewModel = new();
	SwatMapAddingNewReport.SwatMapAddSwatMapObservationToReportViewModel addSwatMapObservationToReportViewModel = new();

	public BindingList<SwatMapMainView.SwatMapObservationDataListViewModel> ObservationMapListInfo { get; set; } = new();

	public SwatMaps_ViewModel() {

		// The combo box offers only the single Find All entry, and SelectedData starts on it.
		ComboBoxItemLists = LoadComboBoxDataSet();
		SelectedData = "Find All";
	}
	public void SetApp(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm1) {
		App = app;
		this.farm1 = farm1;

		// Clears the date rows and rebuilds them from the database for this farm.
		LoadDateLists();
		LoadComboBoxDataSet();

		ReportLoadGridEnable = false;
		ReportLoadGridVisible = false;
	}
	public void LoadDateLists() {
		SwatMapReportDateList.Clear();

		List<CropRecordsClientDB.SwatMapReport> datelist = CropRecordsClientDB.SwatMapReport_Manager.GetSwatMapReports(farm1, false);

		foreach (var item in datelist) {
			// Each report gets its own row view model linked back to this one, which the row's
			// press command calls.
			var datedateViewModel = new SwatMapReportDateListViewModel();
			datedateViewModel.LoadDateInfo(item, this);
			SwatMapReportDateList.Add(datedateViewModel);
		}
	}

	/// <summary>
	/// Rows are rebuilt from scratch, one per swat map under each report field. Example: fields
	/// holding 3 maps and 1 map give 4 rows, each tied to its own field for deletion.
	/// </summary>
	public void LoadSwatMapObservationData(CropRecordsClientDB.SwatMapReport swatMapReport) {

		// get observation map data on report
		this.swatMapReport = swatMapReport;

		Guid farmid = swatMapReport.FarmID;

		ObservationMapListInfo.Clear();
		List<CropRecordsClientDB.SwatMapReportField> swatMapReportFields = CropRecordsClientDB.SwatMapReport_Manager.GetSwatMapReportFields(swatMapReport, false);

		foreach (var item in swatMapReportFields) {
			List<CropRecordsClientDB.SwatMap> swatMapdetails = CropRecordsClientDB.SwatMapReportField_Manager.GetSwatMapDetails(item);

			foreach (var swatMapdetail in swatMapdetails) {
				var SwatObservationDataViewModels = new SwatMapMainView.SwatMapObservationDataListViewModel();
				SwatObservationDataViewModels.SetSwatMapDetail(swatMapdetail, farm1, item, this);

				ObservationMapListInfo.Add(SwatObservationDataViewModels);

			}

		}

	}
	/// <summary>
	/// Called by a row after its record is deleted. Removes that row from the grid and keeps a
	/// reference to it.
	/// </summary>
	public void RemoveChildViewModel(SwatMapMainView.SwatMapObservationDataListViewModel childitems) {

		this.childitem = childitems;
		ObservationMapListInfo.Remove(childitems);
	}


	/// <summary>
	/// Leaves the date list unchanged; it only remembers the pressed row so DeleteSwatMapReport can
	/// remove it later.
	/// </summary>
	public void RemovedatelistChilds(SwatMapReportDateListViewModel datelistChileViewModel) { 
		
		this.datelistChileViewModel = datelistChileViewModel;

	}

	public IList<string> LoadComboBoxDataSet()
	{
		var x = new List<string>();
		x.Add("Find All");
		return x;
	}

	public bool ReportLoadGridVisible
	{
		get { return reportLoadGridVisible; }
		set
		{
			reportLoadGridVisible = value; OnPropertyChanged("ReportLoadGridVisible");
		}
	}
	public bool ReportLoadGridEnable
	{
		get { return reportLoadGridEnable; }
		set
		{
			reportLoadGridEnable = value; OnPropertyChanged("ReportLoadGridEnable");
		}
	}
	public String SelectedReportDate
	{
		get { return selectedReportDate; }
		set
		{
			selectedReportDate = value; OnPropertyChanged("SelectedReportDate");
		}
	}
	public String SelectedReportDescription
	{
		get { return selectedReportDescription; }
		set { selectedReportDescription = value; OnPropertyChanged("SelectedReportDescription"); }
	}


	#region Button Methods
	// add report use to display the add swat map add report view
	private ICommand addReportBtnPressed;
	public ICommand AddReportBtnPressed =>
		addReportBtnPressed ?? (addReportBtnPressed = new DelegateCommand(AddNewReport));

	private void AddNewReport()
	{
		// The grid is emptied before the add-report window opens, and LoadSwatMaps resets the
		// reused add view model each time.
		ObservationMapListInfo.Clear();
		addEditNewReportViewModel.LoadSwatMaps(App, this.farm1, this);
		App.DisplayWPFWindow(null, "Add Swat Maps", ResizeMode.NoResize, new SwatMaps.SwatMapAddingNewReport.SwatMapAddEditNewReportView(), addEditNewReportViewModel, 700, 800);
	}

	private ICommand addRSwatObsPressed;
	public ICommand AddRSwatObsPressed =>
		addRSwatObsPressed ?? (addRSwatObsPressed = new DelegateCommand(AddNewSwatmapObservations));

	private void AddNewSwatmapObservations()
	{
		// Both flags are passed as true on this path, unlike the add-report window's Next step,
		// which passes true and false.
		addSwatMapObservationToReportViewModel.LoadSeatMapObsForMainWindow(App, this, true, true, farm1);
		App.DisplayWPFWindow(null, "Add Swat Maps", ResizeMode.NoResize, new SwatMaps.SwatMapAddingNewReport.SwatMapAddSwatMapObservationToReportView(), addSwatMapObservationToReportViewModel, 700, 800);
	}

	private ICommand deleteBtnPressed;

	public ICommand DeleteBtnPressed =>
		deleteBtnPressed ?? (deleteBtnPressed = new DelegateCommand(DeleteSwatMapReport));

	private void DeleteSwatMapReport() {
		// On Yes, the current report is deleted, its remembered date row is removed and the grid
		// is emptied.
		if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
		{
			swatMapReport.Delete();
			SwatMapReportDateList.Remove(this.datelistChileViewModel);
			ObservationMapListInfo.Clear();
		}
	}

	// print the swat map report
	private ICommand printCommand;
	public ICommand PrintCommand =>
		printCommand ?? (printCommand = new DelegateCommand(PrintButtonPressed));
	private void PrintButtonPressed() {
		// With no signed-in user, the command returns without printing.
		var clientDeviceUser = App.Data.SelectedClientDeviceUser;
		var user = clientDeviceUser.CurrentUser;
		if (user is null)
		{
			return;
		}

		var serviceProvider = user.ServiceProvider;
		// Both report services come from the user's service provider; GetRequiredService throws if
		// either one is not registered.
		var swatMapReportLoader = serviceProvider.GetRequiredService<CropRecordsPCL.Reports.SwatMapReportXMLLoader>();

		// The XML is built for the current farm and report, then handed to the launcher to print
		// and open as a PDF.
		var swatMapReportXML = swatMapReportLoader.LoadReport(farm1, clientDeviceUser, swatMapReport);

		var reportLauncher = serviceProvider.GetRequiredService<CropRecordsPCL.Reports.ReportsLauncher>();
		reportLauncher.PrintAndLaunchPDF(swatMapReportXML);

	}
	#endregion Button Methods
}
