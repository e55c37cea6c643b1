/*
 * Keeps one map report and the text shown for it. ID follows the held report and is Guid.Empty
 * until SetReport has stored one.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;

/// <summary>
/// One variable rate map report that holds the prescription, listed in the editor.
/// </summary>
[SRDITransient]
public class VariableRatePrescriptionWPFView_Report_ViewModel : ViewModelBase
{
    private VariableRateMapReport report;
    public VariableRateMapReport Report => report;
    public override Guid ID => report?.VariableRateMapReportID ?? Guid.Empty;

    private string description = "";
    public string Description
    {
        get { return description; }
        set { description = value; RaisePropertyChanged("Description"); }
    }

    private string reportDate = "";
    public string ReportDate
    {
        get { return reportDate; }
        set { reportDate = value; RaisePropertyChanged("ReportDate"); }
    }

    public void SetReport(CropRecordsApp app, ClientDeviceUser clientDeviceUser, VariableRateMapReport report)
    {
        App = app;
        this.report = report;
        Description = report.Description;
        // DateTime.MinValue counts as no date and shows as empty text; any other date is turned
        // into local time and shown as an abbreviated month name, the day and a four-digit year.
        ReportDate = report.ReportDate == DateTime.MinValue ? "" : report.ReportDate.ToLocalTime().ToString("MMM d, yyyy");
    }
}
