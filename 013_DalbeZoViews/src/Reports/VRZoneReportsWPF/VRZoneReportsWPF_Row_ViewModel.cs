/*
 * View model for one row in a list of VR zone reports. SetVRZoneReport copies the report's ID,
 * date, creator name and description into properties that raise change notifications, and keeps
 * the report object itself in the public VRZoneReport field. IsSelected is plain bindable state
 * that no logic here reads.
 */
using System;
using CropRecordsPCL.Helper;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    public class VRZoneReportsWPF_Row_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The full report behind this row, set only by SetVRZoneReport, so callers can reach the
        /// record after a row is picked.
        /// </summary>
        public VRZoneReport VRZoneReport;
        private Guid vrZoneReportID;
        public Guid VRZoneReportID
        {
            get { return vrZoneReportID; }
            set
            {
                vrZoneReportID = value;
                base.OnPropertyChanged("VRZoneReportID");
            }
        }

        private long reportDateTicks;
        public long ReportDateTicks
        {
            get { return reportDateTicks; }
            set
            {
                reportDateTicks = value;
                base.OnPropertyChanged("ReportDateTicks");
            }
        }

        private string reportDate;
        public string ReportDate
        {
            get { return reportDate; }
            set
            {
                reportDate = value;
                base.OnPropertyChanged("ReportDate");
            }
        }

        private string createdby;
        public string CreatedBy
        {
            get { return createdby; }
            set
            {
                createdby = value;
                base.OnPropertyChanged("CreatedBy");
            }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                base.OnPropertyChanged("Description");
            }
        }

        public VRZoneReportsWPF_Row_ViewModel()
        {

        }
        /// <summary>
        /// Requires a report whose FarmContact and its Contact are both loaded, because that chain
        /// is read without null checks.
        /// </summary>
        public void SetVRZoneReport(VRZoneReport vrzonereport)
        {
            VRZoneReport = vrzonereport;
            VRZoneReportID = vrzonereport.VRZoneReportID;
            var reportDateTicks = vrzonereport.ReportDateTicks;
            // The ticks become a DateTime of unspecified kind. The pattern gives an abbreviated
            // weekday, an abbreviated month, a two-digit day, a comma and a four-digit year.
            DateTime dt = new DateTime(reportDateTicks);
            ReportDate = dt.ToString("ddd MMM dd, yyyy");

            var farmContactID = vrzonereport.FarmContactID;
            CreatedBy = vrzonereport.FarmContact.Contact.FullName;
            // The raw ticks are exposed alongside the formatted text, so bindings can use either
            // one.
            ReportDateTicks = vrzonereport.ReportDateTicks;
            Description = vrzonereport.Description;
        }
        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                base.OnPropertyChanged("IsSelected");
            }
        }
    }
}
