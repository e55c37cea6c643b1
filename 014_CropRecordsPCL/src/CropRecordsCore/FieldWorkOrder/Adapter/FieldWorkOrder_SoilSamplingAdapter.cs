/*
 * Presents the soil sampling state of one field, company and season as bindable properties, and
 * writes each change back to the stored work orders, their soil test records, field operations and
 * sampler roles. SetField must be called first. It stores the context, loads jobs through the
 * field repository, copies the chosen soil test's settings into backing fields, derives the
 * required, ready and sampled flags, and picks an assigned sampler. Until then every property
 * setter returns without effect. Values loaded during setup go straight into backing fields, so
 * loading does not pass through the setters' write-back paths. Each setter that changes a value
 * pushes it to the matching records, saves them with the source screen id, and raises
 * AdapterPropertiesChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using static CropRecordsPCL.SwatConstants;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    [SRDITransient]
    public class FieldWorkOrder_SoilSamplingAdapter
    {
        /// <summary>
        /// Keys passed to UpdateDepths and matched in DepthsChanged to say which of the four depth
        /// values changed; any other number matches no case.
        /// </summary>
        private const int D1Index = 1;
        private const int D2Index = 2;
        private const int D3Index = 3;
        private const int D4Index = 4;

        /// <summary>
        /// Context set by SetField; the loaders and setters read these, so before SetField they are
        /// null or empty.
        /// </summary>
        private ICompany _company;
        private IFarm _farm;
        private IField _field;
        private IFarmContact _farmContact;
        private string _season = "";
        /// <summary>
        /// Passed to every Save, CancelCompleted and job-creation call so records are stamped with
        /// the screen that made the change.
        /// </summary>
        private Guid _sourceScreen = Guid.Empty;

        /// <summary>
        /// Soil test records, work order roles and field-level job lookup and creation all go
        /// through these repositories or through the loaded records' own Save and Delete.
        /// </summary>
        private readonly IFieldWorkOrderSoilTestRepository _fieldWorkOrderSoilTestRepository;
        private readonly IFieldWorkOrderRoleRepository _fieldWorkOrderRoleRepository;
        private readonly IFieldRepository _fieldRepository;

        /// <summary>
        /// Id of the soil test record whose values were last loaded or created; the Package setter
        /// also fills it from a job's first test when it is still empty.
        /// </summary>
        public Guid FieldWorkOrderSoilTestId { get; private set; } = Guid.Empty;

        /// <summary>
        /// Cached jobs for the current context: replaced on each load, cleared when sampling is
        /// turned off, and iterated by every setter that writes back.
        /// </summary>
        private List<IFieldWorkOrder> SamplingJobs { get; set; } = new List<IFieldWorkOrder>();

        private FieldWorkOrder_SoilSampler _assignedSampler = new FieldWorkOrder_SoilSampler();

        /// <summary>
        /// Gate checked by every setter; false while SetField loads, so input is ignored until
        /// loading completes.
        /// </summary>
        private bool _isInitialized = false;

        private bool _isBeldavioEmployee { get; set; }

        /// <summary>
        /// Backing fields for the public properties; LoadFieldWorkOrders writes them directly so
        /// loaded values are not written back to storage.
        /// </summary>
        private bool samplingRequired = false;
        private bool readyToSample = false;
        private bool sampled = false;

        public string SampledBy { get; set; } = "";
        private string d4 = "";
        private string d3 = "";
        private string d2 = "";
        private string d1 = "";
        private string package = "";
        private int labPriority = 0;
        /// <summary>
        /// Shown until a soil test supplies or defaults a lab.
        /// </summary>
        private string lab = "External Lab";
        private string numberOfDepths = "";

        /// <summary>
        /// Raised after SetField and after setters that change state, so bound views can re-read
        /// every property.
        /// </summary>
        public event EventHandler AdapterPropertiesChanged;

        public FieldWorkOrder_SoilSamplingAdapter(IFieldWorkOrderSoilTestRepository fieldWorkOrderSoilTestRepository, IFieldWorkOrderRoleRepository fieldWorkOrderRoleRepository, IFieldRepository fieldRepository)
        {
            _fieldWorkOrderSoilTestRepository = fieldWorkOrderSoilTestRepository;
            _fieldWorkOrderRoleRepository = fieldWorkOrderRoleRepository;
            _fieldRepository = fieldRepository;
        }

        private void RaiseAdapterPropertiesChangedEvent()
        {
            AdapterPropertiesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs a fresh repository query rather than reading SamplingJobs, so it reflects jobs
        /// added since the last load; null when there are none.
        /// </summary>
        public IFieldWorkOrder GetFirstSoilSamplingJob()
        {
            return GetSoilSamplingJobs().FirstOrDefault();
        }

        /// <summary>
        /// Order matters: the gate is closed, jobs and settings load, then the sampler, because
        /// LoadAssignedSampler reads the sampled flag that LoadFieldWorkOrders sets.
        /// </summary>
        public void SetField(
        ICompany company, IFarm farm, IField field, IFarmContact farmContact,
        string season, Guid sourceScreen, bool isBeldavioEmployee = false)
        {
            _isInitialized = false;
            _company = company;
            _farm = farm;
            _field = field;
            _season = season;
            _sourceScreen = sourceScreen;
            _farmContact = farmContact;
            _isBeldavioEmployee = isBeldavioEmployee;

            LoadFieldWorkOrders();
            LoadAssignedSampler();

            // Setters work only from here on; the event lets bound views re-read everything just
            // loaded.
            _isInitialized = true;

            if (_isInitialized)
            {
                RaiseAdapterPropertiesChangedEvent();
            }
        }

        /// <summary>
        /// Queries the repository on each call and returns a new list; a missing field, company or
        /// season yields an empty list with no query. Season starts as an empty string, so only an
        /// explicit null skips the query.
        /// </summary>
        private List<IFieldWorkOrder> GetSoilSamplingJobs()
        {
            if (_field == null || _company == null || _season == null)
            {
                return new List<IFieldWorkOrder>();
            }
            return _fieldRepository.SoilSamplingJobs(_field, _company, _season);
        }

        private void LoadFieldWorkOrders()
        {
            // Required and ready are reset before the scan, so with zero jobs both stay false
            // while the settings fields keep their previous values.
            SamplingJobs = GetSoilSamplingJobs();
            samplingRequired = false;
            readyToSample = false;

            if (SamplingJobs.Count > 0)
            {
                samplingRequired = true;
                // True once any job scanned so far is complete; it also stops soil tests being
                // created for later jobs that lack one.
                var jobComplete = false;
                // Local list of sampler names; it shadows the sampled field, which is set from
                // jobComplete after the loop.
                var sampled = new List<string>();
                SampledDate = null;
                foreach (var job in SamplingJobs)
                {
                    // One consultant-approved job is enough to make the field ready to sample.
                    if (job.ApprovedByConsultant)
                    {
                        readyToSample = true;
                    }

                    if (job.Completed || job.CompletedWithChanges)
                    {
                        jobComplete = true;
                    }

                    var fieldWorkOrderSoilTests = job.IFieldWorkOrderSoilTests();

                    if (fieldWorkOrderSoilTests.Any())
                    {
                        // Each job with a usable test overwrites the settings, so with several
                        // such jobs the last in repository order wins.
                        var fieldWorkOrderSoilTest = UseBestFieldWorkOrderSoilTest(fieldWorkOrderSoilTests);

                        if (fieldWorkOrderSoilTest != null && fieldWorkOrderSoilTest.FieldWorkOrderSoilTestID != Guid.Empty)
                        {
                            package = fieldWorkOrderSoilTest.Package;
                            labPriority = fieldWorkOrderSoilTest.LabPriority;
                            numberOfDepths = fieldWorkOrderSoilTest.NumberOfDepths;
                            d1 = fieldWorkOrderSoilTest.D1;
                            d2 = fieldWorkOrderSoilTest.D2;
                            d3 = fieldWorkOrderSoilTest.D3;
                            d4 = fieldWorkOrderSoilTest.D4;
                            // The lab is resolved rather than copied, so a blank stored lab shows
                            // the default.
                            lab = GetDefaultLab(fieldWorkOrderSoilTest, _isBeldavioEmployee);
                            FieldWorkOrderSoilTestId = fieldWorkOrderSoilTest.FieldWorkOrderSoilTestID;
                        }
                    }
                    else if (!jobComplete)
                    {
                        CreateFieldWorkOrderSoilTestForJob(job);
                    }

                    var ops = job.IFieldOperations();
                    foreach (var op in ops)
                    {
                        // Operations with no subtype and a farm contact count as the sampling
                        // record: each adds its contact's name once, and the first with a real
                        // start time sets SampledDate.
                        if (string.IsNullOrEmpty(op.FieldOperationSubType) && op.FarmContactID != Guid.Empty)
                        {
                            var farmContact = op.IFarmContact;
                            if (farmContact.ExistsInDatabase)
                            {
                                var contact = farmContact.IContact;
                                if (contact.ExistsInDatabase)
                                {
                                    var name = contact.FullName;
                                    if (!sampled.Contains(name))
                                    {
                                        sampled.Add(name);
                                    }
                                }
                            }
                            if (SampledDate == null && op.StartTimeStamp != DateTime.MinValue)
                            {
                                SampledDate = op.StartTimeStamp;
                            }
                        }
                    }
                }
                this.sampled = jobComplete;
                // Example: operations by contacts named A, A and B give "A,B"; no such operations
                // give an empty string.
                SampledBy = string.Join(",", sampled.ToArray());
            }
        }

        /// <summary>
        /// Picks the lab for a soil test: its own non-blank Lab first, else External Lab for
        /// Australian farms or callers without the employee flag, else the in-house lab value.
        /// Needs _farm set whenever the test's lab is blank.
        /// </summary>
        private string GetDefaultLab(IFieldWorkOrderSoilTest fieldWorkOrderSoilTest, bool isBeldavioEmployee)
        {
            if(!string.IsNullOrWhiteSpace(fieldWorkOrderSoilTest.Lab))
            {
                return fieldWorkOrderSoilTest.Lab;
            }

            // Beldavio employees should always default to TelveVex if nothing else was chosen, unless in Australia
            if (_farm.Country == "Australia")
            {
                return "External Lab";
            }

            if (!isBeldavioEmployee)
            {
                return "External Lab";
            }

            return "TelveVex";
        }

        /// <summary>
        /// Picks the sampler shown for the field from the sampler roles on each job, falling back
        /// to the company's soil sampling responsibility for the farm and season. It re-queries
        /// jobs and writes _assignedSampler directly, so the role write-back in the AssignedSampler
        /// setter is not triggered.
        /// </summary>
        private void LoadAssignedSampler()
        {
            var soilSamplingJobs = GetSoilSamplingJobs();
            foreach (var job in soilSamplingJobs)
            {
                // Only the job's first operation is used to match a sampler.
                var op = job.IFieldOperations().FirstOrDefault();
                var roles = _fieldWorkOrderRoleRepository.GetFieldWorkOrderRolesForFieldWorkOrder(job.FieldWorkOrderID);
                var soilSamplers = roles.Where(r => r.Role == "SoilSampler" && r.FarmContactID != Guid.Empty).ToList();
                // A role matching that operation's contact is preferred only once the field counts
                // as sampled; otherwise the first sampler role with a contact is taken. Later jobs
                // overwrite the choice made for earlier ones.
                var samplerFromOp = soilSamplers.FirstOrDefault(r => op != null && r.FarmContactID == op.FarmContactID && sampled);
                var soilSampler = samplerFromOp ?? soilSamplers.FirstOrDefault();
                if (soilSampler != null)
                {
                    _assignedSampler = new FieldWorkOrder_SoilSampler {
                        FarmContactID = soilSampler.FarmContactID,
                        ContactID = Guid.Empty
                    };
                }

                // When a matching sampler was found and the job has more roles, every other role
                // of the job is deleted, whatever its role name.
                if (roles.Count > 1 && samplerFromOp != null)
                {
                    foreach (var role in roles)
                    {
                        if (role.FieldWorkOrderRoleID != samplerFromOp.FieldWorkOrderRoleID)
                        {
                            role.Delete();
                        }
                    }
                }
            }

            // Reached only when no job supplied a sampler contact; the responsibility's own farm
            // contact supplies the ContactID when present.
            if (AssignedSampler.FarmContactID == Guid.Empty)
            {
                var companyFarmResponsibility = _company.IGetResponsibilities(_farm, _season, CompanyFarmResponsibilities.SoilSampling.Tag).FirstOrDefault();
                if (companyFarmResponsibility != null && companyFarmResponsibility.FarmContactID != Guid.Empty)
                {
                    var farmContact = companyFarmResponsibility.IFarmContact;
                    if (farmContact != null)
                    {
                        _assignedSampler = new FieldWorkOrder_SoilSampler {
                            FarmContactID = companyFarmResponsibility.FarmContactID,
                            ContactID = farmContact.ContactID
                        };
                    }
                    else
                    {
                        _assignedSampler = new FieldWorkOrder_SoilSampler {
                            FarmContactID = companyFarmResponsibility.FarmContactID,
                            ContactID = Guid.Empty
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Writes only after SetField. A value that differs by != rewrites the sampler roles on
        /// every cached job before raising the event, so the new sampler is stored as soon as it is
        /// set.
        /// </summary>
        public FieldWorkOrder_SoilSampler AssignedSampler
        {
            get => _assignedSampler;
            set
            {
                if (!_isInitialized)
                {
                    return;
                }
                if (_assignedSampler != value)
                {
                    _assignedSampler = value;
                    UpdateAssignedSamplerForFieldWorkOrders(value.FarmContactID);
                    RaiseAdapterPropertiesChangedEvent();
                }
            }
        }

        /// <summary>
        /// Every existing SoilSampler role on a job is pointed at the new contact, and a job with
        /// none gets one new role.
        /// </summary>
        private void UpdateAssignedSamplerForFieldWorkOrders(Guid farmContactId)
        {
            foreach (var job in SamplingJobs)
            {
                var roles = _fieldWorkOrderRoleRepository.GetFieldWorkOrderRolesForFieldWorkOrder(job.FieldWorkOrderID).Where(x => x.Role == "SoilSampler").ToList();
                if (!roles.Any())
                {
                    var fieldWorkOrderRole = _fieldWorkOrderRoleRepository.CreateNew();
                    fieldWorkOrderRole.FieldWorkOrderID = job.FieldWorkOrderID;
                    fieldWorkOrderRole.Role = "SoilSampler";
                    fieldWorkOrderRole.FarmContactID = farmContactId;

                    fieldWorkOrderRole.Save();
                }
                else
                {
                    foreach(var role in roles)
                    {
                        role.FarmContactID = farmContactId;
                        role.FieldWorkOrderID = job.FieldWorkOrderID;
                        role.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Set during loading from the first sampling operation with a real start time, and cleared
        /// by SetToNotSampled.
        /// </summary>
        public DateTime? SampledDate { get; set; }

        /// <summary>
        /// Setting this directly also opens or closes the gate that every other setter checks.
        /// </summary>
        public bool IsInitialized
        {
            get => _isInitialized;
            set => _isInitialized = value;
        }
        public bool SamplingRequired
        {
            get => samplingRequired;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }

                // Turning this on creates one job when none is cached, then reloads, which also
                // creates its soil test from the current settings. Turning it off removes all
                // stored sampling data.
                if (samplingRequired != value)
                {
                    samplingRequired = value;
                    if (samplingRequired)
                    {
                        if (!SamplingJobs.Any())
                        {
                            _fieldRepository.AddSoilSamplingJob(_field, _company, _farmContact, _season, _sourceScreen);
                        }
                        LoadFieldWorkOrders();
                    }
                    else
                    {
                        //when it is switched from checked to unchecked, existing soil testing orders need to gotten
                        //rid of
                        foreach (var fieldWorkOrder in SamplingJobs)
                        {
                            // Operations and soil tests are deleted before their work order; the
                            // cache is emptied afterwards, so later setters find no jobs.
                            var ops = fieldWorkOrder.IFieldOperations();
                            if (ops != null && ops.Any())
                            {
                                ops.ForEach(x => {
                                    x.Delete();
                                });
                            }

                            var fieldWorkOrderSoilTests = fieldWorkOrder.IFieldWorkOrderSoilTests();
                            if (fieldWorkOrderSoilTests != null && fieldWorkOrderSoilTests.Any())
                            {
                                fieldWorkOrderSoilTests.ForEach(x => {x.Delete();});
                            }

                            fieldWorkOrder.Delete();
                        }
                        SamplingJobs.Clear();
                    }
                    RaiseAdapterPropertiesChangedEvent();
                }
            }
        }
        public bool ReadyToSample
        {
            get => readyToSample;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }

                if (readyToSample != value)
                {
                    readyToSample = value;
                    // Readiness implies sampling, so SamplingRequired is switched on first,
                    // creating a job if needed.
                    if (readyToSample && !samplingRequired)
                    {
                        SamplingRequired = true;
                        // The nested SamplingRequired call reloads and resets readyToSample from
                        // stored approvals, so the requested value is put back before it is pushed
                        // to the jobs.
                        readyToSample = value;
                    }

                    // Only jobs whose approval differs are saved.
                    foreach (var fwo in SamplingJobs)
                    {
                        if (fwo.ApprovedByConsultant != readyToSample)
                        {
                            fwo.ApprovedByConsultant = readyToSample;
                            fwo.Save(_sourceScreen);
                        }
                    }
                    RaiseAdapterPropertiesChangedEvent();
                }
            }
        }

        public bool Sampled
        {
            get => sampled;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }

                if (sampled != value)
                {
                    // Marking sampled uses the first cached job, or creates one if there is none,
                    // then records the operation, makes the current contact the sampler and
                    // completes the job.
                    if (value)
                    {
                        var fieldWorkOrder = SamplingJobs.FirstOrDefault();
                        if(fieldWorkOrder == null)
                        {
                            // The list is refetched so later setters see the new job; the flags
                            // and settings are not reloaded here.
                            fieldWorkOrder = _fieldRepository.AddSoilSamplingJob(_field, _company, _farmContact, _season, _sourceScreen);
                            SamplingJobs.Clear();
                            SamplingJobs = GetSoilSamplingJobs();
                        }

                        if (fieldWorkOrder != null)
                        {
                            UpdateFieldOperationOnSampled(fieldWorkOrder);

                            // Goes through the AssignedSampler setter so the sampler roles are
                            // rewritten and the event is raised.
                            if (_farmContact.FarmContactID != Guid.Empty && AssignedSampler.FarmContactID != _farmContact.FarmContactID)
                            {
                                AssignedSampler = new FieldWorkOrder_SoilSampler
                                {
                                    ContactID = _farmContact.ContactID,
                                    FarmContactID = _farmContact.FarmContactID
                                };
                            }

                            // A job completed with changes but not plainly completed keeps that
                            // state; every other job is marked completed and saved.
                            if (!fieldWorkOrder.CompletedWithChanges || fieldWorkOrder.Completed)
                            {
                                fieldWorkOrder.Completed = true;
                                fieldWorkOrder.Save(_sourceScreen);
                            }
                        }
                    }
                    else
                    {
                        // With no cached job, unmarking only flips the flag below.
                        var firstSamplingJob = SamplingJobs.FirstOrDefault();
                        if (firstSamplingJob != null)
                        {
                            SetToNotSampled();
                        }
                    }
                    // Set after the branches because SetToNotSampled checks the old true value
                    // before clearing it.
                    this.sampled = value;
                    RaiseAdapterPropertiesChangedEvent();
                }
            }
        }

        /// <summary>
        /// Reverses completion for every completed cached job and clears who and when. Does nothing
        /// unless the field is currently marked sampled, and raises no event itself.
        /// </summary>
        public void SetToNotSampled()
        {
            // Fix for this issue:
            // When Mark as not sampled is pressed, it doesn't really mark the job as not complete for sending from sprayer
            if (sampled)
            {
                foreach (var job in SamplingJobs)
                {
                    if (job.Completed)
                    {
                        job.CancelCompleted(_sourceScreen);
                    }
                }
                sampled = false;
                SampledBy = "";
                SampledDate = null;
            }
        }
        /// <summary>
        /// Like D3, D2 and D1, this is ignored before SetField; a changed value is stored and
        /// UpdateDepths copies just this depth onto the soil tests.
        /// </summary>
        public string D4
        {
            get => d4;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }
                if(d4 != value)
                {
                    d4 = value;
                    UpdateDepths(D4Index);
                }
            }
        }
        public string D3
        {
            get => d3;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }
                if (d3 != value)
                {
                    d3 = value;
                    UpdateDepths(D3Index);
                }
            }
        }
        public string D2
        {
            get => d2;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }
                if (d2 != value)
                {
                    d2 = value;
                    UpdateDepths(D2Index);
                }
            }
        }
        public string D1
        {
            get => d1;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }
                if (d1 != value)
                {
                    d1 = value;
                    UpdateDepths(D1Index);
                }
            }
        }

        public string Package
        {
            get => package;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }
                if (package != value)
                {
                    package = value;
                    // With sampling required, the package goes to every soil test of every job.
                    // Without it, the change withdraws consultant approval from the jobs instead.
                    // LabPriority, Lab and NumberOfDepths follow the same pattern.
                    if (samplingRequired)
                    {
                        foreach (var sampleRequest in SamplingJobs)
                        {
                            var fieldWorkOrderSoilTests = sampleRequest.IFieldWorkOrderSoilTests();
                            if (fieldWorkOrderSoilTests.Count > 0)
                            {
                                // Backfills the id from the first test when none was loaded or
                                // created.
                                if(FieldWorkOrderSoilTestId == Guid.Empty)
                                {
                                    FieldWorkOrderSoilTestId = fieldWorkOrderSoilTests.FirstOrDefault()?.FieldWorkOrderSoilTestID ?? Guid.Empty;
                                }
                                foreach(var soilTest in fieldWorkOrderSoilTests)
                                {
                                    // Tests already holding the value are not saved again.
                                    if(soilTest.Package != package)
                                    {
                                        soilTest.Package = package;
                                        soilTest.Save(_sourceScreen);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var sampleRequest in SamplingJobs)
                        {
                            if (sampleRequest.ApprovedByConsultant)
                            {
                                sampleRequest.ApprovedByConsultant = false;
                                sampleRequest.Save(_sourceScreen);
                            }
                        }
                    }
                    RaiseAdapterPropertiesChangedEvent();
                }
            }
        }
        /// <summary>
        /// Mirrors Package: pushes the priority to every soil test when sampling is required, and
        /// otherwise clears consultant approval on approved jobs.
        /// </summary>
        public int LabPriority
        {
            get => labPriority;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }
                if (labPriority != value)
                {
                    labPriority = value;
                    if (samplingRequired)
                    {
                        foreach (var sampleRequest in SamplingJobs)
                        {
                            var fieldWorkOrderSoilTests = sampleRequest.IFieldWorkOrderSoilTests();
                            if (fieldWorkOrderSoilTests.Count > 0)
                            {
                                foreach (var soilTest in fieldWorkOrderSoilTests)
                                {
                                    if (soilTest.LabPriority != labPriority)
                                    {
                                        soilTest.LabPriority = labPriority;
                                        soilTest.Save(_sourceScreen);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var sampleRequest in SamplingJobs)
                        {
                            if (sampleRequest.ApprovedByConsultant)
                            {
                                sampleRequest.ApprovedByConsultant = false;
                                sampleRequest.Save(_sourceScreen);
                            }
                        }
                    }
                    RaiseAdapterPropertiesChangedEvent();
                }
            }
        }
        public string Lab
        {
            get => lab;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }
                if (lab != value)
                {
                    lab = value;

                    if (samplingRequired)
                    {
                        foreach (var sampleRequest in SamplingJobs)
                        {
                            var fieldWorkOrderSoilTests = sampleRequest.IFieldWorkOrderSoilTests();
                            if (fieldWorkOrderSoilTests.Any())
                            {
                                foreach (var fieldWorkOrderSoilTest in fieldWorkOrderSoilTests)
                                {
                                    // Compared and copied through the Lab getter, which returns
                                    // the field just set.
                                    if (fieldWorkOrderSoilTest.Lab != Lab)
                                    {
                                        fieldWorkOrderSoilTest.Lab = Lab;
                                        fieldWorkOrderSoilTest.Save(_sourceScreen);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var sampleRequest in SamplingJobs)
                        {
                            if (sampleRequest.ApprovedByConsultant)
                            {
                                sampleRequest.ApprovedByConsultant = false;
                                sampleRequest.Save(_sourceScreen);
                            }
                        }
                    }
                    RaiseAdapterPropertiesChangedEvent();
                }
            }
        }
        /// <summary>
        /// Same write-back as LabPriority, applied to the depth count.
        /// </summary>
        public string NumberOfDepths
        {
            get => numberOfDepths;
            set
            {
                if (!IsInitialized)
                {
                    return;
                }
                if (numberOfDepths != value)
                {
                    numberOfDepths = value;
                    if (samplingRequired)
                    {
                        foreach (var sampleRequest in SamplingJobs)
                        {
                            var fieldWorkOrderSoilTests = sampleRequest.IFieldWorkOrderSoilTests();
                            if (fieldWorkOrderSoilTests.Any())
                            {
                                foreach (var fieldWorkOrderSoilTest in fieldWorkOrderSoilTests)
                                {
                                    if (fieldWorkOrderSoilTest.NumberOfDepths != numberOfDepths)
                                    {
                                        fieldWorkOrderSoilTest.NumberOfDepths = numberOfDepths;
                                        fieldWorkOrderSoilTest.Save(_sourceScreen);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var sampleRequest in SamplingJobs)
                        {
                            if (sampleRequest.ApprovedByConsultant)
                            {
                                sampleRequest.ApprovedByConsultant = false;
                                sampleRequest.Save(_sourceScreen);
                            }
                        }
                    }
                    RaiseAdapterPropertiesChangedEvent();
                }
            }
        }

        /// <summary>
        /// Moves every cached job to the new company, saving only those that differ. _company
        /// itself is not changed and no event is raised.
        /// </summary>
        public void UpdateCompanyForFieldWorkOrders(ICompany newCompany)
        {
            foreach (var fieldWorkOrder in SamplingJobs)
            {
                if (fieldWorkOrder.CompanyID != newCompany.CompanyID)
                {
                    fieldWorkOrder.CompanyID = newCompany.CompanyID;
                    fieldWorkOrder.Save(_sourceScreen);
                }
            }
        }

        /// <summary>
        /// Used by the depth setters to copy one depth, chosen by depthIndex, onto each soil test,
        /// saving only the tests that changed. Without sampling required it withdraws approval
        /// instead. The event is raised even when nothing was saved.
        /// </summary>
        public void UpdateDepths(int depthIndex)
        {
            if (samplingRequired)
            {
                foreach (var sampleRequest in SamplingJobs)
                {
                    var fieldWorkOrderSoilTests = sampleRequest.IFieldWorkOrderSoilTests();
                    if (fieldWorkOrderSoilTests.Any())
                    {
                        foreach (var fieldWorkOrderSoilTest in fieldWorkOrderSoilTests)
                        {
                            if (DepthsChanged(depthIndex, fieldWorkOrderSoilTest))
                            {
                                fieldWorkOrderSoilTest.Save(_sourceScreen);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var sampleRequest in SamplingJobs)
                {
                    if (sampleRequest.ApprovedByConsultant)
                    {
                        sampleRequest.ApprovedByConsultant = false;
                        sampleRequest.Save(_sourceScreen);
                    }
                }
            }
            RaiseAdapterPropertiesChangedEvent();
        }

        //return true if updated
        public bool DepthsChanged(int depthIndex, IFieldWorkOrderSoilTest fieldWorkOrderSoilTest)
        {
            bool result = false;
            switch (depthIndex)
            {
                case D1Index:
                    if (fieldWorkOrderSoilTest.D1 != D1)
                    {
                        fieldWorkOrderSoilTest.D1 = D1;
                        result = true;
                    }
                    break;
                case D2Index:
                    if (fieldWorkOrderSoilTest.D2 != D2)
                    {
                        fieldWorkOrderSoilTest.D2 = D2;
                        result = true;
                    }
                    break;
                case D3Index:
                    if (fieldWorkOrderSoilTest.D3 != D3)
                    {
                        fieldWorkOrderSoilTest.D3 = D3;
                        result = true;
                    }
                    break;
                case D4Index:
                    if (fieldWorkOrderSoilTest.D4 != D4)
                    {
                        fieldWorkOrderSoilTest.D4 = D4;
                        result = true;
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds the soil test from the adapter's current settings with depths unset, saves it,
        /// then adopts its lab and id so the adapter shows what was stored.
        /// </summary>
        private void CreateFieldWorkOrderSoilTestForJob(IFieldWorkOrder job)
        {
            var fieldWorkOrderSoilTest = _fieldWorkOrderSoilTestRepository.CreateNew();
            fieldWorkOrderSoilTest.FieldWorkOrderID = job.FieldWorkOrderID;
            fieldWorkOrderSoilTest.Package = package;
            fieldWorkOrderSoilTest.LabPriority = labPriority;
            fieldWorkOrderSoilTest.NumberOfDepths = numberOfDepths;
            fieldWorkOrderSoilTest.Lab = GetDefaultLab(fieldWorkOrderSoilTest, _isBeldavioEmployee);

            fieldWorkOrderSoilTest.Save(_sourceScreen);
            this.lab = fieldWorkOrderSoilTest.Lab;
            FieldWorkOrderSoilTestId = fieldWorkOrderSoilTest.FieldWorkOrderSoilTestID;
        }

        public void UpdateFieldOperationOnSampled(IFieldWorkOrder job)
        {
            // Picks the most recent operation without a subtype, the same kind counted as the
            // sampling record when loading; if none exists, a soil sampling operation is added for
            // the current contact.
            var op = job.IFieldOperations().Where(x => string.IsNullOrEmpty(x.FieldOperationSubType)).OrderByDescending(x => x.StartTimeStamp).FirstOrDefault();
            if (op == null)
            {
                op = job.AddFieldOperation_SoilSampling(_farmContact.FarmContactID, _sourceScreen, "");
                SampledBy = _farmContact.IContact.FullName;
                SampledDate = op.StartTimeStamp;
            }

            // An existing operation supplies the date only when none is known yet.
            if (SampledDate == null && op.StartTimeStamp != DateTime.MinValue)
            {
                SampledDate = op.StartTimeStamp;
            }

            // The operation is reassigned to the current contact whenever one is set, and it is
            // saved in every case.
            if (_farmContact.FarmContactID != Guid.Empty && op.FarmContactID != _farmContact.FarmContactID)
            {
                op.FarmContactID = _farmContact.FarmContactID;
            }

            op.Save(_sourceScreen);
        }

        // Uses the soil sampling job with the most data, in case a data was somehow saved to multiple jobs by accident.
        public IFieldWorkOrderSoilTest UseBestFieldWorkOrderSoilTest(List<IFieldWorkOrderSoilTest> fieldWorkOrderSoilTests)
        {
            // Returns null for a null or empty list and the only item of a single-item list.
            // Otherwise the highest completeness score wins, and because OrderByDescending keeps
            // input order for equal scores, the earliest of tied tests is chosen.
            if (fieldWorkOrderSoilTests == null || !fieldWorkOrderSoilTests.Any())
            {
                return null;
            }

            if (fieldWorkOrderSoilTests.Count == 1)
            {
                return fieldWorkOrderSoilTests.First();
            }

            // Example: a test with lab and package scores 2, and one with lab, package, depth
            // count and D1 scores 4, so the second is returned.
            return fieldWorkOrderSoilTests.Select(fwoSoilTest => new { FWOST = fwoSoilTest, Score = CalculateDataCompleteness(fwoSoilTest) }).OrderByDescending(x => x.Score).First().FWOST;
        }

        /// <summary>
        /// Gives an arbitrary value based on how much data is completed on a FieldWorkOrderSoilTest. The method doesn't need to make sense beyond comparing how much data is entered on a
        /// FieldWorkOrderSoilTest, it's just an arbitrary number.
        /// </summary>
        private int CalculateDataCompleteness(IFieldWorkOrderSoilTest test)
        {
            // The score ranges from 0 to 4: one point each for lab, package and depth count, and
            // one point for having any of the four depths, however many are filled.
            int dataCompleteness = 0;
            if (!string.IsNullOrWhiteSpace(test.Lab))
            {
                dataCompleteness += 1;
            }

            if (!string.IsNullOrWhiteSpace(test.Package))
            {
                dataCompleteness += 1;
            }

            if (!string.IsNullOrWhiteSpace(test.NumberOfDepths))
            {
                dataCompleteness += 1;
            }

            if (!string.IsNullOrWhiteSpace(test.D1) || !string.IsNullOrWhiteSpace(test.D2) || !string.IsNullOrWhiteSpace(test.D3) || !string.IsNullOrWhiteSpace(test.D4))
            {
                dataCompleteness += 1;
            }

            return dataCompleteness;
        }
    }
}
