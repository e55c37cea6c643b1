/*
 * Backs a tabbed screen for one field work order. It shows the order's job details, its time
 * window, its approval and cancellation flags, and child lists of operations, products,
 * fertilizers, blends, seed rates, variable rate prescriptions, weed observations and notes.
 * SetApp must run first: it stores the order and its database handle, loads the header values,
 * then builds each child list, and Reload simply repeats it. Most editable properties write
 * straight back to the order when set, reloading it first and saving only when the stored value
 * differs. After SubscribeEvents, database notifications keep the child lists in step by adding,
 * refreshing or removing items whose ids match this order.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Services;
using CropRecordsWPF;
using DalbeZo.Services;
using DalbeZo.Views.MainWPF.TabbedView;
using Newtonsoft.Json;
using JalmeDor.Core.Reports;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    [SRDITransient]
    public class FieldWorkOrder_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The two tab navigators are used only by AddNewVariableRatePrescriptionCommand and
        /// AddNewWeedObservationCommand, to open their editors as tabs in TabbedView.
        /// </summary>
        private readonly VariableRatePrescriptionWPFView_TabNavigator _variableRatePrescriptionWPFViewTabNavigator;
        private readonly WeedObservationEditor2_View_Tab_Navigator _weedObservationEditor2ViewTabNavigator;
        /// <summary>
        /// Resolves the child view models that are not built with new: field operations, variable
        /// rate prescriptions, weed observations and notes, both when the lists are loaded and when
        /// create events arrive.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// farm and _field are taken from the order's crop planting in LoadFieldWorkOrder. They are
        /// passed to the operation, blend and weed observation child view models, so they must be
        /// loaded before those lists are built.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop farm;
        private CropRecordsClientDB.Field _field;
        /// <summary>
        /// dbinfo is the order's database handle, set in SetApp. It is used to create new
        /// fertilizer, blend, prescription and note rows, to look up operations and notes by id,
        /// and to list the field work types.
        /// </summary>
        private CropRecordsClientDB.DBInfo dbinfo;
        /// <summary>
        /// The signed-in device user, injected through the constructor. Its Contact is looked up on
        /// the farm to find farmContact, and it is handed to most child view models.
        /// </summary>
        private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
        private FieldOperation_View_ViewModel _selectedFieldOperation;
        /// <summary>
        /// The setter raises no change notification. SelectFieldOperationViewModel raises
        /// "SelectedFieldOperation" itself after assigning it, so any other assignment must do the
        /// same for bindings to update.
        /// </summary>
        public FieldOperation_View_ViewModel SelectedFieldOperation
        {
            get { return _selectedFieldOperation; }
            set
            {
                _selectedFieldOperation = value;
            }

        }

        /// <summary>
        /// The order being shown. Most setters below reload and save it, and nearly every member
        /// reads it, so SetApp must have supplied it before the screen is used.
        /// </summary>
        private CropRecordsClientDB.FieldWorkOrder fieldWorkOrder;
        /// <summary>
        /// farmContact is the viewer's contact on this farm, not the order's creator. It stays null
        /// when the order's planting has no farm, and LoadFieldWorkOrder treats a null value as
        /// neither consultant nor farmer.
        /// </summary>
        private CropRecordsClientDB.FarmContact farmContact;

        /// <summary>
        /// Each of these lists is cleared and refilled by its Get method whenever SetApp runs.
        /// Afterwards the matching event handler changes it in place, so the bound view sees single
        /// adds and removals rather than a replaced list.
        /// </summary>
        public BindingList<FieldOperation_View_ViewModel> FieldOperations { get; set; } = new BindingList<FieldOperation_View_ViewModel>();
        public BindingList<FieldWorkOrderProduct_View_ViewModel> FieldWorkOrderProducts { get; set; } = new BindingList<FieldWorkOrderProduct_View_ViewModel>();
        public BindingList<FieldWorkOrderFertilizer_View_ViewModel> FieldWorkOrderFertilizers { get; set; } = new BindingList<FieldWorkOrderFertilizer_View_ViewModel>();
        public BindingList<FieldWorkOrderBlend_View_ViewModel> FieldWorkOrderBlends { get; set; } = new BindingList<FieldWorkOrderBlend_View_ViewModel>();
        public BindingList<FieldWorkOrderSeedRate_View_ViewModel> FieldWorkOrderSeedRates { get; set; } = new BindingList<FieldWorkOrderSeedRate_View_ViewModel>();
        public BindingList<FieldWorkOrderVariableRatePrescription_View_ViewModel> FieldWorkOrderVariableRatePrescriptions { get; set; } = new BindingList<FieldWorkOrderVariableRatePrescription_View_ViewModel>();
        public BindingList<FieldWorkOrderWeedObservation_View_ViewModel> FieldWorkOrderWeedObservations { get; set; } = new BindingList<FieldWorkOrderWeedObservation_View_ViewModel>();
        public BindingList<FieldWorkOrder_Note_ViewModel> NotesList { get; set; } = new BindingList<FieldWorkOrder_Note_ViewModel>();
        
        /// <summary>
        /// Holds the three status choices for the order's type. GetJobStatusList rebuilds it; no
        /// event handler changes it.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextViewModel> JobStatusList { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();

        /// <summary>
        /// Backing fields for the bound properties. LoadFieldWorkOrder writes several of them
        /// directly, with its own change notification, so that loading does not run the save logic
        /// in their setters.
        /// </summary>
        private string companyName = "";
        private string farmName = "";
        private string fieldName = "";
        private string cropName = "";
        private string fieldWorkOrderType = "";
        private string operationName = "";
        private string cropYear = "";
        private string createdBy = "";
        private string dateCreated = "";
        private string dateCreatedShort = "";
        /// <summary>
        /// windowType starts as "Ready", and the selected dates start at the DateTime extremes,
        /// until RefreshWorkOrderWindows reads the stored window from the order.
        /// </summary>
        private string windowType = "Ready";
        private DateTime selectedFromDate = DateTime.MinValue;
        private DateTime selectedToDate = DateTime.MaxValue;
        private string windowDescription = "";
        private string jobStatus = "";
        private string acres = "";
        private string totalAcres = "";
        private string notes = "";
        private string priority = "";

        private bool showJobPlan = true;
        private bool isSelected = true;
        
        /// <summary>
        /// The four approval and cancellation flags start true. LoadFieldWorkOrder overwrites them
        /// from the order without going through their setters, which would otherwise reload and
        /// save the order.
        /// </summary>
        private bool approvedByConsultant = true;
        private bool cancelledByConsultant = true;
        private bool approvedByFarmer = true;
        private bool cancelledByFarmer = true;
        private string fieldWorkType = "";

        /// <summary>
        /// The job-type flags mirror the order's Is...WorkOrder values. Unlike FieldWorkOrderType,
        /// which keeps only the first match, several of them can be true at once.
        /// </summary>
        private bool isSeedingJob = false;
        private bool isFertilizerJob = false;
        private bool isFieldWorkJob = false;
        private bool isVariableRateJob = false;
        private bool isSprayJob = false;
        private bool isHarvestJob = false;
        private bool isSoilTestJob = false;
        private bool isScoutingJob = false;
        private bool isMappingJob = false;
        private bool isReportingJob = false;
        private bool isConsultant = false;
        private bool isFarmer = false;

        /// <summary>
        /// Returns the WPF view type paired with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(FieldWorkOrder_View);
        }

        public string CompanyName
        {
            get { return companyName; }
        }
        /// <summary>
        /// The plain text properties from here to DateCreatedShort only store the value and raise a
        /// change notification. LoadFieldWorkOrder fills them, and none of them is written back to
        /// the order.
        /// </summary>
        public string FarmName
        {
            get { return farmName; }
            set
            {
                farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }
        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }
        public string CropName
        {
            get { return cropName; }
            set
            {
                cropName = value;
                RaisePropertyChanged("CropName");
            }
        }
        public string FieldWorkOrderType
        {
            get { return fieldWorkOrderType; }
            set
            {
                fieldWorkOrderType = value;
                RaisePropertyChanged("FieldWorkOrderType");
            }
        }
        public string OperationName
        {
            get { return operationName; }
            set
            {
                operationName = value;
                RaisePropertyChanged("OperationName");
            }
        }
        public string CropYear
        {
            get { return cropYear; }
            set
            {
                cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }
        public string CreatedBy
        {
            get { return createdBy; }
            set
            {
                createdBy = value;
                RaisePropertyChanged("CreatedBy");
            }
        }
        public string DateCreated
        {
            get { return dateCreated; }
            set
            {
                dateCreated = value;
                RaisePropertyChanged("DateCreated");
            }
        }
        public string DateCreatedShort
        {
            get { return dateCreatedShort; }
            set
            {
                dateCreatedShort = value;
                RaisePropertyChanged("DateCreatedShort");
            }
        }
        /// <summary>
        /// Setting the label raises the change first, converts the label to
        /// FieldWorkOrderWindowType, and saves it when SetWindowType reports a change. It then
        /// calls RefreshWorkOrderWindows, which rewrites the label and both dates from what the
        /// order now holds, so the label shown is the one mapped back from the stored type.
        /// </summary>
        public string WindowType
        {
            get { return windowType; }
            set
            {
                windowType = value;
                RaisePropertyChanged("WindowType");

                // Save the window type
                FieldWorkOrderWindowType fieldWorkOrderWindowType = FieldWorkOrderWindowType.Unknown;
                // Only these four labels map to a type. Any other text stays Unknown and is passed
                // to SetWindowType as such; if the order then holds Unknown, the refresh shows it
                // as "Date Range".
                switch (windowType)
                {
                    case "Date Range":
                        fieldWorkOrderWindowType = FieldWorkOrderWindowType.DateRange;
                        break;
                    case "Ready":
                        fieldWorkOrderWindowType = FieldWorkOrderWindowType.Ready;
                        break;
                    case "Before End Date":
                        fieldWorkOrderWindowType = FieldWorkOrderWindowType.BeforeEndDate;
                        break;
                    case "After Start Date":
                        fieldWorkOrderWindowType = FieldWorkOrderWindowType.AfterStartDate;
                        break;
                }

                if (fieldWorkOrder != null)
                {
                    // Same reload-then-compare step as the other saving setters. Save runs only
                    // when SetWindowType returns true, and it is tagged with this screen's
                    // SourceScreen.
                    fieldWorkOrder.Reload();
                    bool changed = fieldWorkOrder.SetWindowType(fieldWorkOrderWindowType);
                    if (changed)
                        fieldWorkOrder.Save(SourceScreen);
                }

                // The refresh reads the window back from fieldWorkOrder, so this setter expects
                // SetApp to have run.
                RefreshWorkOrderWindows();                
            }
        }
        /// <summary>
        /// Copies the order's stored window into the view. The date setters store WindowStart and
        /// WindowEnd as universal time, so both are converted to local time for display, and the
        /// stored type becomes the label. It writes the backing fields rather than the properties,
        /// because those setters would save again and call back into this method. The final
        /// notifications also cover the two visibility properties, which are derived from the
        /// label.
        /// </summary>
        void RefreshWorkOrderWindows()
        {
            selectedFromDate = fieldWorkOrder.WindowStart.ToLocalTime();
            selectedToDate = fieldWorkOrder.WindowEnd.ToLocalTime();

            switch (fieldWorkOrder.FieldWorkOrderWindowType)
            {
                // Unknown has no label of its own and is shown as "Date Range", so both dates become
                // visible.
                case FieldWorkOrderWindowType.Unknown:
                    windowType = "Date Range";
                    break;
                case FieldWorkOrderWindowType.Ready:
                    windowType = "Ready";
                    break;
                case FieldWorkOrderWindowType.BeforeEndDate:
                    windowType = "Before End Date";
                    break;
                case FieldWorkOrderWindowType.AfterStartDate:
                    windowType = "After Start Date";
                    break;
                case FieldWorkOrderWindowType.DateRange:
                    windowType = "Date Range";
                    break;
            }
            RaisePropertyChanged("WindowType");
            
            RaisePropertyChanged("SelectedFromDate");
            RaisePropertyChanged("SelectedToDate");
            RaisePropertyChanged("SelectedFromDateVisible");
            RaisePropertyChanged("SelectedToDateVisible"); 
        }

        /// <summary>
        /// The picked local date is converted to universal time before it is compared with
        /// WindowStart. If it differs, the order is saved and RefreshWorkOrderWindows reads the
        /// value back as local time. If it is unchanged, nothing is saved and no refresh happens.
        /// </summary>
        public DateTime SelectedFromDate
        {
            get { return selectedFromDate; }
            set
            {
                selectedFromDate = value;
                RaisePropertyChanged("SelectedFromDate");

                //  Save the date to the database
                if (fieldWorkOrder != null)
                {
                    fieldWorkOrder.Reload();
                    DateTime tmp = selectedFromDate.ToUniversalTime();
                    if (fieldWorkOrder.WindowStart != tmp)
                    {
                        fieldWorkOrder.WindowStart = tmp;
                        fieldWorkOrder.Save(SourceScreen);
                        RefreshWorkOrderWindows();
                    }
                }
            }
        }
        /// <summary>
        /// The start date shows only for window types that have a start, "Date Range" and "After
        /// Start Date". With "Ready" neither date shows, and with "Before End Date" only the end
        /// date shows.
        /// </summary>
        public bool SelectedFromDateVisible
        {
            get
            {
                return windowType == "Date Range" || windowType == "After Start Date";
            }
        }
        /// <summary>
        /// Mirrors SelectedFromDate for the end of the window: it compares the universal-time value
        /// with WindowEnd, saves on a difference, then refreshes.
        /// </summary>
        public DateTime SelectedToDate
        {
            get { return selectedToDate; }
            set
            {
                selectedToDate = value;
                RaisePropertyChanged("SelectedToDate");

                // Save the date to the database
                if (fieldWorkOrder != null)
                {
                    fieldWorkOrder.Reload();
                    DateTime tmp = selectedToDate.ToUniversalTime();
                    if (fieldWorkOrder.WindowEnd != tmp)
                    {
                        fieldWorkOrder.WindowEnd = tmp;
                        fieldWorkOrder.Save(SourceScreen);
                        RefreshWorkOrderWindows();
                    }
                }
            }
        }
        /// <summary>
        /// The end date shows for "Date Range" and "Before End Date". Together with
        /// SelectedFromDateVisible, "Date Range" is the only label that shows both pickers.
        /// </summary>
        public bool SelectedToDateVisible
        {
            get
            {
                return windowType == "Date Range" || windowType == "Before End Date";
            }
        }
        /// <summary>
        /// Free text stored in the order's Window field. It is separate from WindowType and the two
        /// dates, and it does not trigger RefreshWorkOrderWindows.
        /// </summary>
        public string WindowDescription
        {
            get { return windowDescription; }
            set
            {
                windowDescription = value;
                RaisePropertyChanged("WindowDescription");

                // save
                if (fieldWorkOrder != null)
                {
                    fieldWorkOrder.Reload();
                    if (fieldWorkOrder.Window != windowDescription)
                    {
                        fieldWorkOrder.Window = windowDescription;
                        fieldWorkOrder.Save(SourceScreen);
                    }
                }
            }
        }
        /// <summary>
        /// The status is display state only and is never saved here; LoadFieldWorkOrder sets it
        /// from FieldWorkOrder_Manager.StatusString2. Setting it raises the four derived
        /// properties, because they are computed from the same string and have no setters of their
        /// own.
        /// </summary>
        public string JobStatus
        {
            get { return jobStatus; }
            set
            {
                jobStatus = value;
                RaisePropertyChanged("JobStatus");

                RaisePropertyChanged("JobIsCompleted");
                RaisePropertyChanged("JobIsPartlyCompleted");
                RaisePropertyChanged("JobIsOpen");
                RaisePropertyChanged("JobIsEditable");
            }
        }
        /// <summary>
        /// Each status flag is an exact, case-sensitive comparison with the status text. For
        /// example, a status of "Completed With Changes" makes JobIsCompleted false.
        /// </summary>
        public bool JobIsCompleted
        {
            get { return (jobStatus == "Completed"); }
        }
        public bool JobIsOpen
        {
            get { return (jobStatus == "Open"); }
        }
        public bool JobIsPartlyCompleted
        {
            get { return (jobStatus == "Partly Complete"); }
        }

        /// <summary>
        /// True for a consultant or farmer on this farm while the status is not exactly
        /// "Completed". A farmer viewing an "Open" job gets true. Any viewer of a "Completed" job
        /// gets false, and so does a viewer who is neither role.
        /// </summary>
        public bool JobIsEditable
        {
            get
            {
                return (JobIsCompleted != true && IsConsultantOrFarmer);
            }
        }

        /// <summary>
        /// Acres is kept as text for the text box and parsed with double.TryParse, which uses the
        /// current culture. "12.5" is saved as 12.5 when it differs from the stored acres. Text
        /// that fails to parse, such as "abc", stays on screen but is not saved.
        /// </summary>
        public string Acres
        {
            get { return acres; }
            set
            {
                acres = value;
                RaisePropertyChanged("Acres");

                // Save
                if (fieldWorkOrder != null)
                {
                    fieldWorkOrder.Reload();
                    double tmp = 0;
                    // tmp stays 0 when parsing fails, but parsed is false, so that 0 is never
                    // written.
                    bool parsed = double.TryParse(acres, out tmp);
                    if (parsed && fieldWorkOrder.Acres != tmp)
                    {
                        fieldWorkOrder.Acres = tmp;
                        fieldWorkOrder.Save(SourceScreen);
                    }
                }
            }
        }
        /// <summary>
        /// Shows the crop planting's total acres next to the order's own Acres and is set only in
        /// LoadFieldWorkOrder. It is formatted with "0.#", so 160.0 shows "160" and 80.46 shows
        /// "80.5".
        /// </summary>
        public string TotalAcres
        {
            get { return totalAcres; }
            set
            {
                totalAcres = value;
                RaisePropertyChanged("TotalAcres");

                // do not save
            }
        }
        /// <summary>
        /// Saves the order's own Notes text. This is separate from NotesList, which holds the Note
        /// rows attached to the order.
        /// </summary>
        public string Notes
        {
            get { return notes; }
            set
            {
                notes = value;
                RaisePropertyChanged("Notes");

                // Save
                if (fieldWorkOrder != null)
                {
                    fieldWorkOrder.Reload();
                    if (fieldWorkOrder.Notes != notes)
                    {
                        fieldWorkOrder.Notes = notes;
                        fieldWorkOrder.Save(SourceScreen);
                    }
                }
            }
        }
        /// <summary>
        /// Stored as the order's PriorityString. ChoosePriorityCommand sets it from the Priorities
        /// list. LoadFieldWorkOrder also sets it through this setter, where the comparison normally
        /// finds no change because the value came from the order.
        /// </summary>
        public string Priority
        {
            get { return priority; }
            set
            {
                priority = value;
                RaisePropertyChanged("Priority");

                // Save
                if (fieldWorkOrder != null)
                {
                    fieldWorkOrder.Reload();
                    if (fieldWorkOrder.PriorityString != priority)
                    {
                        fieldWorkOrder.PriorityString = priority;
                        fieldWorkOrder.Save(SourceScreen);
                    }
                }
            }
        }

        /// <summary>
        /// The seeding and fertilizer flags also raise IsSeedOrFertilizerJob, which is computed
        /// from both of them.
        /// </summary>
        public bool IsSeedingJob
        {
            get { return isSeedingJob; }
            set
            {
                isSeedingJob = value;
                RaisePropertyChanged("IsSeedingJob");
                RaisePropertyChanged("IsSeedOrFertilizerJob");
            }
        }
        public bool IsFertilizerJob
        {
            get { return isFertilizerJob; }
            set
            {
                isFertilizerJob = value;
                RaisePropertyChanged("IsFertilizerJob");
                RaisePropertyChanged("IsSeedOrFertilizerJob");
            }
        }
        public bool IsFieldWorkJob
        {
            get { return isFieldWorkJob; }
            set
            {
                isFieldWorkJob = value;
                RaisePropertyChanged("IsFieldWorkJob");
            }
        }
        public bool IsVariableRateJob
        {
            get { return isVariableRateJob; }
            set
            {
                isVariableRateJob = value;
                RaisePropertyChanged("IsVariableRateJob");
            }
        }
        public bool IsSprayJob
        {
            get { return isSprayJob; }
            set
            {
                isSprayJob = value;
                RaisePropertyChanged("IsSprayJob");
            }
        }
        public bool IsHarvestJob
        {
            get { return isHarvestJob; }
            set
            {
                isHarvestJob = value;
                RaisePropertyChanged("IsHarvestJob");
            }
        }
        public bool IsSoilTestJob
        {
            get { return isSoilTestJob; }
            set
            {
                isSoilTestJob = value;
                RaisePropertyChanged("IsSoilTestJob");
            }
        }
        public bool IsScoutingJob
        {
            get { return isScoutingJob; }
            set
            {
                isScoutingJob = value;
                RaisePropertyChanged("IsScoutingJob");
            }
        }
        public bool IsMappingJob
        {
            get { return isMappingJob; }
            set
            {
                isMappingJob = value;
                RaisePropertyChanged("IsMappingJob");
            }
        }
        public bool IsReportingJob
        {
            get { return isReportingJob; }
            set
            {
                isReportingJob = value;
                RaisePropertyChanged("IsReportingJob");
            }
        }
        /// <summary>
        /// ShowJobPlan and IsSelected together mark the job plan tab as the active one.
        /// JobPlanTabPressedCommand sets both true, and SelectFieldOperationViewModel sets both
        /// false.
        /// </summary>
        public bool ShowJobPlan
        {
            get { return showJobPlan; }
            set
            {
                showJobPlan = value;
                RaisePropertyChanged("ShowJobPlan");
            }
        }

        public bool IsSeedOrFertilizerJob
        {
            get { return (isSeedingJob || isFertilizerJob); }
        }
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Reloads, compares and saves like the text setters, but calls Save() without
        /// SourceScreen. It reads fieldWorkOrder directly, so it expects SetApp to have run before
        /// the binding sets it.
        /// </summary>
        public bool ApprovedByConsultant
        {
            get { return approvedByConsultant; }
            set
            {
                approvedByConsultant = value;
                RaisePropertyChanged("ApprovedByConsultant");

                // Save
                fieldWorkOrder.Reload();
                if (fieldWorkOrder.ApprovedByConsultant != approvedByConsultant)
                {
                    fieldWorkOrder.ApprovedByConsultant = approvedByConsultant;
                    fieldWorkOrder.Save();
                }
            }
        }
        /// <summary>
        /// Checking the box asks for confirmation, but only when the stored value is false.
        /// Answering No resets the field to false and raises the change again, leaving the order
        /// untouched. Clearing the box saves at once without asking.
        /// </summary>
        public bool CancelledByConsultant
        {
            get { return cancelledByConsultant; }
            set
            {
                cancelledByConsultant = value;
                RaisePropertyChanged("CancelledByConsultant");

                // Save
                fieldWorkOrder.Reload();
                if (fieldWorkOrder.CancelledByConsultant != cancelledByConsultant)
                {
                    if (cancelledByConsultant == true)
                    {
                        var result = MessageBox.Show("Are you sure you want to cancel this job?", "Confirm Cancellation?", MessageBoxButton.YesNo);
                        if (result == MessageBoxResult.Yes)
                        {
                            fieldWorkOrder.CancelledByConsultant = cancelledByConsultant;
                            fieldWorkOrder.Save();
                        }
                        else
                        {
                            // Raising again after the reset is needed because the view already
                            // received the true value from the first notification in this setter.
                            cancelledByConsultant = false;
                            RaisePropertyChanged("CancelledByConsultant");
                        }
                    }
                    else
                    {
                        fieldWorkOrder.CancelledByConsultant = cancelledByConsultant;
                        fieldWorkOrder.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Same reload, compare and save steps as ApprovedByConsultant, applied to the farmer's
        /// approval.
        /// </summary>
        public bool ApprovedByFarmer
        {
            get { return approvedByFarmer; }
            set
            {
                approvedByFarmer = value;
                RaisePropertyChanged("ApprovedByFarmer");

                // Save
                fieldWorkOrder.Reload();
                if (fieldWorkOrder.ApprovedByFarmer != approvedByFarmer)
                {
                    fieldWorkOrder.ApprovedByFarmer = approvedByFarmer;
                    fieldWorkOrder.Save();
                }
            }
        }
        /// <summary>
        /// Same confirmation flow as CancelledByConsultant, applied to the farmer's cancellation
        /// flag.
        /// </summary>
        public bool CancelledByFarmer
        {
            get { return cancelledByFarmer; }
            set
            {
                cancelledByFarmer = value;
                RaisePropertyChanged("CancelledByFarmer");

                // Save
                fieldWorkOrder.Reload();
                if (fieldWorkOrder.CancelledByFarmer != cancelledByFarmer)
                {
                    if (cancelledByFarmer == true)
                    {
                        var result = MessageBox.Show("Are you sure you want to cancel this job?", "Confirm Cancellation?", MessageBoxButton.YesNo);
                        if (result == MessageBoxResult.Yes)
                        {
                            fieldWorkOrder.CancelledByFarmer = cancelledByFarmer;
                            fieldWorkOrder.Save();
                        }
                        else
                        {
                            cancelledByFarmer = false;
                            RaisePropertyChanged("CancelledByFarmer");
                        }
                    }
                    else
                    {
                        fieldWorkOrder.CancelledByFarmer = cancelledByFarmer;
                        fieldWorkOrder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// The role flags come from farmContact in LoadFieldWorkOrder. Each one raises
        /// IsConsultantOrFarmer and JobIsEditable, because both are computed from these flags.
        /// </summary>
        public bool IsConsultant
        {
            get { return isConsultant; }
            set
            {
                isConsultant = value;
                RaisePropertyChanged("IsConsultant");
                RaisePropertyChanged("IsConsultantOrFarmer");
                RaisePropertyChanged("JobIsEditable");
            }
        }
        public bool IsFarmer
        {
            get { return isFarmer; }
            set
            {
                isFarmer = value;
                RaisePropertyChanged("IsFarmer");
                RaisePropertyChanged("IsConsultantOrFarmer");
                RaisePropertyChanged("JobIsEditable");
            }
        }
        public bool IsConsultantOrFarmer
        {
            get { return isFarmer || isConsultant; }
        }

        /// <summary>
        /// Refilled from FieldWorkOrder_Manager.StandardPriorities for this order each time
        /// LoadFieldWorkOrder runs.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextViewModel> Priorities { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();

        /// <summary>
        /// Holds the description of each field work type in the database, filled by
        /// GetFieldWorkTypes.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextViewModel> FieldWorkTypes { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();
        /// <summary>
        /// The chosen type is stored on the first FieldWorkOrderFieldWork row returned for this
        /// order, and that row is saved, not the order. When the order has no such row, the text
        /// changes on screen but nothing is saved. GetFieldWorkOrderFieldWorks reads the value back
        /// from the same first row.
        /// </summary>
        public string FieldWorkType
        {
            get { return fieldWorkType; }
            set
            {
                fieldWorkType = value;
                RaisePropertyChanged("FieldWorkType");

                if (fieldWorkOrder != null)
                {
                    List<FieldWorkOrderFieldWork> fieldWorkOrderFieldWorks = CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderFieldWork(fieldWorkOrder);
                    if (fieldWorkOrderFieldWorks.Count() > 0)
                    {
                        FieldWorkOrderFieldWork fieldWorkOrderFieldWork = fieldWorkOrderFieldWorks[0];
                        string tmp = fieldWorkType;
                        if (fieldWorkOrderFieldWork.FieldWorkType != tmp)
                        {
                            fieldWorkOrderFieldWork.FieldWorkType = tmp;
                            fieldWorkOrderFieldWork.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the dependencies are stored here, plus a fresh SourceScreen that tags this screen's
        /// saves. No data is loaded; SetApp must be called with an order before the screen is used.
        /// </summary>
        public FieldWorkOrder_View_ViewModel(
            IServiceProvider serviceProvider,
            VariableRatePrescriptionWPFView_TabNavigator variableRatePrescriptionWPFViewTabNavigator,
            WeedObservationEditor2_View_Tab_Navigator weedObservationEditor2ViewTabNavigator,
            ClientDeviceUser clientDeviceUser)
        {
            _variableRatePrescriptionWPFViewTabNavigator = variableRatePrescriptionWPFViewTabNavigator;
            _weedObservationEditor2ViewTabNavigator = weedObservationEditor2ViewTabNavigator;
            _serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
            SourceScreen = Guid.NewGuid();
        }

        /// <summary>
        /// Rebuilds the whole screen from the current order by repeating SetApp with the same app
        /// and order. The completion commands call it after they change the order.
        /// </summary>
        public void Reload()
        {
            SetApp(App, fieldWorkOrder);
        }
        /// <summary>
        /// Stores the app and the order, resolves the viewer's farm contact, then loads the header
        /// before the child lists. The order of calls matters: LoadFieldWorkOrder sets farm, _field
        /// and IsScoutingJob, which GetFieldOperations, GetFieldWorkOrderBlends and
        /// GetWeedObservations read. dbinfo is set first, for GetFieldWorkTypes. The order passed
        /// in must not be null, since its DBInfo is read at once.
        /// </summary>
        public void SetApp(CropRecordsApp app, CropRecordsClientDB.FieldWorkOrder fieldWorkOrder)
        {
            App = app;
            dbinfo = fieldWorkOrder.DBInfo;

            this.fieldWorkOrder = fieldWorkOrder;
            // The property pattern leaves farmContact null when the planting or its farm is
            // missing, instead of throwing. Otherwise the viewer's contact is looked up on that
            // farm.
            farmContact = fieldWorkOrder?.CropPlanting?.Farm is { } farm ? Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact) : null;
            LoadFieldWorkOrder();
            GetFieldOperations();
            GetFieldWorkOrderProducts();
            GetFieldWorkOrderFertilizers();
            GetFieldWorkOrderBlends();
            GetFieldWorkOrderSeedRates();
            GetFieldWorkOrderVariableRatePrescriptions();
            GetWeedObservations();
            GetFieldWorkOrderFieldWorks();
            GetFieldWorkTypes();
        }
        /// <summary>
        /// Fills every header property from the order and its crop planting. Values whose setters
        /// save (acres, notes, window text, approvals and cancellations) are written to their
        /// backing fields, with a change notification, so that loading them does not call the save
        /// logic. Display-only values go through their setters. It ends by rebuilding the notes and
        /// job status lists, and it is also rerun on its own when another screen updates the order.
        /// </summary>
        void LoadFieldWorkOrder()
        {
            // Job Information
            CropRecordsClientDB.CropPlanting cropPlanting = fieldWorkOrder.CropPlanting;

            // farm and _field are kept for the child loaders and add commands that run after this
            // method.
            farm = cropPlanting.Farm;
            FarmName = farm.FarmName;

            _field = fieldWorkOrder.CropPlanting.Field;
            FieldName = _field.FieldName;

            CropName = cropPlanting.CropsAndVarietiesPlantedString();

            TotalAcres = cropPlanting.Acres.ToString("0.#");

            // The type chain takes the first flag that is true. An order flagged as both seeding
            // and fertilizer is labelled "Seeding Job" and "Seeded", and an order with none of
            // these flags keeps empty text. The separate Is...Job flags set further down can still
            // show both types.
            fieldWorkOrderType = "";
            operationName = "";
            if (fieldWorkOrder.IsSeedWorkOrder)
            {
                fieldWorkOrderType = "Seeding Job";
                operationName = "Seeded";
            }
            else if (fieldWorkOrder.IsFertilizerWorkOrder)
            {
                fieldWorkOrderType = "Fertilizing Job";
                operationName = "Fertilized";
            }
            else if (fieldWorkOrder.IsFieldWorkWorkOrder)
            {
                fieldWorkOrderType = "Field Work Job";
                operationName = "Worked";
            }
            else if (fieldWorkOrder.IsVariableRateWorkOrder)
            {
                fieldWorkOrderType = "Variable Rate Job";
                operationName = "Prescribed";
            }
            else if (fieldWorkOrder.IsSprayWorkOrder)
            {
                fieldWorkOrderType = "Spray Job";
                operationName = "Sprayed";
            }
            else if (fieldWorkOrder.IsHarvestWorkOrder)
            {
                fieldWorkOrderType = "Harvest Job";
                operationName = "Harvested";
            }
            else if (fieldWorkOrder.IsSoilTestWorkOrder)
            {
                fieldWorkOrderType = "Soil Test Job";
                operationName = "Soil Tested";
            }
            else if (fieldWorkOrder.IsWeedObservationWorkOrder)
            {
                fieldWorkOrderType = "Field Scouting Job";
                operationName = "Scouted";
            }
            else if (fieldWorkOrder.IsMappingWorkOrder)
            {
                fieldWorkOrderType = "Mapping Job";
                operationName = "Mapped";
            }
            else if (fieldWorkOrder.IsReportingWorkOrder)
            {
                fieldWorkOrderType = "Reporting Job";
                operationName = "Reported";
            }
            RaisePropertyChanged("FieldWorkOrderType");
            RaisePropertyChanged("OperationName");

            // The tab header joins the type label and the field name with a hyphen, for example
            // "Spray Job-West Quarter". An order with no recognised type gives "-West Quarter".
            HeaderText = $"{fieldWorkOrderType}-{_field.FieldName}";

            CropYear = cropPlanting.CropYear.ToString();

            // The created-by name comes from the order's own FarmContact. It stays empty unless
            // both that farm contact and its contact exist in the database.
            createdBy = "";
            CropRecordsClientDB.FarmContact farmContact = fieldWorkOrder.FarmContact;
            if (farmContact.ExistsInDatabase)
            {
                CropRecordsClientDB.Contact contact = farmContact.Contact;
                if (contact.ExistsInDatabase)
                {
                    createdBy = contact.FullName;
                }
            }
            RaisePropertyChanged("CreatedBy");

            // this.farmContact is the viewer's contact from SetApp, not the local variable above.
            // A null contact gives false for both roles, which also makes JobIsEditable false.
            IsConsultant = this.farmContact?.IsConsultant ?? false;
            IsFarmer = this.farmContact?.IsFarmer ?? false;

            // The stored order date is converted to local time and formatted twice: a long date
            // plus long time for DateCreated, and an abbreviated month, day and four-digit year
            // for DateCreatedShort.
            DateTime WorkOrderDate = fieldWorkOrder.WorkOrderDate.ToLocalTime();
            dateCreated = WorkOrderDate.ToLongDateString() + " " + WorkOrderDate.ToLongTimeString();
            RaisePropertyChanged("DateCreated");

            dateCreatedShort = WorkOrderDate.ToString("MMM d, yyyy");            

            // Written to the backing field with the default ToString format, so this load does not
            // pass through the Acres parse-and-save path.
            acres = fieldWorkOrder.Acres.ToString();
            RaisePropertyChanged("Acres");
            
            notes = fieldWorkOrder.Notes;
            RaisePropertyChanged("Notes");

            // Setting Priority through its setter reloads the order and compares, which normally
            // finds no change. The choice list is then rebuilt from the standard priorities for
            // this order.
            Priority = fieldWorkOrder.PriorityString;
            ViewModelBase_Manager.ClearBindingList(Priorities);
            foreach (string priority in FieldWorkOrder_Manager.StandardPriorities(fieldWorkOrder))
            {
                Priorities.Add(new UnLinkedComboBoxTextViewModel(priority));
            }

            // These go through the setters only to raise notifications, including
            // IsSeedOrFertilizerJob. IsScoutingJob must be set here before GetWeedObservations
            // runs.
            IsSeedingJob = fieldWorkOrder.IsSeedWorkOrder;
            IsFertilizerJob = fieldWorkOrder.IsFertilizerWorkOrder;
            IsFieldWorkJob = fieldWorkOrder.IsFieldWorkWorkOrder;
            IsVariableRateJob = fieldWorkOrder.IsVariableRateWorkOrder;
            IsSprayJob = fieldWorkOrder.IsSprayWorkOrder;
            IsHarvestJob = fieldWorkOrder.IsHarvestWorkOrder;
            IsSoilTestJob = fieldWorkOrder.IsSoilTestWorkOrder;
            IsScoutingJob = fieldWorkOrder.IsWeedObservationWorkOrder;
            IsMappingJob = fieldWorkOrder.IsMappingWorkOrder;
            IsReportingJob = fieldWorkOrder.IsReportingWorkOrder;

            // Set through the property so the status flags and JobIsEditable refresh. IsConsultant
            // and IsFarmer are already set at this point.
            JobStatus = FieldWorkOrder_Manager.StatusString2(fieldWorkOrder);
            
            // Loads the window type and dates after the status. It writes backing fields only, so
            // no save happens.
            RefreshWorkOrderWindows();

            approvedByConsultant = fieldWorkOrder.ApprovedByConsultant;
            RaisePropertyChanged("ApprovedByConsultant");
            
            cancelledByConsultant = fieldWorkOrder.CancelledByConsultant;
            RaisePropertyChanged("CancelledByConsultant");
            
            approvedByFarmer = fieldWorkOrder.ApprovedByFarmer;
            RaisePropertyChanged("ApprovedByFarmer");
            
            cancelledByFarmer = fieldWorkOrder.CancelledByFarmer;
            RaisePropertyChanged("CancelledByFarmer");

            windowDescription = fieldWorkOrder.Window;
            RaisePropertyChanged("WindowDescription");

            GetNotesList();
            GetJobStatusList();
        }
        /// <summary>
        /// Seeding and harvest orders get status wording for their own operation, checked in that
        /// order, so an order flagged both ways gets the seeding choices. Any other type gets Open,
        /// Completed and Completed With Changes.
        /// </summary>
        void GetJobStatusList()
        {
            ViewModelBase_Manager.ClearBindingList(JobStatusList);

            if (fieldWorkOrder.IsSeedWorkOrder)
            {
                JobStatusList.Add(new UnLinkedComboBoxTextViewModel("Un-Seeded"));
                JobStatusList.Add(new UnLinkedComboBoxTextViewModel("Partly Seeded"));
                JobStatusList.Add(new UnLinkedComboBoxTextViewModel("Seeded"));
            }
            else if (fieldWorkOrder.IsHarvestWorkOrder)
            {
                JobStatusList.Add(new UnLinkedComboBoxTextViewModel("Un-Harvested"));
                JobStatusList.Add(new UnLinkedComboBoxTextViewModel("Partly Harvested"));
                JobStatusList.Add(new UnLinkedComboBoxTextViewModel("Harvested"));
            }
            else
            {
                JobStatusList.Add(new UnLinkedComboBoxTextViewModel("Open"));
                JobStatusList.Add(new UnLinkedComboBoxTextViewModel("Completed"));
                JobStatusList.Add(new UnLinkedComboBoxTextViewModel("Completed With Changes"));
            }
        }
        /// <summary>
        /// Builds the field work type choices from dbinfo, keeping only each type's Description, so
        /// FieldWorkType holds description text.
        /// </summary>
        void GetFieldWorkTypes()
        {
            ViewModelBase_Manager.ClearBindingList(FieldWorkTypes);
            List<FieldWorkType> fieldWorkTypes = Common.FieldWorkTypes(dbinfo);
            foreach (FieldWorkType fieldWorkType in fieldWorkTypes)
            {
                FieldWorkTypes.Add(new UnLinkedComboBoxTextViewModel(fieldWorkType.Description));
            }
        }
        /// <summary>
        /// The child loaders share these steps: clear the bound list, fetch this order's rows from
        /// FieldWorkOrder_Manager, wrap each row in a view model set up with the app and device
        /// user, and add them in the order returned.
        /// </summary>
        void GetFieldWorkOrderSeedRates()
        {
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderSeedRates);

            List<FieldWorkOrderSeedRate> fieldWorkOrderSeedRates = FieldWorkOrder_Manager.FieldWorkOrderSeedRates(fieldWorkOrder);
            foreach (FieldWorkOrderSeedRate fieldWorkOrderSeedRate in fieldWorkOrderSeedRates)
            {
                FieldWorkOrderSeedRate_View_ViewModel fieldWorkOrderSeedRateViewModel = new FieldWorkOrderSeedRate_View_ViewModel();
                fieldWorkOrderSeedRateViewModel.SetFieldWorkOrderSeedRate(App, clientDeviceUser, fieldWorkOrderSeedRate);
                FieldWorkOrderSeedRates.Add(fieldWorkOrderSeedRateViewModel);
            }
        }
        /// <summary>
        /// Reads the type from the first field work row, or uses empty text when there is none. It
        /// writes the backing field so that the FieldWorkType setter does not save the value back.
        /// </summary>
        void GetFieldWorkOrderFieldWorks()
        {
            string fieldWorkType = "";
            List<FieldWorkOrderFieldWork> fieldWorkOrderFieldWorks = FieldWorkOrder_Manager.FieldWorkOrderFieldWork(fieldWorkOrder);
            if (fieldWorkOrderFieldWorks.Count > 0)
            {
                FieldWorkOrderFieldWork fieldWorkOrderFieldWork = fieldWorkOrderFieldWorks[0];
                fieldWorkType = fieldWorkOrderFieldWork.FieldWorkType;
            }

            this.fieldWorkType = fieldWorkType;
            RaisePropertyChanged("FieldWorkType");
        }
        /// <summary>
        /// Operation view models are resolved from the service provider and also receive farm,
        /// which LoadFieldWorkOrder must already have set.
        /// </summary>
        void GetFieldOperations()
        {
            ViewModelBase_Manager.ClearBindingList(FieldOperations);

            List<FieldOperation> fieldOperations = FieldWorkOrder_Manager.FieldOperations(fieldWorkOrder);
            foreach (FieldOperation fieldOperation in fieldOperations)
            {                
                FieldOperation_View_ViewModel fieldOperationViewModel = _serviceProvider.GetRequiredService<FieldOperation_View_ViewModel>();
                fieldOperationViewModel.SetFieldOperation(App, clientDeviceUser, fieldOperation, farm);

                FieldOperations.Add(fieldOperationViewModel);
            }
        }
        void GetFieldWorkOrderProducts()
        {
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderProducts);

            List<FieldWorkOrderProduct> fieldWorkOrderProducts = FieldWorkOrder_Manager.FieldWorkOrderProducts(fieldWorkOrder);
            foreach (FieldWorkOrderProduct fieldWorkOrderProduct in fieldWorkOrderProducts)
            {
                FieldWorkOrderProduct_View_ViewModel fieldWorkOrderProductViewModel = new FieldWorkOrderProduct_View_ViewModel();
                fieldWorkOrderProductViewModel.SetFieldWorkOrderProduct(App, clientDeviceUser, fieldWorkOrderProduct);

                FieldWorkOrderProducts.Add(fieldWorkOrderProductViewModel);
            }
        }
        /// <summary>
        /// Fertilizer view models also receive this screen's TabbedView. Blends, notes and the
        /// items added later by the event handlers get it too.
        /// </summary>
        void GetFieldWorkOrderFertilizers()
        {
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderFertilizers);
            List<FieldWorkOrderFertilizer> fieldWorkOrderFertilizers = FieldWorkOrder_Manager.FieldWorkOrderFertilizers(fieldWorkOrder);
            foreach (FieldWorkOrderFertilizer fertilizer in fieldWorkOrderFertilizers)
            {
                FieldWorkOrderFertilizer_View_ViewModel fieldWorkOrderFertilizerViewModel = new FieldWorkOrderFertilizer_View_ViewModel();
                fieldWorkOrderFertilizerViewModel.SetFieldWorkOrderFertilizer(App, clientDeviceUser, fertilizer);
                fieldWorkOrderFertilizerViewModel.TabbedView = TabbedView;
                FieldWorkOrderFertilizers.Add(fieldWorkOrderFertilizerViewModel);
            }
        }
        /// <summary>
        /// Blend view models also need farm, so this loader must run after LoadFieldWorkOrder.
        /// </summary>
        void GetFieldWorkOrderBlends()
        {
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderBlends);
            List<FieldWorkOrderBlend> fieldWorkOrderBlends = FieldWorkOrder_Manager.FieldWorkOrderBlends(fieldWorkOrder);
            foreach (FieldWorkOrderBlend blend in fieldWorkOrderBlends)
            {
                FieldWorkOrderBlend_View_ViewModel fieldWorkOrderBlendViewModel = new FieldWorkOrderBlend_View_ViewModel();
                fieldWorkOrderBlendViewModel.SetFieldWorkOrderBlend(App, clientDeviceUser, blend, farm);
                fieldWorkOrderBlendViewModel.TabbedView = TabbedView;
                FieldWorkOrderBlends.Add(fieldWorkOrderBlendViewModel);
            }
        }
        /// <summary>
        /// Prescriptions are listed whatever the order's type, unlike weed observations.
        /// </summary>
        void GetFieldWorkOrderVariableRatePrescriptions()
        {
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderVariableRatePrescriptions);
            List<VariableRatePrescription> variableRatePrescriptions = FieldWorkOrder_Manager.VariableRatePrescriptions(fieldWorkOrder);
            foreach (VariableRatePrescription variableRatePrescription in variableRatePrescriptions)
            {
                FieldWorkOrderVariableRatePrescription_View_ViewModel editor = _serviceProvider.GetRequiredService<FieldWorkOrderVariableRatePrescription_View_ViewModel>();

                editor.SetFieldWorkOrderVariableRatePrescription(App, clientDeviceUser, variableRatePrescription);
                FieldWorkOrderVariableRatePrescriptions.Add(editor);
            }
        }
        /// <summary>
        /// Weed observations are loaded only when LoadFieldWorkOrder set IsScoutingJob. For any
        /// other type the list is left empty.
        /// </summary>
        void GetWeedObservations()
        {
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderWeedObservations);

            if (IsScoutingJob)
            {
                List<WeedObservation> weedObservations = FieldWorkOrder_Manager.WeedObservations(fieldWorkOrder);
                foreach (WeedObservation weedObservation in weedObservations)
                {
                    FieldWorkOrderWeedObservation_View_ViewModel editor = _serviceProvider.GetRequiredService<FieldWorkOrderWeedObservation_View_ViewModel>();
                    editor.SetWeedObservation(App, clientDeviceUser, farm, _field, weedObservation);
                    
                    FieldWorkOrderWeedObservations.Add(editor);
                }
            }
        }

        /// <summary>
        /// Called from LoadFieldWorkOrder, so the notes are reloaded whenever the header is,
        /// including after another screen updates the order.
        /// </summary>
        void GetNotesList()
        {
            ViewModelBase_Manager.ClearBindingList(NotesList);
            foreach (CropRecordsClientDB.Note note in FieldWorkOrder_Manager.NotesList(fieldWorkOrder)) 
            {
                FieldWorkOrder_Note_ViewModel noteViewModel = _serviceProvider.GetRequiredService<FieldWorkOrder_Note_ViewModel>();
                noteViewModel.SetNote(App, note);
                noteViewModel.TabbedView = TabbedView;
                NotesList.Add(noteViewModel);
            }
        }

        /// <summary>
        /// Registers one handler per event kind on the app's notification source. WeakEventManager
        /// holds the handlers weakly, so the source does not keep this view model alive. The
        /// SubscribedToEvents check avoids adding the same handlers twice, and App must already be
        /// set by SetApp.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                // Each registration pairs an event name with the handler below that filters on
                // this order's id.
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrderFertilizer_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrderFertilizer_Event", On_FieldWorkOrderFertilizer_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrderProduct_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrderProduct_Event", On_FieldWorkOrderProduct_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrder_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrderBlend_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrderBlend_Event", On_FieldWorkOrderBlend_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrderSeedRate_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrderSeedRate_Event", On_FieldWorkOrderSeedRate_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, VariableRatePrescription_EventArgs>.AddHandler(App.crNotificationSource, "VariableRatePrescription_Event", On_VariableRatePrescription_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, WeedObservation_EventArgs>.AddHandler(App.crNotificationSource, "WeedObservation_Event", On_WeedObservation_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, Note_EventArgs>.AddHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldOperation_EventArgs>.AddHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the same handlers, with matching names and argument types, only when
        /// SubscribedToEvents is true.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrderFertilizer_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrderFertilizer_Event", On_FieldWorkOrderFertilizer_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrderProduct_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrderProduct_Event", On_FieldWorkOrderProduct_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrder_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrderBlend_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrderBlend_Event", On_FieldWorkOrderBlend_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldWorkOrderSeedRate_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrderSeedRate_Event", On_FieldWorkOrderSeedRate_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, VariableRatePrescription_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRatePrescription_Event", On_VariableRatePrescription_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, WeedObservation_EventArgs>.RemoveHandler(App.crNotificationSource, "WeedObservation_Event", On_WeedObservation_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, Note_EventArgs>.RemoveHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, FieldOperation_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Acts only on fertilizer rows that belong to this order. A Create loads the row by id and
        /// adds a view model only if the row exists. Update refreshes, and Destroy removes, the
        /// list entries whose id matches, through ViewModelBase_Manager.
        /// </summary>
        public void On_FieldWorkOrderFertilizer_Event(object Source, FieldWorkOrderFertilizer_EventArgs args)
        {
            if (args.FieldWorkOrderID == fieldWorkOrder.FieldWorkOrderID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    CropRecordsClientDB.FieldWorkOrderFertilizer fieldWorkOrderFertilizer = new CropRecordsClientDB.FieldWorkOrderFertilizer(fieldWorkOrder.DBInfo, args.FieldWorkOrderFertilizerID);
                    if (fieldWorkOrderFertilizer.ExistsInDatabase)
                    {
                        FieldWorkOrderFertilizer_View_ViewModel viewModel = new FieldWorkOrderFertilizer_View_ViewModel();
                        viewModel.SetFieldWorkOrderFertilizer(App, clientDeviceUser, fieldWorkOrderFertilizer);
                        viewModel.TabbedView = TabbedView;
                        FieldWorkOrderFertilizers.Add(viewModel);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(FieldWorkOrderFertilizers, args.FieldWorkOrderFertilizerID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(FieldWorkOrderFertilizers, args.FieldWorkOrderFertilizerID);
                }
            }            
        }

        /// <summary>
        /// Unlike the fertilizer handler, only Create is limited to this order. An update that
        /// names a different order still removes the prescription here, so a prescription whose
        /// FieldWorkOrderID is changed elsewhere, as AddExistingVariableRatePrescriptionCommand
        /// does, drops out of the list it came from.
        /// </summary>
        public void On_VariableRatePrescription_Event(object Source, VariableRatePrescription_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                if (args.FieldWorkOrderID == fieldWorkOrder.FieldWorkOrderID)
                {
                    CropRecordsClientDB.VariableRatePrescription obj = new CropRecordsClientDB.VariableRatePrescription(fieldWorkOrder.DBInfo, args.VariableRatePrescriptionID);
                    if (obj.ExistsInDatabase)
                    {
                        FieldWorkOrderVariableRatePrescription_View_ViewModel viewModel = _serviceProvider.GetRequiredService<FieldWorkOrderVariableRatePrescription_View_ViewModel>();
                        viewModel.TabbedView = TabbedView;
                        viewModel.SetFieldWorkOrderVariableRatePrescription(App, clientDeviceUser, obj);
                        FieldWorkOrderVariableRatePrescriptions.Add(viewModel);
                    }
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                if (args.FieldWorkOrderID != fieldWorkOrder.FieldWorkOrderID)
                {
                    //might have been moved off
                    ViewModelBase_Manager.RemoveMatchingItems(FieldWorkOrderVariableRatePrescriptions, args.VariableRatePrescriptionID);
                }
                else
                {
                    //we may have this in our viewmodels
                    ViewModelBase_Manager.RefreshMatchingItems(FieldWorkOrderVariableRatePrescriptions, args.VariableRatePrescriptionID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                //remove it in case its in here
                ViewModelBase_Manager.RemoveMatchingItems(FieldWorkOrderVariableRatePrescriptions, args.VariableRatePrescriptionID);
            }
        }

        /// <summary>
        /// Same create, update and destroy handling as for fertilizers, with farm passed to each
        /// new blend view model.
        /// </summary>
        public void On_FieldWorkOrderBlend_Event(object Source, FieldWorkOrderBlend_EventArgs args)
        {
            if (args.FieldWorkOrderID == fieldWorkOrder.FieldWorkOrderID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    CropRecordsClientDB.FieldWorkOrderBlend fieldWorkOrderBlend = new CropRecordsClientDB.FieldWorkOrderBlend(fieldWorkOrder.DBInfo, args.FieldWorkOrderBlendID);
                    if (fieldWorkOrderBlend.ExistsInDatabase)
                    {
                        FieldWorkOrderBlend_View_ViewModel viewModel = new FieldWorkOrderBlend_View_ViewModel();
                        viewModel.SetFieldWorkOrderBlend(App, clientDeviceUser, fieldWorkOrderBlend, farm);
                        viewModel.TabbedView = TabbedView;
                        FieldWorkOrderBlends.Add(viewModel);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(FieldWorkOrderBlends, args.FieldWorkOrderBlendID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(FieldWorkOrderBlends, args.FieldWorkOrderBlendID);
                }
            }
        }

        /// <summary>
        /// Same create, update and destroy handling, applied to seed rates on this order.
        /// </summary>
        public void On_FieldWorkOrderSeedRate_Event(object Source, FieldWorkOrderSeedRate_EventArgs args)
        {
            if (args.FieldWorkOrderID == fieldWorkOrder.FieldWorkOrderID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    CropRecordsClientDB.FieldWorkOrderSeedRate fieldWorkOrdeSeedRate = new CropRecordsClientDB.FieldWorkOrderSeedRate(fieldWorkOrder.DBInfo, args.FieldWorkOrderSeedRateID);
                    if (fieldWorkOrdeSeedRate.ExistsInDatabase)
                    {
                        FieldWorkOrderSeedRate_View_ViewModel viewModel = new FieldWorkOrderSeedRate_View_ViewModel();
                        viewModel.SetFieldWorkOrderSeedRate(App, clientDeviceUser, fieldWorkOrdeSeedRate);
                        viewModel.TabbedView = TabbedView;
                        FieldWorkOrderSeedRates.Add(viewModel);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(FieldWorkOrderSeedRates, args.FieldWorkOrderSeedRateID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(FieldWorkOrderSeedRates, args.FieldWorkOrderSeedRateID);
                }
            }
        }

        /// <summary>
        /// Same handling for products. New product view models get no TabbedView, matching
        /// GetFieldWorkOrderProducts.
        /// </summary>
        public void On_FieldWorkOrderProduct_Event(object Source, FieldWorkOrderProduct_EventArgs args)
        {
            if (args.FieldWorkOrderID == fieldWorkOrder.FieldWorkOrderID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    CropRecordsClientDB.FieldWorkOrderProduct fieldWorkOrderProduct = new CropRecordsClientDB.FieldWorkOrderProduct(fieldWorkOrder.DBInfo, args.FieldWorkOrderProductID);
                    if (fieldWorkOrderProduct.ExistsInDatabase)
                    {
                        FieldWorkOrderProduct_View_ViewModel viewModel = new FieldWorkOrderProduct_View_ViewModel();
                        viewModel.SetFieldWorkOrderProduct(App, clientDeviceUser, fieldWorkOrderProduct);
                        FieldWorkOrderProducts.Add(viewModel);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(FieldWorkOrderProducts, args.FieldWorkOrderProductID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(FieldWorkOrderProducts, args.FieldWorkOrderProductID);
                }
            }
        }
        /// <summary>
        /// Only updates and destroys of this order do anything. An update tagged with another
        /// screen's SourceScreen reloads the order and reruns LoadFieldWorkOrder, which refreshes
        /// the header and notes but not the other child lists. Updates tagged with this screen's
        /// SourceScreen are skipped, since its setters already hold the new value. A destroy closes
        /// the tab.
        /// </summary>
        public void On_FieldWorkOrder_Event(object Source, FieldWorkOrder_EventArgs args)
        {
            if (args.FieldWorkOrderID == fieldWorkOrder.FieldWorkOrderID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {                    
                    // Without this check, every save from this screen's own setters would reload
                    // the whole header.
                    if (args.SourceScreen != SourceScreen)
                    {
                        fieldWorkOrder.Reload();
                        LoadFieldWorkOrder();                        
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    CloseTab();
                }
            }
        }
        public void On_FieldOperation_Event(object Source, FieldOperation_EventArgs args)
        {
            if (args.FieldWorkOrderID == fieldWorkOrder.FieldWorkOrderID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    FieldOperation fieldOperation = new FieldOperation(dbinfo, args.FieldOperationID);
                    if (fieldOperation.ExistsInDatabase)
                    {
                        FieldOperation_View_ViewModel viewModel = _serviceProvider.GetRequiredService<FieldOperation_View_ViewModel>();
                        viewModel.SetFieldOperation(App, clientDeviceUser, fieldOperation, farm);

                        FieldOperations.Add(viewModel);
                        // A newly created operation is selected at once, which hides the job plan
                        // and marks only the new tab as selected.
                        SelectFieldOperationViewModel(viewModel);                       
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(FieldOperations, args.FieldOperationID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(FieldOperations, args.FieldOperationID);
                }
            }
        }
        /// <summary>
        /// Weed observations link to the order through their FieldOperationID, which
        /// AddNewWeedObservationCommand sets to the order's id, so that is the value compared here.
        /// As with prescriptions, an update that points elsewhere removes the entry, and a destroy
        /// removes it whatever the link.
        /// </summary>
        public void On_WeedObservation_Event(object Source, WeedObservation_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                if (args.FieldOperationID == fieldWorkOrder.FieldWorkOrderID)
                {
                    CropRecordsClientDB.WeedObservation obj = new CropRecordsClientDB.WeedObservation(fieldWorkOrder.DBInfo, args.WeedObservationID);
                    if (obj.ExistsInDatabase)
                    {
                        FieldWorkOrderWeedObservation_View_ViewModel editor = _serviceProvider.GetRequiredService<FieldWorkOrderWeedObservation_View_ViewModel>();
                        editor.TabbedView = TabbedView;
                        editor.SetWeedObservation(App, clientDeviceUser, farm, _field, obj);
                        FieldWorkOrderWeedObservations.Add(editor);
                    }
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                if (args.FieldOperationID != fieldWorkOrder.FieldWorkOrderID)
                {
                    //might have been moved off
                    ViewModelBase_Manager.RemoveMatchingItems(FieldWorkOrderWeedObservations, args.WeedObservationID);
                }
                else
                {
                    //we may have this in our viewmodels
                    ViewModelBase_Manager.RefreshMatchingItems(FieldWorkOrderWeedObservations, args.WeedObservationID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                //remove it in case its in here
                ViewModelBase_Manager.RemoveMatchingItems(FieldWorkOrderWeedObservations, args.WeedObservationID);
            }
        }
        /// <summary>
        /// Notes belong to the order through ParentRowID, the value AddNewCommentCommand sets.
        /// Matching create, update and destroy events keep NotesList in step.
        /// </summary>
        public void On_Note_Event(object Source, Note_EventArgs args)
        {
            if (args.ParentRowID == fieldWorkOrder.FieldWorkOrderID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    CropRecordsClientDB.Note note = new CropRecordsClientDB.Note(dbinfo, args.NoteID);
                    if (note.ExistsInDatabase)
                    {
                        FieldWorkOrder_Note_ViewModel viewModel = _serviceProvider.GetRequiredService<FieldWorkOrder_Note_ViewModel>();
                        viewModel.SetNote(App, note);
                        viewModel.TabbedView = TabbedView;
                        NotesList.Add(viewModel);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(NotesList, args.NoteID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(NotesList, args.NoteID);
                }
            }
        }
        /// <summary>
        /// Each get returns a new command. Only an UnLinkedComboBoxTextViewModel is accepted, and
        /// its Text goes through the Priority setter, which saves it to the order.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChoosePriorityCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async priorityvm =>
                {
                    if (priorityvm != null && priorityvm is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel priority = (UnLinkedComboBoxTextViewModel)priorityvm;
                        Priority = priority.Text;
                    }
                });
            }
        }
        /// <summary>
        /// Passes the chosen text to the FieldWorkType setter, which saves it on the first field
        /// work row if one exists.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseFieldWorkTypeCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async fieldWorkTypeVM =>
                {
                    if (fieldWorkTypeVM != null && fieldWorkTypeVM is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel fieldWorkType = (UnLinkedComboBoxTextViewModel)fieldWorkTypeVM;
                        FieldWorkType = fieldWorkType.Text;
                    }
                });
            }
        }

        public ICommand AddProductCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand AddMixCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {


                });
            }
        }
        public ICommand MoveProductUpCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {


                });
            }
        }
        public ICommand MoveProductDownCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {


                });
            }
        }

        /// <summary>
        /// Creates and saves an empty fertilizer row on this order first, so the editor works on a
        /// stored row, then opens the editor in a 600 by 600 window. The row is not added to
        /// FieldWorkOrderFertilizers here; On_FieldWorkOrderFertilizer_Event adds it when a Create
        /// event for this order arrives.
        /// </summary>
        public ICommand AddFertilizerWithSeedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (fieldWorkOrder != null)
                    {
                        CropRecordsClientDB.FieldWorkOrderFertilizer fieldWorkOrderFertilizer = new CropRecordsClientDB.FieldWorkOrderFertilizer(dbinfo);
                        fieldWorkOrderFertilizer.FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;
                        fieldWorkOrderFertilizer.Save();
                        FieldWorkOrderFertilizer_Editor_ViewModel fieldWorkOrderFertilizer_Editor_ViewModel = new FieldWorkOrderFertilizer_Editor_ViewModel();
                        fieldWorkOrderFertilizer_Editor_ViewModel.SetFieldWorkOrderFertilizer(App, clientDeviceUser, fieldWorkOrderFertilizer);
                        App.DisplayWPFWindow(null, true, "Edit Fertilizer (With Seed)", System.Windows.ResizeMode.CanResizeWithGrip, new FieldWorkOrderFertilizer_Editor_View(), fieldWorkOrderFertilizer_Editor_ViewModel, 600, 600);
                    }
                });
            }
        }
        /// <summary>
        /// Same steps as the fertilizer command, for a blend row, with farm passed to the editor.
        /// </summary>
        public ICommand AddFertilizerBlendCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (fieldWorkOrder != null)
                    {
                        CropRecordsClientDB.FieldWorkOrderBlend fieldWorkOrderBlend = new CropRecordsClientDB.FieldWorkOrderBlend(dbinfo);
                        fieldWorkOrderBlend.FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;
                        fieldWorkOrderBlend.Save();
                        FieldWorkOrderBlend_Editor_ViewModel fieldWorkOrderBlend_Editor_ViewModel = new FieldWorkOrderBlend_Editor_ViewModel();
                        fieldWorkOrderBlend_Editor_ViewModel.SetFieldWorkOrderBlend(App, clientDeviceUser, fieldWorkOrderBlend, farm);
                        App.DisplayWPFWindow(null, true, "Edit Fertilizer (Blend)", System.Windows.ResizeMode.CanResizeWithGrip, new FieldWorkOrderBlend_Editor_View(), fieldWorkOrderBlend_Editor_ViewModel, 600, 600);                        
                    }
                });
            }
        }
        /// <summary>
        /// Marks the order as variable rate if needed, then creates and saves a prescription linked
        /// to the order, its field and its crop planting. The crop year is 0 when the order has no
        /// planting, and the owner is the farm contact in the app's navigation state. The list
        /// entry comes from the Create event handler, not from here.
        /// </summary>
        public ICommand AddNewVariableRatePrescriptionCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // first make sure our fieldworkorder is a variable rate
                    fieldWorkOrder.Reload();
                    if (fieldWorkOrder.IsVariableRateWorkOrder == false)
                    {
                        fieldWorkOrder.IsVariableRateWorkOrder = true;
                        fieldWorkOrder.Save();
                    }
                    // create a new VR
                    CropRecordsClientDB.VariableRatePrescription variableRatePrescription = new CropRecordsClientDB.VariableRatePrescription(dbinfo);
                    variableRatePrescription.FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;
                    variableRatePrescription.FieldID = fieldWorkOrder.CropPlanting.FieldID;
                    variableRatePrescription.CropPlantingID = fieldWorkOrder.CropPlantingID;
                    variableRatePrescription.NPKSTotalsCropYear = fieldWorkOrder.CropPlanting?.CropYear ?? 0;
                    variableRatePrescription.FarmContactID = App.NavigationState.FarmContactID;
                    variableRatePrescription.Save();

                    // Field defaults are offered only when the field has a stored default. They
                    // are applied after the first save, so they work on a stored prescription, and
                    // before the editor tab opens.
                    FieldVRDefault fieldVRDefault = FieldManager.FieldVRDefault(variableRatePrescription.Field);
                    if (fieldVRDefault.ExistsInDatabase == true)
                    {
                        var result = MessageBox.Show("Use default area and map? ", "Use defaults?", MessageBoxButton.YesNo);
                        if (result == MessageBoxResult.Yes)
                        {
                            VariableRatePrescription_Manager.ApplyFieldDefaults(variableRatePrescription, fieldVRDefault);
                        }
                    }
                    
                    _variableRatePrescriptionWPFViewTabNavigator.DisplayVariableRatePrescriptionWPF(TabbedView, farm, variableRatePrescription);
                });
            }
        }        
        /// <summary>
        /// Lets the user pick an existing prescription for this crop planting in a Windows Forms
        /// dialog. Nothing changes unless the dialog returns OK with a selection.
        /// </summary>
        public ICommand AddExistingVariableRatePrescriptionCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    CropPlanting cropPlanting = fieldWorkOrder.CropPlanting;
                    CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog dialog = new CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog();
                    dialog.SetCropPlanting(App, cropPlanting);
                    if (dialog.ShowDialog(App.MainForm) == System.Windows.Forms.DialogResult.OK)
                    {
                        if (dialog.SelectedPrescription != null)
                        {
                            // Move this vr to our new work order
                            VariableRatePrescription selectedPrescription = dialog.SelectedPrescription;
                            // Re-pointing FieldWorkOrderID moves the prescription onto this order.
                            // The order is flagged as variable rate only after that save.
                            selectedPrescription.FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;
                            selectedPrescription.Save();

                            // first make sure our fieldworkorder is a variable rate
                            fieldWorkOrder.Reload();
                            if (fieldWorkOrder.IsVariableRateWorkOrder == false)
                            {
                                fieldWorkOrder.IsVariableRateWorkOrder = true;
                                fieldWorkOrder.Save();
                            }
                        }
                    }
                });
            }
        }        
        /// <summary>
        /// Nothing is created when the viewer has no contact on this farm. Otherwise a weed
        /// observation is saved and opened in an editor tab.
        /// </summary>
        public ICommand AddNewWeedObservationCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    FarmContact farmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
                    if (farmContact != null)
                    {
                        // create a new WO
                        CropRecordsClientDB.WeedObservation weedObservation = new CropRecordsClientDB.WeedObservation(fieldWorkOrder.DBInfo);
                        weedObservation.CropPlantingID = fieldWorkOrder.CropPlantingID;
                        weedObservation.FarmContactID = farmContact.FarmContactID;
                        weedObservation.FieldID = fieldWorkOrder.FieldID;
                        // FieldOperationID carries the order's id; On_WeedObservation_Event
                        // matches on this same link.
                        weedObservation.FieldOperationID = fieldWorkOrder.FieldWorkOrderID;
                        weedObservation.Save();

                        _weedObservationEditor2ViewTabNavigator.ShowWeedObservationEditor_Screen(TabbedView, farm, _field, weedObservation);
                    }
                });
            }
        }
        public ICommand AddExistingWeedObservationCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {

                });
            }
        }
        /// <summary>
        /// Saves a note of type FieldWorkOrderNote with ParentRowID set to this order.
        /// On_Note_Event adds it to NotesList; this command does not. The note carries the viewer's
        /// farm contact id when there is one.
        /// </summary>
        public ICommand AddNewCommentCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    CropRecordsClientDB.Note observation = new CropRecordsClientDB.Note(dbinfo);
                    observation.ParentRowID = fieldWorkOrder.FieldWorkOrderID;
                    observation.NoteType = NoteType.FieldWorkOrderNote;
                    observation.FarmContactID = farmContact?.FarmContactID ?? Guid.Empty;
                    observation.Save();
                });
            }
        }
        public ICommand EditDateCreatedCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {

                });
            }
        }        
        
        /// <summary>
        /// Selects the job plan tab and clears the selection on every operation tab, the reverse of
        /// SelectFieldOperationViewModel.
        /// </summary>
        public ICommand JobPlanTabPressedCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    IsSelected = true;

                    ShowJobPlan = true;
                    foreach (FieldOperation_View_ViewModel fieldOperationViewModel in FieldOperations)
                    {
                        fieldOperationViewModel.IsSelected = false;
                    }
                });
            }
        }
        public RelayCommand<FieldOperation_View_ViewModel> ActualTabPressedCommand
        {
            get
            {
                return new RelayCommand<FieldOperation_View_ViewModel>(async (viewModel) =>
                {
                    SelectFieldOperationViewModel(viewModel);
                });
            }
        }

        /// <summary>
        /// Selects one operation tab: it stores the choice, hides the job plan and marks only the
        /// matching view model as selected, compared by reference. With operations A, B and C and B
        /// chosen, B gets IsSelected true, A and C get false, and this screen's ShowJobPlan and
        /// IsSelected both become false.
        /// </summary>
        private void SelectFieldOperationViewModel(FieldOperation_View_ViewModel viewModel) {
            SelectedFieldOperation = viewModel;
            RaisePropertyChanged("SelectedFieldOperation");

            ShowJobPlan = false;

            IsSelected = false;


            foreach (FieldOperation_View_ViewModel fieldOperationViewModel in FieldOperations)
            {
                if (fieldOperationViewModel == viewModel)
                {
                    fieldOperationViewModel.IsSelected = true;
                }
                else
                {
                    fieldOperationViewModel.IsSelected = false;
                }
            }
        }

        public ICommand OpenJobCompletedExactlyAsPlannedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Records the whole job as completed as recommended, attributed to the
                    // viewer's farm contact, then rebuilds the screen. It expects farmContact to
                    // be set.
                    fieldWorkOrder.CompletedWorkOrderAsRecommended(farmContact.FarmContactID, System.Guid.Empty);
                    Reload();
                });
            }
        }
        public ICommand OpenJobCompletedWithChangesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                });
            }
        }
        public ICommand OpenJobCancelJobCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                });
            }
        }
        public ICommand PartlyCompleteJobCompleteSomeMoreExactlyAsPlannedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                });
            }
        }
        public ICommand PartlyCompleteJobCompleteRemainingAcresWithChangesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Passes the order and the viewer's farm contact to FieldWorkOrder_Manager to
                    // complete the remaining acres. Reload then shows the new status, acres and
                    // child lists.
                    FieldWorkOrder_Manager.CompletedWorkOrderRemainingAcresAsRecommended(fieldWorkOrder, farmContact.FarmContactID);
                    Reload();
                });
            }
        }
        public ICommand PartlyCompleteJobCompletewithChangesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                });
            }
        }
        public ICommand PartlyCompleteJobForceJobToCompletedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                });
            }
        }
        public ICommand CompletedJobReOpenJobCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Clears both completion flags and saves. Reload then recomputes the status
                    // text from the order through StatusString2.
                    fieldWorkOrder.Completed = false;
                    fieldWorkOrder.CompletedWithChanges = false;
                    fieldWorkOrder.Save();
                    Reload();
                });
            }
        }

        /// <summary>
        /// Empties the listed binding lists before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Priorities);
            ViewModelBase_Manager.ClearBindingList(FieldOperations);
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderProducts);
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderFertilizers);
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderBlends);
            ViewModelBase_Manager.ClearBindingList(FieldWorkOrderWeedObservations);
            ViewModelBase_Manager.ClearBindingList(NotesList);
            ViewModelBase_Manager.ClearBindingList(JobStatusList);
            ViewModelBase_Manager.ClearBindingList(FieldWorkTypes);
            base.Dispose();
        }
        
        /// <summary>
        /// Passes each listed child collection to RefreshTabbedViews.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            RefreshTabbedViews(Priorities);
            RefreshTabbedViews(FieldOperations);
            RefreshTabbedViews(FieldWorkOrderProducts);
            RefreshTabbedViews(FieldWorkOrderFertilizers);
            RefreshTabbedViews(FieldWorkOrderBlends);
            RefreshTabbedViews(FieldWorkOrderSeedRates);
            RefreshTabbedViews(FieldWorkOrderVariableRatePrescriptions);
            RefreshTabbedViews(FieldWorkOrderWeedObservations);
            RefreshTabbedViews(NotesList);
        }

    }
}
