/*
 * Represents one saved report in the date list of the swat map screen. LoadDateInfo copies the
 * report's id, date and description, and keeps both the report and the parent view model. Pressing
 * the row hands these back to the parent, which shows the observation grid and fills it for that
 * report.
 */
using CropRecordsWPF;
using System.Windows.Input;
namespace DalbeZo.Views.FarmView.SwatMaps;

public class SwatMapReportDateListViewModel : ViewModelBase
{
    SwatMaps_ViewModel parentSwatMapViewModel;
    CropRecordsClientDB.SwatMapReport swatMapReport;
    private Guid swatMapReportID;
    private long reportDateTicks;
    private string reportDate;
    private string description;

    public SwatMapReportDateListViewModel() { }

    public Guid SwatMapReportID
    {
        get { return swatMapReportID; }
        set { swatMapReportID = value; OnPropertyChanged("SwatMapReportID"); }
    }

    public long ReportDateTicks
    {
        get { return reportDateTicks; }
        set { reportDateTicks = value; OnPropertyChanged("ReportDateTicks"); }
    }

    public string ReportDate
    {
        get { return reportDate; }
        set { reportDate = value; OnPropertyChanged("ReportDate"); }
    }

    public string Description
    {
        get { return description; }
        set { description = value; OnPropertyChanged("Description"); }
    }

    public void LoadDateInfo(CropRecordsClientDB.SwatMapReport swatMapReport, SwatMaps_ViewModel parentSwatMapViewModel)
    {
        this.parentSwatMapViewModel = parentSwatMapViewModel;
        this.swatMapReport = swatMapReport;
        SwatMapReportID = swatMapReport.SwatMapReportID;
        // ReportDate holds the ticks as month-day-year text, while ReportDateTicks keeps the raw
        // value alongside it.
        long reportTicks = swatMapReport.ReportDateTicks;
        var rd = new DateTime(reportTicks);
        ReportDate = rd.ToString("MMM dd yyyy");
        Description = swatMapReport.Description;
        ReportDateTicks = swatMapReport.ReportDateTicks;
    }

    #region Button Methods
    private ICommand pressedItem;
    public ICommand PressedItem =>
        pressedItem ?? (pressedItem = new DelegateCommand(PressedItemPressed));

    private void PressedItemPressed() {

        // Order matters here. The header text and grid flags are set first.
        // LoadSwatMapObservationData then makes this report the parent's current one. Last, this
        // row registers itself with the parent, so the parent's delete command can remove it from
        // the date list.
        parentSwatMapViewModel.SelectedReportDate = this.ReportDate;
        parentSwatMapViewModel.SelectedReportDescription = this.Description;

        parentSwatMapViewModel.ReportLoadGridEnable = true;
        parentSwatMapViewModel.ReportLoadGridVisible = true;
        parentSwatMapViewModel.LoadSwatMapObservationData(swatMapReport);

        parentSwatMapViewModel.RemovedatelistChilds(this);

    }

    #endregion
}
