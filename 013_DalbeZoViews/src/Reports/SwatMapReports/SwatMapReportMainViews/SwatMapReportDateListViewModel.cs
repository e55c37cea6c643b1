/*
 * Backs one row in the swat map report list, holding the report's ID, date text, creator name,
 * description and a Selected flag for highlighting. A row is filled in one of two ways.
 * LoadDateInfo stores a report that is already loaded and calls Reload to copy its values. SetItem
 * loads the report by ID and takes the date and creator text from the caller, leaving Description
 * and ReportDateTicks at their defaults. Pressing the row hands it to the parent's SelectedRow,
 * which loads that report's observations and moves the selection highlight onto it.
 */
using CropRecordsWPF;
using System;
using System.ComponentModel.Design;
using System.Windows.Input;
using SwatMapReport = CropRecordsClientDB.SwatMapReport;

namespace DalbeZo.Views.Reports.SwatMapReports.SwatMapReportMainViews
{
    public class SwatMapReportDateListViewModel : ViewModelBase
    {
        private SwatMapReportMainView_ViewModel? parentSwatMapViewModel;
        /// <summary>
        /// Public because the parent reads it to load the report's observations and to match report
        /// IDs when notification events arrive.
        /// </summary>
        public CropRecordsClientDB.SwatMapReport swatMapReport;

        private Guid swatMapReportID;
        private long reportDateTicks;
        private string reportDate;
        private string description;
        private string createdBy;
        private bool selected;

        public SwatMapReportDateListViewModel()
        {

        }

        public Guid SwatMapReportID
        {
            get
            {
                return swatMapReportID;
            }

            set
            {
                swatMapReportID = value;
                OnPropertyChanged("SwatMapReportID");
            }
        }

        public long ReportDateTicks
        {
            get
            {
                return reportDateTicks;
            }

            set
            {
                reportDateTicks = value;
                OnPropertyChanged("ReportDateTicks");
            }
        }

        public string ReportDate
        {
            get
            {
                return reportDate;
            }

            set
            {
                reportDate = value;
                OnPropertyChanged("ReportDate");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }
        public string CreatedBy
        {
            get
            {
                return createdBy;
            }

            set
            {
                createdBy = value;
                OnPropertyChanged("CreatedBy");
            }
        }

        public bool Selected
        {
            get
            {
                return selected;
            }

            set
            {
                selected = value;
                OnPropertyChanged("Selected");
            }
        }

        /// <summary>
        /// Needs swatMapReport to be set first. The parent calls this again after an Update event
        /// to refresh the row, and because it clears Selected, the parent sets the flag back
        /// afterwards.
        /// </summary>
        public void Reload()
        {
            SwatMapReportID = swatMapReport.SwatMapReportID;
            var ticks = swatMapReport.ReportDateTicks;
            var dt = new DateTime(ticks);
            ReportDate = dt.ToString("ddd MMM dd, yyyy");
            // Walks FarmContact.Contact to reach the creator's name, so the report must have a
            // farm contact with a contact attached.
            CreatedBy = swatMapReport.FarmContact.Contact.FullName;            
            Description = swatMapReport.Description;
            ReportDateTicks = swatMapReport.ReportDateTicks;
            Selected = false;
        }

        public void LoadDateInfo(CropRecordsClientDB.SwatMapReport swatMapReport, SwatMapReportMainView_ViewModel parentSwatMapViewModel)
        {
            this.parentSwatMapViewModel = parentSwatMapViewModel;
            this.swatMapReport = swatMapReport;
            Reload();
        }

        public ICommand PressedItem => pressedItem ??= new DelegateCommand(PressedItemPressed);
        private ICommand? pressedItem;
        private void PressedItemPressed()
        {
            // The parent's SelectedRow already marks this row selected after clearing every row,
            // so the assignment below repeats that result.
            parentSwatMapViewModel.SelectedRow(this);
            Selected = true;
        }

        /// <summary>
        /// Used by the parent when a Create event arrives for a new report. The row starts out
        /// selected, but no other row's Selected flag is changed here.
        /// </summary>
        public void SetItem(CropRecordsApp app, Guid RowID, string text, string CreatedByText, SwatMapReportMainView_ViewModel parentSwatMapViewModel)
        {
            this.App = app;
            this.parentSwatMapViewModel = parentSwatMapViewModel;
            this.swatMapReport = new CropRecordsClientDB.SwatMapReport(app.NavigationState.dbinfo, RowID);
            this.SwatMapReportID = RowID;
            this.ReportDate = text;
            this.CreatedBy = CreatedByText;
            this.Selected = true;
        }
    }
}
