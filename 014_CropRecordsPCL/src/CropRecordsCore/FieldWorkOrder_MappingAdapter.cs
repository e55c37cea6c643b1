/*
 * Binds the mapping work orders of one field, company and season to editable flags and summary
 * text for a mapping view. SetData must be called first: it stores the context and calls
 * LoadFieldWorkOrders, which reads every mapping job from the repository and rebuilds the backing
 * fields, name lists and MappedByGroups. The property setters then write changes straight back to
 * those jobs through the repository and each job's Save, Delete or completion call, always passing
 * SourceScreen. Most setters act only when the value actually changes. LoadFieldWorkOrders assigns
 * backing fields directly, so a reload never triggers these writes.
 */
using DalbeZo.Views.Mapping;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsCore
{
    [SRDITransient]
    public class FieldWorkOrder_MappingAdapter
    {
        private IFieldRepository brh;
        private ICompany _company;
        private IFarm _farm;
        private IField _field;
        private string _season;
        private Guid SourceScreen;
        private IFarmContact _farmContact;

        public FieldWorkOrder_MappingAdapter(IFieldRepository fieldRepository)
        {
            brh = fieldRepository;
            _season = "";
            SourceScreen = Guid.Empty;
            notes = string.Empty;
            MappedBy = "";
            MappedByList = new List<string>();
            LorbeBexesList = new List<string>();
            ElevationsList = new List<string>();
            MappedByGroups = new List<FieldWorkOrder_MappingAdapter_MappedByGroup>();
            DateMapped = "";
        }

        /// <summary>
        /// Returns the first mapping job for the current field, company and season, or null when
        /// none exists.
        /// </summary>
        private IFieldWorkOrder getMappingJob()
        {
            return brh.MappingJobs(_field, _company, _season).FirstOrDefault();
        }

        private bool mapThisField = false;

        /// <summary>
        /// Turning on creates a mapping job only if none exists, and reloads only when the
        /// repository returns the new job; turning off deletes just the first job found.
        /// </summary>
        public bool MapThisField
        {
            get
            {
                return mapThisField;
            }
            set
            {
                if (mapThisField != value)
                {
                    mapThisField = value;

                    if (mapThisField)
                    {
                        if (getMappingJob() == null)
                        {
                            //create a mapping job
                            if (brh.AddMappingJob(_field, _company, _farmContact, _season, SourceScreen) != null)
                            {
                                LoadFieldWorkOrders();
                            }
                        }
                    }
                    else
                    {
                        IFieldWorkOrder deleteme = getMappingJob();
                        if (deleteme != null)
                        {
                            deleteme.Delete(SourceScreen);
                        }
                    }
                }
            }
        }

        private bool readyToMap = false;

        /// <summary>
        /// Copies the flag onto ApprovedByConsultant of every mapping job, saving only the jobs
        /// whose value differs.
        /// </summary>
        public bool ReadyToMap
        {
            get
            {
                return readyToMap;
            }
            set
            {
                if (readyToMap != value)
                {
                    readyToMap = value;
                    var jobs = brh.MappingJobs(_field, _company, _season);
                    if (readyToMap)
                    {
                        foreach (IFieldWorkOrder job in jobs)
                        {
                            if (!job.ApprovedByConsultant)
                            {
                                job.ApprovedByConsultant = true;
                                job.Save(SourceScreen);
                            }
                        }
                    }
                    else
                    {
                        foreach (IFieldWorkOrder job in jobs)
                        {
                            if (job.ApprovedByConsultant)
                            {
                                job.ApprovedByConsultant = false;
                                job.Save(SourceScreen);
                            }
                        }
                    }
                }
            }
        }

        private string notes = "";

        /// <summary>
        /// Writes the same text to every mapping job and saves each one, replacing the combined
        /// notes that LoadFieldWorkOrders built.
        /// </summary>
        public string Notes
        {
            get
            {
                return notes;
            }
            set
            {
                if (notes != value)
                {
                    notes = value;
                    var jobs = brh.MappingJobs(_field, _company, _season);
                    foreach (IFieldWorkOrder job in jobs)
                    {
                        job.Notes = notes;
                        job.Save(SourceScreen);
                    }
                }
            }
        }

        private bool mapped = false;

        /// <summary>
        /// Setting true completes every unfinished job as recommended by the current farm contact,
        /// and setting false changes no job. MappedBy is rewritten on every set, even when the flag
        /// is unchanged, to the farm contact's full name or an empty string.
        /// </summary>
        public bool Mapped
        {
            get
            {
                return mapped;
            }
            set
            {
                if (mapped != value)
                {
                    mapped = value;
                    if (mapped)
                    {
                        //complete the mapping job
                        var jobs = brh.MappingJobs(_field, _company, _season);
                        foreach (IFieldWorkOrder job in jobs)
                        {
                            if (!job.Completed)
                            {
                                job.CompletedWorkOrderAsRecommended(_farmContact.FarmContactID, SourceScreen);
                            }
                        }
                    }
                }

                //this is written like such that somebody can change the values even if the underlying value has not changed
                MappedBy = mapped ? _farmContact.IContact.FullName : "";
            }
        }

        public string MappedBy { get; set; }

        public List<string> MappedByList { get; set; }
        public List<string> LorbeBexesList { get; set; }

        public List<string> ElevationsList { get; set; }

        public List<FieldWorkOrder_MappingAdapter_MappedByGroup> MappedByGroups { get; set; }

        public string DateMapped { get; set; }

        public string LorbeBexes { get; set; }

        public string Elevations { get; set; }

        /// <summary>
        /// Stores the context that every later repository call uses, so it must run before any
        /// property setter.
        /// </summary>
        public void SetData(ICompany company, IFarm farm, IField field, IFarmContact farmContact, string season, Guid sourceScreen)
        {
            _company = company;
            _farm = farm;
            _field = field;
            _season = season;
            SourceScreen = sourceScreen;
            _farmContact = farmContact;

            LoadFieldWorkOrders();
        }

        /// <summary>
        /// Rebuilds state from the jobs by writing backing fields, not properties, so no job is
        /// saved while loading. With no jobs, the lists and groups end up empty and the flags
        /// false, but mapped, MappedBy, LorbeBexes, Elevations and DateMapped keep their earlier
        /// values.
        /// </summary>
        private void LoadFieldWorkOrders()
        {
            // MappedByGroups is cleared here, like the three lists, so each reload rebuilds it.
            MappedByGroups.Clear();
            MappedByList.Clear();
            LorbeBexesList.Clear();
            ElevationsList.Clear();
            var jobs = brh.MappingJobs(_field, _company, _season);
            // readyToMap and notes are reset here and rebuilt from the jobs.
            mapThisField = false;
            readyToMap = false;
            notes = string.Empty;
            if (jobs.Count > 0)
            {
                mapThisField = true;
                bool mapped = false;
                DateTime dateMapped = DateTime.MinValue;

                foreach (IFieldWorkOrder fwp in jobs)
                {
                    // ReadyToMap becomes true if even one job is approved.
                    if (fwp.ApprovedByConsultant)
                    {
                        readyToMap = true;
                    }

                    // Non-blank notes are joined in job order with "; ", so "Wet corner" and
                    // "Redo" give "Wet corner; Redo".
                    if (!string.IsNullOrWhiteSpace(fwp.Notes))
                    {
                        if (string.IsNullOrWhiteSpace(notes))
                        {
                            notes = fwp.Notes;
                        }
                        else
                        {
                            notes = notes + "; " + fwp.Notes;
                        }
                    }

                    // Any job completed, with or without changes, marks the field as mapped.
                    if (fwp.Completed || fwp.CompletedWithChanges)
                    {
                        mapped = true;
                    }

                    // Only operations not flagged as deleted feed the date, the names, the sources
                    // and the groups.
                    foreach (var fieldOp in fwp.IFieldOperations())
                    {
                        if (!fieldOp.IsJobDeleted())
                        {
                            // Update the mapped time
                            if (fieldOp.EndTimeStamp > dateMapped)
                                dateMapped = fieldOp.EndTimeStamp;

                            string mappedBy = string.Empty;

                            // An operation with no farm contact, or whose contact fails to load or
                            // has no contact, still gets a group, with an empty name.
                            if (fieldOp.FarmContactID != Guid.Empty)
                            {
                                IFarmContact fc = fieldOp.IFarmContact;
                                if (fc.Load(fc.FarmContactID))
                                {
                                    IContact c = fc.IContact;
                                    if (c != null)
                                    {
                                        mappedBy = c.FullName;
                                        // Each list holds each distinct value once, in first-seen
                                        // order, while MappedByGroups gets one entry per live
                                        // operation, duplicates included.
                                        if (!MappedByList.Contains(mappedBy))
                                            MappedByList.Add(mappedBy);
                                    }
                                }
                            }
                            IFieldOperationMappingData mappingData = fieldOp.FieldOperationMappingData();
                            string lorbeBexName = mappingData.LorbeBexName;
                            if (!LorbeBexesList.Contains(lorbeBexName))
                                LorbeBexesList.Add(lorbeBexName);

                            string elevationSource = mappingData.ElevationSource;
                            if (!ElevationsList.Contains(elevationSource))
                                ElevationsList.Add(elevationSource);

                            var mappedByGroup = new FieldWorkOrder_MappingAdapter_MappedByGroup(mappedBy, mappingData);
                            MappedByGroups.Add(mappedByGroup);
                        }
                    }
                }
                this.mapped = mapped;

                // Update the mapped user string
                MappedBy = string.Join(",", MappedByList);
                LorbeBexes = string.Join(", ", LorbeBexesList);
                Elevations = string.Join(", ", ElevationsList);
                // A completed field with no named mapper shows "Complete" instead of a blank.
                if (MappedBy == "" && this.mapped)
                {
                    MappedBy = "Complete";
                }

                // MinValue means no live operation was found; otherwise the latest end time is
                // formatted with the "MMMM d, yyyy" pattern, as the full month name, then the day
                // and the year.
                DateMapped = (dateMapped != DateTime.MinValue) ? dateMapped.ToString("MMMM d, yyyy") : "";
            }
        }
    }
}
