/*
 * Backs a panel that schedules automatic map generation for one crop planting. It turns the
 * planting's JSON scheduler settings into bindable text and numbers, and writes each user change
 * straight back to storage. SetField must run before any persisting setter, because those setters
 * use the hydrology records it assigns. The frequency, day, hour and minute setters all edit one
 * shared scheduler object and save it whole. The auto-generate switch and the chosen company set
 * each other, guarded by two flags. Drags of a single .shp file onto enabled text boxes are
 * accepted, and drops go to an overridable hook.
 */
using DalbeZo.Views.FieldFileSelector;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.Sunrise;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.WaterModel.CurveNumber;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Implements the GongSolutions IDropTarget interface so that its drag-and-drop handling calls
    /// DragOver while dragging and Drop on release.
    /// </summary>
    [SRDITransient]
    public class QualeVexWorkFlowWaterMapScheduler_ViewModel : SWATMapsWorkFlowBase, IDropTarget
    {
        #region Constructor
        public QualeVexWorkFlowWaterMapScheduler_ViewModel(ILogger<QualeVexWorkFlowWaterMapScheduler_ViewModel> logger,
            CurveNumberModel curveNumberModel)
        {
        }

        /// <summary>
        /// Keep the workflow state and the status updater
        /// </summary>
        public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
        {
            // Load only stores these references; nothing is read or shown until SetField runs.
            _state = state;
            this._statusUpdater = statusUpdater;
        }

        /// <summary>
        /// Show the scheduler settings of the selected field and crop planting
        /// </summary>
        public void SetField(Farm_Desktop farm, Field field, ICropPlanting cropPlanting, ICropPlantingHydrology cropPlantingHydrology,
            IFieldHydrology fieldHydrology, IFileSyncTopic gkFieldTopic, string gkFieldFolderPath)
        {
            // Everything below runs inside the delegate given to RunOnUIThread, including the
            // exception thrown for unknown settings.
            RunOnUIThread(() =>
            {
                _farm = farm;
                _field = field;
                _fieldHydrology = fieldHydrology;
                _cropPlanting = cropPlanting;
                _cropPlantingHydrology = cropPlantingHydrology;

                // Settings go into the backing fields rather than the public setters, so loading
                // shows the values without saving them back; a change notice follows each field.
                // An empty or whitespace settings string starts from a fresh SwatMapScheduler_V01
                // with its default values.
                if (string.IsNullOrWhiteSpace(_cropPlantingHydrology.SchedulerSettings))
                {
                    _sms = new SwatMapScheduler_V01();

                    // Here the text is the raw enum name, so a default such as Every_2_Days would
                    // show with its underscore. The stored branch below shows spaced text instead.
                    _mapGenerationSchedule = _sms.frequency.ToString();
                    RaisePropertyChanged(nameof(this.MapGenerationSchedule));
                    _dayOfWeekToAutomaticallyGenerateQualeVexMaps = _sms.dayOfGenerationIfWeekly.ToString();
                    RaisePropertyChanged(nameof(this.DayOfWeekToAutomaticallyGenerateQualeVexMaps));
                    _hourOfDayToAutomaticallyGenerateQualeVexMaps = _sms.localHour;
                    RaisePropertyChanged(nameof(this.HourOfDayToAutomaticallyGenerateQualeVexMaps));
                    _minuteOfHourToAutomaticallyGenerateQualeVexMaps = _sms.localMinute;
                    RaisePropertyChanged(nameof(this.MinuteOfHourToAutomaticallyGenerateQualeVexMaps));
                }
                else if (_cropPlantingHydrology.SchedulerSettings.Contains("VERSION_001"))
                {
                    // The deserialized object replaces _sms entirely, so later setters compare
                    // against these stored values and save them.
                    _sms = JsonConvert.DeserializeObject<SwatMapScheduler_V01>(_cropPlantingHydrology.SchedulerSettings);

                    // Each enum value maps to display text that the MapGenerationSchedule setter
                    // parses back, e.g. Every_3_Days becomes "Every 3 Days". A value outside these
                    // seven leaves the previous text in place.
                    if (_sms.frequency == SwatMapSchedulerFrequency.Daily)
                    {
                        _mapGenerationSchedule = "Daily";
                    }
                    else if (_sms.frequency == SwatMapSchedulerFrequency.Every_2_Days)
                    {
                        _mapGenerationSchedule = "Every 2 Days";
                    }
                    else if (_sms.frequency == SwatMapSchedulerFrequency.Every_3_Days)
                    {
                        _mapGenerationSchedule = "Every 3 Days";
                    }
                    else if (_sms.frequency == SwatMapSchedulerFrequency.Every_4_Days)
                    {
                        _mapGenerationSchedule = "Every 4 Days";
                    }
                    else if (_sms.frequency == SwatMapSchedulerFrequency.Every_5_Days)
                    {
                        _mapGenerationSchedule = "Every 5 Days";
                    }
                    else if (_sms.frequency == SwatMapSchedulerFrequency.Every_6_Days)
                    {
                        _mapGenerationSchedule = "Every 6 Days";
                    }
                    else if (_sms.frequency == SwatMapSchedulerFrequency.Weekly)
                    {
                        _mapGenerationSchedule = "Weekly";
                    }
                    RaisePropertyChanged(nameof(this.MapGenerationSchedule));

                    // Day, hour and minute are copied whatever the frequency, so the day picker
                    // shows the stored day even for daily schedules.
                    _dayOfWeekToAutomaticallyGenerateQualeVexMaps = _sms.dayOfGenerationIfWeekly.ToString();
                    RaisePropertyChanged(nameof(this.DayOfWeekToAutomaticallyGenerateQualeVexMaps));
                    _hourOfDayToAutomaticallyGenerateQualeVexMaps = _sms.localHour;
                    RaisePropertyChanged(nameof(this.HourOfDayToAutomaticallyGenerateQualeVexMaps));
                    _minuteOfHourToAutomaticallyGenerateQualeVexMaps = _sms.localMinute;
                    RaisePropertyChanged(nameof(this.MinuteOfHourToAutomaticallyGenerateQualeVexMaps));
                }
                else
                {
                    throw new Exception($"Error 5bXLu85hG9N3Zsx6W4: I don't know what version of the Scheduler settings to deconstruct. " +
                        $"Perhaps a new version has been released, but it's not handled at this point. " +
                        $"Scheduler Settings string is '{_cropPlantingHydrology.SchedulerSettings}'.");
                }

                // These go through the public setters, which only raise change notices and save
                // nothing.
                CropYear = _cropPlanting.CropYear;
                CropAndVarietyPlanted = _cropPlanting.CropsAndVarietiesPlantedString();
                // For example, a description "North" with 40 acres shows as "(North 40ac)". An
                // empty description shows nothing, acres included.
                CropPlantingDescription = _cropPlanting.PlantingDescription != ""
                    ? $"({_cropPlanting.PlantingDescription} {_cropPlanting.Acres.ToString()}ac)"
                    : "";

                // The company list is rebuilt first so the stored company ID can be matched
                // against it. If no entry matches, the selection keeps whatever it held before
                // this call.
                ReloadAutoGenerateWaterMapsCompanies(_farm, _field);
                foreach (var company in ListOfAutoGenerateWaterMapsCompanies)
                {
                    if (company.ID == _fieldHydrology.AutoGenerateWaterMapsCompanyID)
                    {
                        // Assigned to the backing field so the stored ID is not saved again and
                        // the auto-generate switch is not touched.
                        _autoGenerateWaterMapsCompanyName = company;
                        RaisePropertyChanged(nameof(this.SelectedWaterMapsCompanyNameForGeneration));
                        break;
                    }
                }

                new CropRecordsPCL.GIS.SurferGrid.Grid();
                // The earliest possible sunrise of the current year at the field's latitude and
                // longitude is shown as hour, colon, two-digit minute and AM; for example 5 hours
                // 7 minutes gives "5:07 AM".
                var earliestSunrise = Sunrise_Manager.CalculateEarliestPossibleSunriseForCurrentYear(_fieldHydrology.Lat, _fieldHydrology.Lon);
                _earliestSunUp = earliestSunrise.Hour.ToString() + ":" + string.Format("{0:D2}", earliestSunrise.Minute) + " AM";

                // A missing hydrology record reads as off.
                _autoGenerateWaterMaps = _cropPlantingHydrology?.AutoGenerateWaterMaps ?? false;
                RaisePropertyChanged(nameof(this.AutoGenerateWaterMaps));
            });
        }
        #endregion

        #region Variables
        /// <summary>
        /// The one scheduler object that SetField fills and that every schedule setter edits and
        /// serializes whole.
        /// </summary>
        SwatMapScheduler_V01 _sms = new SwatMapScheduler_V01();

        SWATMapsWorkFlowState _state;
        IFieldHydrology _fieldHydrology;
        IQualeVexStatusUpdater _statusUpdater;

        Farm_Desktop _farm;
        IField _field;
        ICropPlanting _cropPlanting;
        ICropPlantingHydrology _cropPlantingHydrology;
        private int _progressBarProgress;
        private int _progressBarMaximum;
        private int _cropYear;
        private string _CropAndVarietyPlanted;
        private string _CropPlantingDescription;
        /// <summary>
        /// Starts as a placeholder that is not one of the list entries. SetField replaces it only
        /// when a listed company matches the stored ID.
        /// </summary>
        private UnLinkedComboBoxTextAndIDViewModel _autoGenerateWaterMapsCompanyName = new UnLinkedComboBoxTextAndIDViewModel("(No Company Selected)", Guid.Empty);
        /// <summary>
        /// Entry 0 is always the "(No Company Selected)" placeholder with an empty Guid. Real
        /// companies follow from index 1.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> ListOfAutoGenerateWaterMapsCompanies { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        private string _earliestSunUp = string.Empty;

        private bool _warnMe = true;

        string _mapGenerationSchedule;
        int _hourOfDayToAutomaticallyGenerateQualeVexMaps;
        int _minuteOfHourToAutomaticallyGenerateQualeVexMaps;
        string _dayOfWeekToAutomaticallyGenerateQualeVexMaps;
        
        /// <summary>
        /// Re-entrancy guards: each flag is true while its property's setter pushes a change into
        /// the other property, so that property does not push back.
        /// </summary>
        bool IAmUpdatingAutoGenerateWaterMaps = false;
        private bool _autoGenerateWaterMaps;
        Guid autoGenerateWaterMapsCompanyID = Guid.Empty;
        public bool IAmUpdatingSelectedWaterMapsCompanyNameForGeneration = false;

        private bool _isDebugMode = false;
        #endregion

        #region Drag and Drop
        /// <summary>
        /// Handles the drop over event for all tree controls
        /// </summary>
        /// <param name="dropInfo"></param>
        public void DragOver(IDropInfo dropInfo)
        {
            // Only an enabled, visible TextBox accepts anything; every other target gets no drop
            // effect.
            TextBox _tb = dropInfo.VisualTarget as TextBox;
            if (_tb is not null && _tb.IsEnabled == true && _tb.IsVisible == true)
            {
                var fsn = dropInfo.Data as FileSystemNode;
                if (fsn is not null)
                {
                    // A file-tree node is accepted when it is a file whose lowercased extension is
                    // .shp; e.g. "Field.SHP" is copied, and a folder never is.
                    if (fsn.IsDirectory == false)
                        dropInfo.Effects = (Path.GetExtension(fsn.FilePath)?.ToLower()?.Equals(".shp") == true ? System.Windows.DragDropEffects.Copy : System.Windows.DragDropEffects.None);
                    else
                        dropInfo.Effects = DragDropEffects.None;
                }
                else
                {
                    var ddo = dropInfo.Data as DataObject;
                    if ((ddo is not null) && ddo.ContainsFileDropList())
                    {
                        var collections = ddo.GetFileDropList().Cast<string>();
                        // As from the file tree, only a single .shp file is accepted.
                        dropInfo.Effects = (collections.Any(item => Path.GetExtension(item)?.ToLower()?.Equals(".shp") == true)
                                            && collections.Count() == 1 ? System.Windows.DragDropEffects.Copy : System.Windows.DragDropEffects.None);
                    }
                    else
                    {
                        dropInfo.Effects = DragDropEffects.None;
                    }
                }
            }
            else
            {
                dropInfo.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Handle the drop event
        /// </summary>
        /// <param name="dropInfo"></param>
        public void Drop(IDropInfo dropInfo)
        {
            // Drop repeats the target check but not the extension check, and passes both kinds of
            // data to the same hook without their contents.
            TextBox _tb = dropInfo.VisualTarget as TextBox;
            if (_tb is not null && _tb.IsEnabled == true && _tb.IsVisible == true)
            {
                if (dropInfo.Data is FileSystemNode fsn)
                {
                    DragDropOccurred();
                }
                else
                {
                    var ddo = dropInfo.Data as DataObject;
                    if ((ddo is not null) && ddo.ContainsFileDropList())
                    {
                        DragDropOccurred();
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing here; a derived class overrides it to act on a drop.
        /// </summary>
        public virtual void DragDropOccurred()
        {

        }
        #endregion

        #region public properties
        public bool WarnMe
        {
            get { return _warnMe; }
            set
            {
                _warnMe = value;
                RaisePropertyChanged(nameof(this.WarnMe));
            }
        }
        public int ProgressBarProgress
        {
            get { return _progressBarProgress; }
            set
            {
                _progressBarProgress = value;
                this.RaisePropertyChanged(nameof(this.ProgressBarProgress));
            }
        }
        public int ProgressBarMaximum
        {
            get { return _progressBarMaximum; }
            set
            {
                _progressBarMaximum = value;
                this.RaisePropertyChanged(nameof(this.ProgressBarMaximum));
            }
        }
        public int CropYear
        {
            get { return _cropYear; }
            set
            {
                _cropYear = value;
                this.RaisePropertyChanged(nameof(this.CropYear));
            }
        }
        public string CropAndVarietyPlanted
        {
            get { return _CropAndVarietyPlanted; }
            set
            {
                _CropAndVarietyPlanted = value;
                this.RaisePropertyChanged(nameof(this.CropAndVarietyPlanted));
            }
        }
        public string CropPlantingDescription
        {
            get { return _CropPlantingDescription; }
            set
            {
                _CropPlantingDescription = value;
                this.RaisePropertyChanged(nameof(this.CropPlantingDescription));
            }
        }
        public string MapGenerationSchedule
        {
            get { return _mapGenerationSchedule; }
            set
            {
                _mapGenerationSchedule = value;
                // The text is compared to the current frequency in lower case with underscores as
                // spaces, e.g. "Every 2 Days" matches Every_2_Days. Choosing the shown value again
                // therefore neither parses nor saves.
                if (_mapGenerationSchedule.ToLower().ToString() != _sms.frequency.ToString().ToLower().Replace("_", " "))
                {
                    if (_mapGenerationSchedule.ToLower() == "daily")
                    {
                        _sms.frequency = SwatMapSchedulerFrequency.Daily;
                    }
                    else if (_mapGenerationSchedule.ToLower() == "weekly")
                    {
                        _sms.frequency = SwatMapSchedulerFrequency.Weekly;
                    }
                    else if (_mapGenerationSchedule.ToLower() == "every 2 days")
                    {
                        _sms.frequency = SwatMapSchedulerFrequency.Every_2_Days;
                    }
                    else if (_mapGenerationSchedule.ToLower() == "every 3 days")
                    {
                        _sms.frequency = SwatMapSchedulerFrequency.Every_3_Days;
                    }
                    else if (_mapGenerationSchedule.ToLower() == "every 4 days")
                    {
                        _sms.frequency = SwatMapSchedulerFrequency.Every_4_Days;
                    }
                    else if (_mapGenerationSchedule.ToLower() == "every 5 days")
                    {
                        _sms.frequency = SwatMapSchedulerFrequency.Every_5_Days;
                    }
                    else if (_mapGenerationSchedule.ToLower() == "every 6 days")
                    {
                        _sms.frequency = SwatMapSchedulerFrequency.Every_6_Days;
                    }
                    else
                    {
                        // The backing field already holds the rejected text when this is thrown,
                        // so the getter returns it afterwards.
                        throw new Exception($"Error Gbcn63kERRWV49n764: Unrecognized time schedule of ({_mapGenerationSchedule}).");
                    }

                    // The record is reloaded, then its whole SchedulerSettings string is replaced
                    // with the serialized _sms and saved; the hour, minute and day setters follow
                    // the same steps.
                    _cropPlantingHydrology.Reload();
                    _cropPlantingHydrology.SchedulerSettings = JsonConvert.SerializeObject(_sms);
                    _cropPlantingHydrology.Save();
                }




                RaisePropertyChanged(nameof(this.MapGenerationSchedule));
            }
        }
        public int HourOfDayToAutomaticallyGenerateQualeVexMaps
        {
            get { return _hourOfDayToAutomaticallyGenerateQualeVexMaps; }
            set
            {
                _hourOfDayToAutomaticallyGenerateQualeVexMaps = value;


                // Nothing is saved when the hour equals the one already in _sms. The value is
                // stored as given, with no range check in this setter.
                if(_hourOfDayToAutomaticallyGenerateQualeVexMaps != _sms.localHour)
                {
                    _sms.localHour = _hourOfDayToAutomaticallyGenerateQualeVexMaps;

                    _cropPlantingHydrology.Reload();
                    _cropPlantingHydrology.SchedulerSettings = JsonConvert.SerializeObject(_sms);
                    _cropPlantingHydrology.Save();
                }

                RaisePropertyChanged(nameof(this.HourOfDayToAutomaticallyGenerateQualeVexMaps));
            }
        }
        public int MinuteOfHourToAutomaticallyGenerateQualeVexMaps
        {
            get { return _minuteOfHourToAutomaticallyGenerateQualeVexMaps; }
            set
            {
                _minuteOfHourToAutomaticallyGenerateQualeVexMaps = value;


                // Same pattern as the hour: saved only when the minute differs from _sms, with no
                // range check.
                if (_minuteOfHourToAutomaticallyGenerateQualeVexMaps != _sms.localMinute)
                {
                    _sms.localMinute = _minuteOfHourToAutomaticallyGenerateQualeVexMaps;

                    _cropPlantingHydrology.Reload();
                    _cropPlantingHydrology.SchedulerSettings = JsonConvert.SerializeObject(_sms);
                    _cropPlantingHydrology.Save();
                }

                RaisePropertyChanged(nameof(this.MinuteOfHourToAutomaticallyGenerateQualeVexMaps));
            }
        }
        public string DayOfWeekToAutomaticallyGenerateQualeVexMaps
        {
            get { return _dayOfWeekToAutomaticallyGenerateQualeVexMaps; }
            set
            {
                _dayOfWeekToAutomaticallyGenerateQualeVexMaps = value;



                // Any text other than the seven English day names, in any letter case, throws
                // below.
                if (_dayOfWeekToAutomaticallyGenerateQualeVexMaps.ToLower().ToString() != _sms.dayOfGenerationIfWeekly.ToString())
                {
                    if (_dayOfWeekToAutomaticallyGenerateQualeVexMaps.ToLower() == "sunday")
                    {
                        _sms.dayOfGenerationIfWeekly = DayOfWeek.Sunday;
                    }
                    else if (_dayOfWeekToAutomaticallyGenerateQualeVexMaps.ToLower() == "monday")
                    {
                        _sms.dayOfGenerationIfWeekly = DayOfWeek.Monday;
                    }
                    else if (_dayOfWeekToAutomaticallyGenerateQualeVexMaps.ToLower() == "tuesday")
                    {
                        _sms.dayOfGenerationIfWeekly = DayOfWeek.Tuesday;
                    }
                    else if (_dayOfWeekToAutomaticallyGenerateQualeVexMaps.ToLower() == "wednesday")
                    {
                        _sms.dayOfGenerationIfWeekly = DayOfWeek.Wednesday;
                    }
                    else if (_dayOfWeekToAutomaticallyGenerateQualeVexMaps.ToLower() == "thursday")
                    {
                        _sms.dayOfGenerationIfWeekly = DayOfWeek.Thursday;
                    }
                    else if (_dayOfWeekToAutomaticallyGenerateQualeVexMaps.ToLower() == "friday")
                    {
                        _sms.dayOfGenerationIfWeekly = DayOfWeek.Friday;
                    }
                    else if (_dayOfWeekToAutomaticallyGenerateQualeVexMaps.ToLower() == "saturday")
                    {
                        _sms.dayOfGenerationIfWeekly = DayOfWeek.Saturday;
                    }
                    else
                    {
                        throw new Exception($"Error 56X5urB2N8K7rPZSWI: Not a valid day of the week.");
                    }

                    _cropPlantingHydrology.Reload();
                    _cropPlantingHydrology.SchedulerSettings = JsonConvert.SerializeObject(_sms);
                    _cropPlantingHydrology.Save();
                }

                RaisePropertyChanged(nameof(this.DayOfWeekToAutomaticallyGenerateQualeVexMaps));
            }
        }
        public bool AutoGenerateWaterMaps
        {
            get { return _autoGenerateWaterMaps; }
            set
            {
                // Skipped when the company setter is the caller, because that setter has already
                // chosen the company.
                if (IAmUpdatingSelectedWaterMapsCompanyNameForGeneration == false)
                {
                    IAmUpdatingAutoGenerateWaterMaps = true;
                    // Turning the switch on picks index 1, the first real company after the
                    // placeholder, when one exists. The raised flag makes the company setter only
                    // store and save the ID, without setting this switch again.
                    if (value == true && _autoGenerateWaterMaps == false && ListOfAutoGenerateWaterMapsCompanies.Count >= 2)
                    {
                        //this is because the data is already bound, and when I don't do this here, it then asks "Do you wish the server to start updating to find and update timeline *.DAT files

                        SelectedWaterMapsCompanyNameForGeneration = this.ListOfAutoGenerateWaterMapsCompanies[1];
                    }
                    IAmUpdatingAutoGenerateWaterMaps = false;
                }

                // The comparison reads the value just stored, so the record is saved only when its
                // flag differs. A null record is skipped.
                _autoGenerateWaterMaps = value;
                if (_cropPlantingHydrology is not null)
                {
                    _cropPlantingHydrology.Reload();
                    if (_cropPlantingHydrology.AutoGenerateWaterMaps != this.AutoGenerateWaterMaps)
                    {
                        _cropPlantingHydrology.AutoGenerateWaterMaps = this.AutoGenerateWaterMaps;
                        _cropPlantingHydrology.Save();
                    }
                }
                RaisePropertyChanged(nameof(this.AutoGenerateWaterMaps));
            }
        }
        public UnLinkedComboBoxTextAndIDViewModel SelectedWaterMapsCompanyNameForGeneration
        {
            get { return _autoGenerateWaterMapsCompanyName; }
            set
            {
                // A company with an empty ID, the placeholder, turns auto-generation off, and any
                // real company turns it on. The flag stops that setter from picking a company
                // back.
                if (this.IAmUpdatingAutoGenerateWaterMaps == false)
                {
                    if (value is not null)
                    {
                        this.IAmUpdatingSelectedWaterMapsCompanyNameForGeneration = true;
                        if (value.ID == Guid.Empty)
                        {
                            this.AutoGenerateWaterMaps = false;
                        }
                        else
                        {
                            this.AutoGenerateWaterMaps = true;
                        }
                        this.IAmUpdatingSelectedWaterMapsCompanyNameForGeneration = false;
                    }
                }

                // A null value is stored and announced but not saved. Otherwise the field
                // hydrology record gets the company's ID, saved only when it changed.
                _autoGenerateWaterMapsCompanyName = value;
                if (value is not null)
                {
                    _fieldHydrology.Reload();
                    if (_fieldHydrology.AutoGenerateWaterMapsCompanyID != value.ID)
                    {
                        _fieldHydrology.AutoGenerateWaterMapsCompanyID = value.ID;
                        _fieldHydrology.Save();
                    }
                }

                RaisePropertyChanged(nameof(this.SelectedWaterMapsCompanyNameForGeneration));
            }
        }
        public RelayCommand<ViewModelBaseWPF> ChooseAutoGenerateWaterMapsCompanyCommand
        {
            get
            {
                // A new command is built on every read. A parameter that is not an
                // UnLinkedComboBoxTextAndIDViewModel becomes null, which the setter accepts but
                // the ID read below does not.
                return new RelayCommand<ViewModelBaseWPF>(
                    async (vm) =>
                    {
                        var comboBoxTextAndIDViewModel = vm as UnLinkedComboBoxTextAndIDViewModel;

                        SelectedWaterMapsCompanyNameForGeneration = comboBoxTextAndIDViewModel;

                        autoGenerateWaterMapsCompanyID = comboBoxTextAndIDViewModel.ID;


                        _fieldHydrology.Reload();
                        if (_fieldHydrology.AutoGenerateWaterMapsCompanyID != autoGenerateWaterMapsCompanyID)
                        {
                            _fieldHydrology.AutoGenerateWaterMapsCompanyID = autoGenerateWaterMapsCompanyID;
                            _fieldHydrology.Save();
                        }
                    }
                );
            }
        }
        /// <summary>
        /// The list is rebuilt in order: the placeholder first, then one entry per company
        /// permission of the farm, in the order returned.
        /// </summary>
        private void ReloadAutoGenerateWaterMapsCompanies(Farm_Desktop farm, IField field)
        {
            ViewModelBase_Manager.ClearBindingList(this.ListOfAutoGenerateWaterMapsCompanies);

            ListOfAutoGenerateWaterMapsCompanies.Add(new UnLinkedComboBoxTextAndIDViewModel("(No Company Selected)", Guid.Empty));

            var farmPerms = Farm_Manager.CompanyFarmPermissions(farm);
            foreach (var accessItem in farmPerms)
            {

                var company = accessItem.Company;
                this.ListOfAutoGenerateWaterMapsCompanies.Add(new UnLinkedComboBoxTextAndIDViewModel(company.CompanyName, company.CompanyID));
            }
        }
        public string EarliestSunUp
        {
            get { return _earliestSunUp.ToString(); }
            set
            {
                _earliestSunUp = value;
                this.RaisePropertyChanged(nameof(this.EarliestSunUp));
            }
        }
        public bool IsDebugMode
        {
            get { return _isDebugMode; }
            set
            {
                _isDebugMode = value;
                RaisePropertyChanged(nameof(this.IsDebugMode));
            }
        }
        #endregion

        #region Commands
        public ICommand GenerateNewFarmingSeasonData
        {
            get
            {
                return new DelegateCommand(() =>
                {
                });
            }
        }
        #endregion

        /// <summary>
        /// This panel has nothing to clear.
        /// </summary>
        protected override void ClearGrids()
        {
        }
    }

}
