/*
 * Tracks the ground-truthing state of one field for one company and season, and mirrors that state
 * in field work orders fetched through the field repository. SetField stores the context, and
 * LoadFieldWorkOrders rebuilds the flags, the contributor names and the ground-truth data from the
 * jobs it finds. Each setter acts only when its value changes, then writes the change through. The
 * required flag adds or deletes the job, and the ready flag approves or unapproves every job. The
 * ground-truthed flag adds or removes the "Ground Truthed" operation, and the three data
 * properties save to a ground-truth data record tied to that operation.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    [SRDITransient]
    public class FieldWorkOrder_GroundTruthingAdapter
    {
        private IFieldRepository fieldRepository;
        private IFieldOperationGroundTruthDataRepository fieldOperationGroundTruthDataRepository;
        /// <summary>
        /// The context below is set by SetField and used by every repository call, so SetField must
        /// run before any setter is used.
        /// </summary>
        private CropRecordsPCL.Models.ICompany _company;
        private CropRecordsPCL.Models.IFarm _farm;
        private IField _field;
        private string _season;
        private Guid _sourceScreen;
        private IFarmContact _farmContact;
        /// <summary>
        /// Cached state. Each setter compares against these fields before it writes, so setting the
        /// same value again does no repository work.
        /// </summary>
        private bool groundTruthingRequired;
        private bool readyToGroundTruth;
        private bool groundTruthed;
        /// <summary>
        /// Holds the last values read from or written to the ground-truth data record, and stays
        /// empty until a record is found.
        /// </summary>
        private string _percentCorrect;
        private string _selectedMap;
        private Guid _selectedMapFileSyncTopicHistoryID;
        /// <summary>
        /// Strings start empty and IDs start at Guid.Empty, so the getters return non-null values
        /// before SetField runs.
        /// </summary>
        public FieldWorkOrder_GroundTruthingAdapter(IFieldRepository fieldRepository, IFieldOperationGroundTruthDataRepository fieldOperationGroundTruthDataRepository)
        {
            this.fieldRepository = fieldRepository;
            this.fieldOperationGroundTruthDataRepository = fieldOperationGroundTruthDataRepository;

            _season = "";
            _sourceScreen = Guid.Empty;
            GroundTruthedBy = "";

            _percentCorrect = string.Empty;
            _selectedMap = string.Empty;
            _selectedMapFileSyncTopicHistoryID = Guid.Empty;

        }

        /// <summary>
        /// A prerequisite of using this model is that SetField is called immediately with a valid Field argument
        /// </summary>
        public void SetField(CropRecordsPCL.Models.ICompany company, CropRecordsPCL.Models.IFarm farm, IField field, IFarmContact farmContact, string season, Guid sourceScreen)
        {
            _company = company;
            _farm = farm;
            _field = field;
            _season = season;
            _sourceScreen = sourceScreen;
            _farmContact = farmContact;

            // Loading comes last so that the flags reflect the new field and season rather than an
            // earlier one.
            LoadFieldWorkOrders();
        }

        /// <summary>
        /// Several jobs may match. Only the first is used for adding operations, deleting and data,
        /// while LoadFieldWorkOrders reads all of them.
        /// </summary>
        private IFieldWorkOrder getGroundTruthJob()
        {
            return fieldRepository.GroundTruthJobs(_field, _company, _season).FirstOrDefault();
        }

        public bool GroundTruthingRequired
        {
            get
            {
                return groundTruthingRequired;
            }
            set
            {
                if (groundTruthingRequired != value)
                {
                    groundTruthingRequired = value;

                    // A job is added only when none exists, so setting true again creates no
                    // duplicate. A successful add reloads the jobs, which resets
                    // readyToGroundTruth and groundTruthed from the new job.
                    if (groundTruthingRequired)
                    {
                        if (getGroundTruthJob() == null)
                        {
                            if (fieldRepository.AddGroundTruthJob(_field, _company, _farmContact, _season, false, _sourceScreen) != null)
                            {
                                LoadFieldWorkOrders();
                            }
                        }
                    }
                    else
                    {
                        // Only the first matching job is deleted, and the other flags are not
                        // reloaded here.
                        IFieldWorkOrder groundTruthJob = getGroundTruthJob();

                        if (groundTruthJob != null)
                        {
                            groundTruthJob.Delete(_sourceScreen);
                        }
                    }
                }
            }
        }

        public bool ReadyToGroundTruth
        {
            get
            {
                return readyToGroundTruth;
            }
            set
            {
                if (readyToGroundTruth != value)
                {
                    readyToGroundTruth = value;

                    // Being ready implies being required, so a missing job is created first. That
                    // setter reloads the jobs, which sets readyToGroundTruth back to false because
                    // the new job is not yet approved, so the value is assigned again.
                    if (readyToGroundTruth && !groundTruthingRequired)
                    {
                        this.GroundTruthingRequired = true;
                        readyToGroundTruth = value;
                    }

                    // Every matching job is updated, but only the jobs whose approval actually
                    // changes are saved.
                    List<IFieldWorkOrder> jobs = fieldRepository.GroundTruthJobs(_field, _company, _season);

                    if (readyToGroundTruth)
                    {
                        foreach (IFieldWorkOrder fwo in jobs)
                        {
                            if (fwo.ApprovedByConsultant == false)
                            {
                                fwo.ApprovedByConsultant = true;
                                fwo.Save(_sourceScreen);
                            }
                        }
                    }
                    else
                    {
                        foreach (IFieldWorkOrder fwo in jobs)
                        {
                            if (fwo.ApprovedByConsultant)
                            {
                                fwo.ApprovedByConsultant = false;
                                fwo.Save(_sourceScreen);
                            }
                        }
                    }
                }
            }
        }

        public bool GroundTruthed
        {
            get
            {
                return groundTruthed;
            }
            set
            {
                if (groundTruthed != value)
                {
                    groundTruthed = value;

                    if (groundTruthed)
                    {
                        // A job is created here when none exists; this call passes true where the
                        // GroundTruthingRequired setter passes false.
                        IFieldWorkOrder fwo = getGroundTruthJob();
                        if (fwo == null)
                        {
                            fwo = fieldRepository.AddGroundTruthJob(_field, _company, _farmContact, _season, true, _sourceScreen);
                        }
                        
                        if (fwo != null)
                        {
                            // The operation is added only once. If one already exists,
                            // GroundTruthedBy keeps its current value.
                            if (fwo.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Ground Truthed") == null)
                            {
                                // there is not a Field Operation for the Ground Truthing Job
                                IFieldOperation fo = fwo.AddFieldOperation_GroundTruthing(_farmContact.FarmContactID, _sourceScreen, "Ground Truthed");
                                GroundTruthedBy = fo.IFarmContact.IContact.FullName;
                            }

                            // The job is marked complete unless it is flagged CompletedWithChanges
                            // and not yet completed. Example: with CompletedWithChanges false,
                            // Completed becomes true and the job is saved; with
                            // CompletedWithChanges true and Completed false, the job is left as it
                            // is.
                            if (!fwo.CompletedWithChanges || fwo.Completed)
                            {
                                fwo.Completed = true;
                                fwo.Save();
                            }
                        }
                    }
                    else
                    {
                        IFieldWorkOrder fwo = getGroundTruthJob();
                        if (fwo != null)
                        {
                            // Unsetting clears both completion flags before it removes the
                            // operations.
                            fwo.Completed = false;
                            fwo.CompletedWithChanges = false;
                            fwo.Save();

                            // ToList takes a copy of the matches before any Delete runs, and every
                            // Ground Truthed operation on the job is removed.
                            foreach (IFieldOperation fo in fwo.IFieldOperations().Where(t => t.FieldOperationSubType == "Ground Truthed").ToList())
                            {
                                fo.Delete();
                                GroundTruthedBy = "";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds the comma-joined names from LoadFieldWorkOrders, or a single name after the
        /// GroundTruthed setter adds an operation.
        /// </summary>
        public string GroundTruthedBy { get; set; }

        public string PercentCorrect
        {
            get
            {
                return this._percentCorrect;
            }

            set
            {
                // The cached text changes first; then the data record is fetched, or created if
                // missing, and saved with the new value.
                if (this._percentCorrect != value)
                {
                    this._percentCorrect = value;

                    IFieldOperationGroundTruthData fogtd = this.GetFieldOperationGroundTruthData();
                    fogtd.PercentCorrect = value;
                    fogtd.Save();
                }
            }
        }

        public string SelectedMap
        {
            get
            {
                return this._selectedMap;
            }

            set
            {
                // Follows the same write-through steps as PercentCorrect.
                if (this._selectedMap != value)
                {
                    this._selectedMap = value;

                    IFieldOperationGroundTruthData fogtd = this.GetFieldOperationGroundTruthData();
                    fogtd.SelectedMap = value;
                    fogtd.Save();
                }
            }
        }

        public Guid SelectedMapFileSyncTopicHistoryID
        {
            get
            {
                return this._selectedMapFileSyncTopicHistoryID;
            }

            set
            {
                // Follows the same write-through steps as PercentCorrect.
                if (this._selectedMapFileSyncTopicHistoryID != value)
                {
                    this._selectedMapFileSyncTopicHistoryID = value;

                    IFieldOperationGroundTruthData fogtd = this.GetFieldOperationGroundTruthData();
                    fogtd.SelectedMapFileSyncTopicHistoryID = value;
                    fogtd.Save();
                }
            }
        }

        /// <summary>
        /// Expects a ground-truth job to exist for the current field and does not create one. It
        /// then makes sure a Ground Truthed operation and a data record keyed by that operation's
        /// ID both exist, creating and saving each one when it is missing.
        /// </summary>
        private IFieldOperationGroundTruthData GetFieldOperationGroundTruthData()
        {
            IFieldWorkOrder fwo = getGroundTruthJob();

            IFieldOperation fo = fwo.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == "Ground Truthed");
            if (fo == null)
            {
                fo = fwo.AddFieldOperation_GroundTruthing(this._farmContact.FarmContactID, this._sourceScreen, "Ground Truthed");
            }

            IFieldOperationGroundTruthData fogtd = this.fieldOperationGroundTruthDataRepository.GetByID(fo.FieldOperationID);
            // The result is checked with ExistsInDatabase rather than against null. A new record
            // is saved with the operation's ID at once, so the caller's later Save updates a
            // stored row.
            if (fogtd.ExistsInDatabase == false)
            {
                fogtd = this.fieldOperationGroundTruthDataRepository.CreateNew();
                fogtd.FieldOperationID = fo.FieldOperationID;
                fogtd.Save();
            }

            return fogtd;
        }

        private void LoadFieldWorkOrders()
        {
            List<IFieldWorkOrder> reportingJobs = fieldRepository.GroundTruthJobs(_field, _company, _season);

            // The flags and name are reset first and set again from the jobs below, so a reload
            // keeps no earlier values.
            groundTruthingRequired = false;
            readyToGroundTruth = false;
            groundTruthed = false;
            GroundTruthedBy = "";

            // Any job makes ground truthing required, and readiness needs at least one job
            // approved by the consultant. Ground-truthed needs a Ground Truthed operation that is
            // not deleted and whose farm contact and contact both exist in the database.
            if (reportingJobs.Count > 0)
            {
                groundTruthingRequired = true;

                List<string> fullNames = new List<string>();

                foreach (IFieldWorkOrder fwo in reportingJobs)
                {
                    if (fwo.ApprovedByConsultant)
                    {
                        readyToGroundTruth = true;
                    }

                    foreach (IFieldOperation fo in fwo.IFieldOperations())
                    {
                        if (fo.IsJobDeleted() == false && fo.FarmContactID != Guid.Empty)
                        {
                            IFarmContact farmContact = fo.IFarmContact;
                            if (farmContact.ExistsInDatabase)
                            {
                                IContact contact = farmContact.IContact;
                                if (contact.ExistsInDatabase)
                                {
                                    string fullName = contact.FullName;

                                    if (fo.FieldOperationSubType == "Ground Truthed")
                                    {
                                        groundTruthed = true;
                                        // Each name is kept once, and the names are joined with a
                                        // comma and no space: operations by X, X and Y give "X,Y".
                                        if (!fullNames.Contains(fullName)) fullNames.Add(fullName);

                                        // Data is read for every matching operation, so when there
                                        // are several, the last one read wins. When no record
                                        // exists, the earlier cached values are not cleared.
                                        IFieldOperationGroundTruthData fogtd = this.fieldOperationGroundTruthDataRepository.GetByID(fo.FieldOperationID);
                                        if (fogtd.ExistsInDatabase)
                                        {
                                            this._percentCorrect = fogtd.PercentCorrect;
                                            this._selectedMap = fogtd.SelectedMap;
                                            this._selectedMapFileSyncTopicHistoryID = fogtd.SelectedMapFileSyncTopicHistoryID;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                GroundTruthedBy = String.Join(",", fullNames.ToArray());
            }
        }
    }
}
