/*
 * Backs the dialog that lists variable-rate prescriptions not yet on any report and adds the
 * checked ones to one report. SetVariableRateMapReport must run first: it stores the app, farm and
 * report, selects the today option and seeds the date pickers. Each option or picker setter turns
 * farm-local days into the UTC startDate/endDate pair and calls RefreshPrescriptionsList, which
 * rebuilds PrescriptionRows from the manager query. OkCommand hands each selected row's
 * prescription to the report and closes the window, while CancelCommand only closes it.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF;
/// <summary>
/// ViewModel for the Variable Rate Map Report Add Prescriptions dialog
/// </summary>
public class VariableRateMapReport_AddPrescriptions_ViewModel : ViewModelBase
{
    private CropRecordsApp? app;
    private Farm_Desktop? farm1;
    /// <summary>
    /// UTC bounds of the current query window. Every filter setter overwrites both before
    /// refreshing, and RefreshPrescriptionsList reads them.
    /// </summary>
    private DateTime startDate;
    private DateTime endDate;
    private VariableRateMapReport? variableRateMapReport;
    /// <summary>
    /// Rebuilt in place with Clear and Add rather than replaced, so bound controls keep seeing the
    /// same list instance.
    /// </summary>
    public BindingList<VariableRateMapReport_AddPrescriptions_Row_ViewModel> PrescriptionRows { get; set; }

    public VariableRateMapReport_AddPrescriptions_ViewModel()
    {
        PrescriptionRows = new BindingList<VariableRateMapReport_AddPrescriptions_Row_ViewModel>();
    }

    /// <summary>
    /// Must be called before any filter property is set, because the setters pass farm1 to the
    /// time-zone conversions and farm1 is null until this runs.
    /// </summary>
    public void SetVariableRateMapReport(CropRecordsApp app, Farm_Desktop farm1, VariableRateMapReport variableRateMapReport)
    {
        this.app = app;
        this.farm1 = farm1;
        this.variableRateMapReport = variableRateMapReport;
        // Selecting the today option runs its setter, which computes today's bounds and refreshes
        // the list. It needs farm1, so it has to come after the assignment above.
        TodayChecked = true;

        var nowUtc = DateTime.UtcNow;
        // Today is taken in the farm's time zone, not the machine's. The current UTC instant is
        // shifted to farm-local time, trimmed to the start and end of that day, and then converted
        // back to UTC for the query.
        DateTime nowFarmLocalTime = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(nowUtc, farm1);
        var startOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(nowFarmLocalTime);
        var endOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(nowFarmLocalTime);
        startDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(startOfToday, farm1);
        endDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(endOfToday, farm1);
        // Assigning the backing fields directly skips the picker setters, each of which would
        // recompute the bounds and re-query. The notifications below still update the bound
        // pickers.
        selectedSinceDate = startOfToday;
        selectedFromDate = startOfToday;
        selectedToDate = endOfToday;
        RaisePropertyChanged(nameof(SelectedSinceDate));
        RaisePropertyChanged(nameof(SelectedFromDate));
        RaisePropertyChanged(nameof(SelectedToDate));
        RefreshPrescriptionsList();
    }

    /// <summary>
    /// Rows are rebuilt from scratch on every call. The query returns prescriptions inside the
    /// startDate–endDate window that are on no report and match the file-name filter, and checkbox
    /// choices made on earlier rows are lost.
    /// </summary>
    public void RefreshPrescriptionsList()
    {
        PrescriptionRows.Clear();
        List<VariableRatePrescription> prescriptions = VariableRateMapReport_Manager.GetPrescriptionsNotOnAnyReportByDate(farm1, startDate, endDate, prescriptionFileNameFilter);
        foreach (var vrPrescription in prescriptions)
        {
            var prescriptionRow = new VariableRateMapReport_AddPrescriptions_Row_ViewModel();
            prescriptionRow.LoadPrescriptionData(vrPrescription);
            PrescriptionRows.Add(prescriptionRow);
        }
    }
    bool debugoutput = true;
    private void PrintStartAndEndDateDiagnostics(string CheckedWhen)
    {
        if (debugoutput)
        {
            long startTicks = startDate.Ticks;
            long endTicks = endDate.Ticks;
            var startDateUTC = new DateTime(startTicks, DateTimeKind.Utc);
            var endDateUTC = new DateTime(endTicks, DateTimeKind.Utc);
        }
    }
    bool todayChecked;
    public bool TodayChecked
    {
        get
        {
            return todayChecked;
        }
        set
        {
            todayChecked = value;
            OnPropertyChanged(nameof(TodayChecked));
            // Works like a radio option: only setting it to true recomputes the bounds and
            // refreshes, and setting it to false just stores and notifies.
            if (TodayChecked)
            {
                var nowUtc = DateTime.UtcNow;
                DateTime nowFarmLocalTime = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(nowUtc, farm1);
                var startOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(nowFarmLocalTime);
                var endOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(nowFarmLocalTime);
                startDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(startOfToday, farm1);
                endDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(endOfToday, farm1);
                PrintStartAndEndDateDiagnostics("TodayChecked");
                RefreshPrescriptionsList();
            }
        }
    }

    bool todayYesterdayChecked;
    public bool TodayYesterdayChecked
    {
        get
        {
            return todayYesterdayChecked;
        }
        set
        {
            todayYesterdayChecked = value;
            OnPropertyChanged(nameof(TodayYesterdayChecked));
            if (todayYesterdayChecked)
            {
                var nowUtc = DateTime.UtcNow;
                DateTime nowFarmLocalTime = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(nowUtc, farm1);
                var startOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(nowFarmLocalTime);
                var endOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(nowFarmLocalTime);
                // Yesterday is included by moving today's UTC start back one day. For example, a
                // farm-local today starting at 00:00 that converts to 06:00 UTC gives a window
                // that starts at 06:00 UTC the previous day and ends at the end of today.
                startDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(startOfToday, farm1).AddDays(-1);
                endDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(endOfToday, farm1);
                PrintStartAndEndDateDiagnostics("TodayYesterdayChecked");
                RefreshPrescriptionsList();
            }
        }
    }

    bool checkedSinceDate;
    public bool CheckedSinceDate
    {
        get
        {
            return checkedSinceDate;
        }
        set
        {
            checkedSinceDate = value;
            OnPropertyChanged(nameof(CheckedSinceDate));
            if (checkedSinceDate)
            {
                var nowUtc = DateTime.UtcNow;
                DateTime nowFarmLocalTime = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(nowUtc, farm1);
                // The since date is used unmodified, not trimmed with StartOfDay, and the window
                // runs to the end of the farm's today.
                startDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(selectedSinceDate, farm1);
                var endOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(nowFarmLocalTime);
                endDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(endOfToday, farm1);
                PrintStartAndEndDateDiagnostics("CheckedSinceDate");
                RefreshPrescriptionsList();
            }
        }
    }

    bool checkedInDateRange;
    public bool CheckedInDateRange
    {
        get
        {
            return checkedInDateRange;
        }
        set
        {
            checkedInDateRange = value;
            OnPropertyChanged(nameof(CheckedInDateRange));
            if (checkedInDateRange)
            {
                startDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(selectedFromDate, farm1);
                // The from date is used as is, and the to date is widened to its end of day so the
                // whole last day is included. With both pickers on the same day, the window covers
                // that full day.
                endDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(selectedToDate), farm1);
                PrintStartAndEndDateDiagnostics("CheckedInDateRange");
                RefreshPrescriptionsList();
            }
        }
    }

    DateTime selectedSinceDate;
    public DateTime SelectedSinceDate
    {
        get
        {
            return selectedSinceDate;
        }
        set
        {
            selectedSinceDate = value;
            OnPropertyChanged(nameof(SelectedSinceDate));
            var nowUtc = DateTime.UtcNow;
            DateTime nowFarmLocalTime = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(nowUtc, farm1);
            // Unlike the option setters, this picker setter always recomputes since-style bounds
            // and refreshes, even while a different option is checked.
            startDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(selectedSinceDate, farm1);
            var endOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(nowFarmLocalTime);
            endDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(endOfToday, farm1);
            PrintStartAndEndDateDiagnostics("SelectedSinceDate");
            RefreshPrescriptionsList();
        }
    }

    DateTime selectedFromDate;
    public DateTime SelectedFromDate
    {
        get
        {
            return selectedFromDate;
        }
        set
        {
            selectedFromDate = value;
            OnPropertyChanged(nameof(SelectedFromDate));
            // Both range pickers rebuild the whole range from both fields, so changing either one
            // applies the range with the other picker's current value.
            startDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(selectedFromDate, farm1);
            endDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(selectedToDate), farm1);
            PrintStartAndEndDateDiagnostics("SelectedFromDate");
            RefreshPrescriptionsList();
        }
    }

    DateTime selectedToDate;
    public DateTime SelectedToDate
    {
        get
        {
            return selectedToDate;
        }
        set
        {
            selectedToDate = value;
            OnPropertyChanged(nameof(SelectedToDate));
            startDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(selectedFromDate, farm1);
            endDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(selectedToDate), farm1);
            PrintStartAndEndDateDiagnostics("SelectedToDate");
            RefreshPrescriptionsList();
        }
    }

    /// <summary>
    /// Starts empty. Every change re-queries using whichever startDate/endDate pair the last option
    /// or picker setter produced.
    /// </summary>
    string prescriptionFileNameFilter = "";
    public string PrescriptionFileNameFilter
    {
        get
        {
            return prescriptionFileNameFilter;
        }
        set
        {
            prescriptionFileNameFilter = value;
            OnPropertyChanged(nameof(PrescriptionFileNameFilter));
            RefreshPrescriptionsList();
        }
    }

    bool checkedAtAnyDate;
    public bool CheckedAtAnyDate
    {
        get
        {
            return checkedAtAnyDate;
        }
        set
        {
            checkedAtAnyDate = value;
            OnPropertyChanged(nameof(CheckedAtAnyDate));
            if (checkedAtAnyDate)
            {
                var nowUtc = DateTime.UtcNow;
                DateTime nowFarmLocalTime = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(nowUtc, farm1);
                // Any date is approximated by a window from the start of the farm-local day 30
                // years back to the end of today, so prescriptions dated outside that span are not
                // listed.
                var startOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(nowFarmLocalTime.AddYears(-30));
                var endOfToday = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(nowFarmLocalTime);
                startDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(startOfToday, farm1);
                endDate = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(endOfToday, farm1);
                PrintStartAndEndDateDiagnostics("CheckedAtAnyDate");
                RefreshPrescriptionsList();
            }
        }
    }

    ICommand? okCommand;
    public ICommand OkCommand
    {
        get
        {
            // Created on first read and cached, so bindings get the same command instance each
            // time.
            if (okCommand == null)
            {
                okCommand = new DelegateCommand(OkAction);
            }
            return okCommand;
        }
    }
    /// <summary>
    /// Adds each selected row's prescription to the stored report, skipping rows with a null
    /// prescription, and closes the window once the loop has finished.
    /// </summary>
    private void OkAction()
    {
        foreach (VariableRateMapReport_AddPrescriptions_Row_ViewModel rowViewModel in PrescriptionRows)
        {
            if (rowViewModel.IsSelected
                && rowViewModel.vrPrescription != null)
            {
                VariableRateMapReport_Manager.AddPrescription(variableRateMapReport, rowViewModel.vrPrescription);
            }
        }
        CloseParentWindow();
    }

    ICommand? cancelCommand;
    public ICommand CancelCommand
    {
        get
        {
            if (cancelCommand == null)
            {
                cancelCommand = new DelegateCommand(CancelAction);
            }
            return cancelCommand;
        }
    }
    private void CancelAction()
    {
        CloseParentWindow();
    }

    public ICommand SelectAllCommand
    {
        get
        {
            // Unlike Ok and Cancel, a new command is built on every read. The lambda contains no
            // await, so its loop runs synchronously, and each IsSelected assignment raises its own
            // change notification.
            return new DelegateCommand(async () =>
            {
                foreach (var row in PrescriptionRows)
                {
                    row.IsSelected = true;
                }
            });
        }
    }

    public ICommand SelectNoneCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                foreach (var row in PrescriptionRows)
                {
                    row.IsSelected = false;
                }
            });
        }
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
