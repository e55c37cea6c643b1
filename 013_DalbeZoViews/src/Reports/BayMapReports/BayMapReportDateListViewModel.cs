/*
 * Represents one entry in the list of saved bay map reports, holding the report and display copies
 * of its ID, date, creator and description. LoadDateInfo stores a report and fills the copies
 * through Reload, which the main view model calls again when an update event arrives for this
 * report. SetItem instead builds the report from an ID and takes the date and creator text as
 * given.
 */
using System;
using System;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.BayMapReports
{
    public class BayMapReportDateListViewModel : ViewModelBase
    {
        /// <summary>
        /// Source for every display property; Reload reads it, so it must be set first, as
        /// LoadDateInfo and SetItem do.
        /// </summary>
        public BayMapReport bayMapReport;

        private Guid bayMapReportID;
        public Guid BayMapReportID
        {
            get { return bayMapReportID; }
            set { bayMapReportID = value; OnPropertyChanged("BayMapReportID"); }
        }

        private long reportDateTicks;
        public long ReportDateTicks
        {
            get { return reportDateTicks; }
            set { reportDateTicks = value; OnPropertyChanged("ReportDateTicks"); }
        }

        private string reportDate;
        public string ReportDate
        {
            get { return reportDate; }
            set { reportDate = value; OnPropertyChanged("ReportDate"); }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; OnPropertyChanged("Description"); }
        }

        private string createdBy;
        public string CreatedBy
        {
            get { return createdBy; }
            set { createdBy = value; OnPropertyChanged("CreatedBy"); }
        }

        private bool selected;
        public bool Selected
        {
            get { return selected; }
            set { selected = value; OnPropertyChanged("Selected"); }
        }

        /// <summary>
        /// Refreshes every display property from bayMapReport and clears Selected, so a reloaded
        /// row always comes back unselected.
        /// </summary>
        public void Reload()
        {
            BayMapReportID = bayMapReport.BayMapReportID;
            // Stored ticks are UTC; shown in the farm's local time, as the detail view shows them.
            DateTime reportDate = IFarm_Manager.ToFarmLocalTime(new DateTime(bayMapReport.ReportDateTicks, DateTimeKind.Utc), new Farm_Desktop(bayMapReport.DBInfo, bayMapReport.FarmID));
            ReportDate = reportDate.ToString("ddd MMM dd, yyyy");
            // The creator's name is reached through the report's farm contact and then its contact
            // record.
            FarmContact reportCreator = bayMapReport.FarmContact;
            CreatedBy = reportCreator.Contact.FullName;
            Description = bayMapReport.Description;
            // ReportDateTicks keeps the raw stored UTC value, while ReportDate holds the
            // farm-local text.
            ReportDateTicks = bayMapReport.ReportDateTicks;
            Selected = false;
        }

        public void LoadDateInfo(BayMapReport bayMapReport)
        {
            this.bayMapReport = bayMapReport;
            Reload();
        }

        /// <summary>
        /// Unlike LoadDateInfo, this does not call Reload: the date and creator text are used as
        /// passed in, Description and ReportDateTicks are not set, and the row starts selected.
        /// </summary>
        public void SetItem(CropRecordsApp app, Guid RowID, string text, string CreatedByText)
        {
            this.App = app;
            bayMapReport = new BayMapReport(app.NavigationState.dbinfo, RowID);
            BayMapReportID = RowID;
            ReportDate = text;
            CreatedBy = CreatedByText;
            Selected = true;
        }

    }
}
