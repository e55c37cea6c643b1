/*
 * Tracks the Rx and reports work for one field, company, season and Rx operation ID, and mirrors
 * it in a reporting job of type "RxandReports" fetched through the field repository. SetField
 * stores the context, and LoadFieldWorkOrders rebuilds the flags and names. Five steps (report
 * made, sent and approved; files made and sent) each correspond to a field operation of a fixed
 * subtype on the first job. The not-required flag lives in a separate
 * CompanyFarmRxOperationFieldDetail record. Each setter acts only when its value changes and then
 * writes through: the required flag adds or deletes the job, each step adds or deletes its
 * operation, and the not-required flag creates or updates the detail record.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    [SRDITransient]
    public class FieldWorkOrder_RxandReportsAdapter
    {
        private IFieldRepository fieldRepository;
        private ICompanyFarmRxOperationFieldDetailRepository companyFarmRxOperationFieldDetailRepository;

        /// <summary>
        /// reportType is fixed here and never changed. Strings start empty and IDs start at
        /// Guid.Empty, so the getters return non-null values before SetField runs.
        /// </summary>
        public FieldWorkOrder_RxandReportsAdapter(IFieldRepository fieldRepository, ICompanyFarmRxOperationFieldDetailRepository companyFarmRxOperationFieldDetailRepository)
        {
            this.fieldRepository = fieldRepository;
            this.companyFarmRxOperationFieldDetailRepository = companyFarmRxOperationFieldDetailRepository;

            this._season = "";
            this.reportType = "RxandReports";
            this._sourceScreen = Guid.Empty;
            this._companyFarmRxOperationId = Guid.Empty;

            this.ReportMadeBy = "";
            this.ReportSentBy = "";
            this.ReportApprovedBy = "";

            this.FilesMadeBy = "";
            this.FilesSentBy = "";
        }

        /// <summary>
        /// Jobs are matched on field, company, season, report type and Rx operation ID. When
        /// several match, only the first one is acted on.
        /// </summary>
        private IFieldWorkOrder getReportingJob()
        {
            return fieldRepository.ReportingJobs(_field, _company, _season, this.reportType, this._companyFarmRxOperationId).FirstOrDefault();
        }

        public bool ReportRequired
        {
            get
            {
                return reportRequired;
            }
            set
            {
                if (reportRequired != value)
                {
                    this.reportRequired = value;

                    // A job is added only if none exists, so setting true again makes no
                    // duplicate. A successful add triggers a reload, which resets every step flag
                    // and name from the new job.
                    if (this.reportRequired)
                    {
                        if (this.getReportingJob() == null)
                        {
                            if (fieldRepository.AddReportingJob(this._field, this._company, this._farmContact, this._season, this._sourceScreen, this.reportType, this._companyFarmRxOperationId) != null)
                            {
                                LoadFieldWorkOrders();
                            }
                        }
                    }
                    else
                    {
                        // Only the first matching job is deleted, and the step flags are not
                        // reloaded.
                        IFieldWorkOrder reportingJob = this.getReportingJob();

                        if (reportingJob != null)
                        {
                            reportingJob.Delete(_sourceScreen);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the step flags, this flag needs no reporting job; it is stored in its own detail
        /// record.
        /// </summary>
        public bool ReportNotRequired
        {
            get
            {
                return reportNotRequired;
            }
            set
            {
                if (reportNotRequired != value)
                {
                    this.reportNotRequired = value;
                    // The detail record is looked up by field, company and Rx operation ID,
                    // independent of any reporting job.
                    var cfrofd = fieldRepository.GetCompanyFarmRxOperationFieldDetail(_field, _company, this._companyFarmRxOperationId);
                    if (cfrofd == null)
                    {
                        // if there is not a CompanyFarmRxOperationFieldDetail entry, then only save it if the value is true
                        if (reportNotRequired)
                        {

                            // A missing record reads as false in LoadFieldWorkOrders, so storing
                            // false would change nothing.
                            cfrofd = this.companyFarmRxOperationFieldDetailRepository.CreateNew();
                            cfrofd.CompanyFarmRxOperationID = this._companyFarmRxOperationId;
                            cfrofd.FieldID = this._field.FieldID;
                            cfrofd.NotRequired = reportNotRequired;
                            cfrofd.Save();
                        }
                    }
                    else
                    {
                        // if there is an existing CompanyFarmRxOperationFieldDetail entry, then update the NotRequired boolean
                        if (cfrofd.NotRequired != reportNotRequired)
                        {
                            cfrofd.NotRequired = reportNotRequired;
                            cfrofd.Save();
                        }
                    }
                }
            }
        }

        public bool ReportMade
        {
            get
            {
                return reportMade;
            }
            set
            {
                if (reportMade != value)
                {
                    reportMade = value;

                    // Each step needs an existing reporting job. With none, the flag is set here
                    // but nothing is written, and the next reload turns the flag back to false.
                    if (reportMade)
                    {
                        IFieldWorkOrder reportingJob = this.getReportingJob();
                        if (reportingJob != null)
                        {
                            // The operation is added only when its subtype is absent. If it
                            // already exists, the name is left as it is.
                            if (reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Made Rx Report") == null)
                            {
                                IFieldOperation fo = reportingJob.AddFieldOperation_Reporting(this._farmContact.FarmContactID, this._sourceScreen, "Made Rx Report");
                                this.ReportMadeBy = fo.IFarmContact.IContact.FullName;
                            }
                        }
                    }
                    else
                    {
                        IFieldWorkOrder reportingJob = this.getReportingJob();

                        if (reportingJob != null)
                        {
                            // Only the first operation with this subtype is deleted, and the name
                            // is cleared only when one was found.
                            IFieldOperation fo = reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Made Rx Report");
                            if (fo != null)
                            {
                                fo.Delete();
                                this.ReportMadeBy = "";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds the full name of the contact on the Made Rx Report operation, set by
        /// LoadFieldWorkOrders or when this adapter adds the operation.
        /// </summary>
        public string ReportMadeBy { get; set; }

        public bool ReportSent
        {
            get
            {
                return reportSent;
            }
            set
            {
                if (reportSent != value)
                {
                    reportSent = value;

                    // Follows the same pattern as ReportMade, using the subtype "Sent Rx Report"
                    // and the name ReportSentBy.
                    if (reportSent)
                    {
                        IFieldWorkOrder reportingJob = this.getReportingJob();
                        if (reportingJob != null)
                        {
                            if (reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Sent Rx Report") == null)
                            {
                                IFieldOperation fo = reportingJob.AddFieldOperation_Reporting(this._farmContact.FarmContactID, this._sourceScreen, "Sent Rx Report");
                                this.ReportSentBy = fo.IFarmContact.IContact.FullName;
                            }
                        }
                    }
                    else
                    {
                        IFieldWorkOrder reportingJob = this.getReportingJob();

                        if (reportingJob != null)
                        {
                            IFieldOperation fo = reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Sent Rx Report");
                            if (fo != null)
                            {
                                fo.Delete();
                                this.ReportSentBy = "";
                            }
                        }
                    }
                }
            }
        }

        public string ReportSentBy { get; set; }

        public bool ReportApproved
        {
            get
            {
                return reportApproved;
            }
            set
            {
                if (reportApproved != value)
                {
                    reportApproved = value;

                    // Follows the same pattern as ReportMade, using the subtype "Approved Rx
                    // Report" and the name ReportApprovedBy.
                    if (reportApproved)
                    {
                        IFieldWorkOrder reportingJob = this.getReportingJob();
                        if (reportingJob != null)
                        {
                            if (reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Approved Rx Report") == null)
                            {
                                IFieldOperation fo = reportingJob.AddFieldOperation_Reporting(this._farmContact.FarmContactID, this._sourceScreen, "Approved Rx Report");
                                this.ReportApprovedBy = fo.IFarmContact.IContact.FullName;
                            }
                        }
                    }
                    else
                    {
                        IFieldWorkOrder reportingJob = this.getReportingJob();

                        if (reportingJob != null)
                        {
                            IFieldOperation fo = reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Approved Rx Report");
                            if (fo != null)
                            {
                                fo.Delete();
                                this.ReportApprovedBy = "";
                            }
                        }
                    }
                }
            }
        }

        public string ReportApprovedBy { get; set; }

        public bool FilesMade
        {
            get
            {
                return filesMade;
            }
            set
            {
                if (filesMade != value)
                {
                    filesMade = value;

                    // Follows the same pattern as ReportMade, using the subtype "Made Rx Files"
                    // and the name FilesMadeBy.
                    if (filesMade)
                    {
                        IFieldWorkOrder reportingJob = this.getReportingJob();
                        if (reportingJob != null)
                        {
                            if (reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Made Rx Files") == null)
                            {
                                IFieldOperation fo = reportingJob.AddFieldOperation_Reporting(this._farmContact.FarmContactID, this._sourceScreen, "Made Rx Files");
                                this.FilesMadeBy = fo.IFarmContact.IContact.FullName;
                            }
                        }
                    }
                    else
                    {
                        IFieldWorkOrder reportingJob = this.getReportingJob();

                        if (reportingJob != null)
                        {
                            IFieldOperation fo = reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Made Rx Files");
                            if (fo != null)
                            {
                                fo.Delete();
                                this.FilesMadeBy = "";
                            }
                        }
                    }
                }
            }
        }

        public string FilesMadeBy { get; set; }

        public bool FilesSent
        {
            get
            {
                return filesSent;
            }
            set
            {
                if (filesSent != value)
                {
                    filesSent = value;

                    // Follows the same add-once pattern as ReportMade, but also completes the job
                    // when the operation is added.
                    if (filesSent)
                    {
                        IFieldWorkOrder reportingJob = this.getReportingJob();
                        if (reportingJob != null)
                        {
                            if (reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Sent Rx Files") == null)
                            {
                                IFieldOperation fo = reportingJob.AddFieldOperation_Reporting(this._farmContact.FarmContactID, this._sourceScreen, "Sent Rx Files");
                                this.FilesSentBy = fo.IFarmContact.IContact.FullName;

                                // The job is marked complete unless it is flagged
                                // CompletedWithChanges and not yet completed. Example: with
                                // CompletedWithChanges false and Completed false, Completed
                                // becomes true and the job is saved; with CompletedWithChanges
                                // true and Completed false, the job is unchanged.
                                if (!reportingJob.CompletedWithChanges || reportingJob.Completed)
                                {
                                    reportingJob.Completed = true;
                                    reportingJob.Save();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Unsetting removes the operation but leaves the job's Completed flag as
                        // it is.
                        IFieldWorkOrder reportingJob = this.getReportingJob();

                        if (reportingJob != null)
                        {
                            IFieldOperation fo = reportingJob.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Sent Rx Files");
                            if (fo != null)
                            {
                                fo.Delete();
                                this.FilesSentBy = "";
                            }
                        }
                    }
                }
            }
        }

        public string FilesSentBy { get; set; }

        CropRecordsPCL.Models.ICompany _company;
        CropRecordsPCL.Models.IFarm _farm;
        CropRecordsPCL.Models.IField _field;
        string _season;
        /// <summary>
        /// Set to "RxandReports" in the constructor. LoadFieldWorkOrders passes the same text as a
        /// literal, so the two must stay equal or the reload and the setters would look at
        /// different jobs.
        /// </summary>
        string reportType;
        Guid _sourceScreen;
        Guid _companyFarmRxOperationId;
        CropRecordsPCL.Models.IFarmContact _farmContact;
        /// <summary>
        /// Cached state that the setters compare against; only the setters and LoadFieldWorkOrders
        /// write it.
        /// </summary>
        bool reportRequired;
        bool reportNotRequired;
        bool reportMade;
        bool reportSent;
        bool reportApproved;
        bool filesMade;
        bool filesSent;

        /// <summary>
        /// A prerequisite of using this model is that SetField is called immediately with a valid Field argument
        /// </summary>
        public void SetField(CropRecordsPCL.Models.ICompany company, CropRecordsPCL.Models.IFarm farm, IField field, IFarmContact farmContact, string season, Guid sourceScreen, Guid companyFarmRxOperationID)
        {
            this._company = company;
            this._farm = farm;
            this._field = field;
            this._season = season;
            this._sourceScreen = sourceScreen;
            this._companyFarmRxOperationId = companyFarmRxOperationID;
            this._farmContact = farmContact;

            // Loading comes last so that the flags reflect the new context, including the Rx
            // operation ID.
            LoadFieldWorkOrders();
        }

        private void LoadFieldWorkOrders()
        {
            List<IFieldWorkOrder> reportingJobs = fieldRepository.ReportingJobs(_field, _company, _season, "RxandReports", _companyFarmRxOperationId);

            // The step flags and names are reset first, so with no job none remain from an earlier
            // SetField on this instance.
            reportRequired = false;
            reportMade = false;
            reportSent = false;
            reportApproved = false;
            filesMade = false;
            filesSent = false;
            this.ReportMadeBy = "";
            this.ReportSentBy = "";
            this.ReportApprovedBy = "";
            this.FilesMadeBy = "";
            this.FilesSentBy = "";

            if (reportingJobs.Count > 0)
            {
                // Only the first job's operations are read, which matches getReportingJob;
                // operations on other matching jobs do not affect the flags.
                reportRequired = true;

                List<IFieldOperation> fieldOperations = reportingJobs[0].IFieldOperations();

                // The locals here share names with the flag fields, so the this. prefix is what
                // sets the fields. The first operation of each subtype supplies the name.
                IFieldOperation reportMade = fieldOperations.FirstOrDefault(t => t.FieldOperationSubType == "Made Rx Report");
                if (reportMade != null)
                {
                    this.reportMade = true;
                    this.ReportMadeBy = reportMade.IFarmContact.IContact.FullName;
                }
                else
                {
                    this.reportMade = false;
                    this.ReportMadeBy = "";
                }

                IFieldOperation reportSent = fieldOperations.FirstOrDefault(t => t.FieldOperationSubType == "Sent Rx Report");
                if (reportSent != null)
                {
                    this.reportSent = true;
                    this.ReportSentBy = reportSent.IFarmContact.IContact.FullName;
                }
                else
                {
                    this.reportSent = false;
                    this.ReportSentBy = "";
                }

                IFieldOperation reportApproved = fieldOperations.FirstOrDefault(t => t.FieldOperationSubType == "Approved Rx Report");
                if (reportApproved != null)
                {
                    this.reportApproved = true;
                    this.ReportApprovedBy = reportApproved.IFarmContact.IContact.FullName;
                }
                else
                {
                    this.reportApproved = false;
                    this.ReportApprovedBy = "";
                }

                IFieldOperation filesMade = fieldOperations.FirstOrDefault(t => t.FieldOperationSubType == "Made Rx Files");
                if (filesMade != null)
                {
                    this.filesMade = true;
                    this.FilesMadeBy = filesMade.IFarmContact.IContact.FullName;
                }
                else
                {
                    this.filesMade = false;
                    this.FilesMadeBy = "";
                }

                IFieldOperation filesSent = fieldOperations.FirstOrDefault(t => t.FieldOperationSubType == "Sent Rx Files");
                if (filesSent != null)
                {
                    this.filesSent = true;
                    this.FilesSentBy = filesSent.IFarmContact.IContact.FullName;
                }
                else
                {
                    this.filesSent = false;
                    this.FilesSentBy = "";
                }
            }

            // get CompanyFarmRxOperationFieldDetail entry for this field
            var cfrofd = fieldRepository.GetCompanyFarmRxOperationFieldDetail(_field, _company, this._companyFarmRxOperationId);

            if (cfrofd != null)
            {
                this.reportNotRequired = cfrofd.NotRequired;
            }
            else
            {
                this.reportNotRequired = false;
            }
        }
    }
}
