/*
 * Backs the company settings screen, loading one company into bindable fields and writing each
 * edit straight back to it. SetCompany must run first: it sets _company and _contact, works out
 * the administrator flag, fills the fields, picks the soil test format and starts the two
 * certification lookups. Most setters then follow one pattern: store the field, raise the change,
 * call Reload on _company, and Save only when the stored value differs. Company update events
 * refill the fields from the reloaded company, and destroy events close the tab.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.Company.CompanyDefaultSoilTestFormat;
using CropRecordsPCL.Reports;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanySettings
{
    /// <summary>
    /// Every setter that persists dereferences _company, so none of them may run before SetCompany
    /// has assigned it.
    /// </summary>
    [SRDITransient]
    public class CompanySettingsView_ViewModel : ViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// These come from the constructor. cdu supplies the signed-in contact and that contact's
        /// company, sc is passed to every certification request, and cdsfr loads the company's
        /// default soil test format record by company ID.
        /// </summary>
        ClientDeviceUser cdu = null;
        MELLAREXServerConnection sc = null;
        ICompanyDefaultSoilTestRepository cdsfr = null;

        /// <summary>
        /// Both stay null until SetCompany; On_Company_Event checks _company for null for this
        /// reason.
        /// </summary>
        Contact _contact;
        Company _company;

        bool _isAdministrator = false;
        string _companyName = "";
        string _description = "";
        string _website = "";
        string _country = "";
        string _province = "";
        string _city = "";
        string _fileSyncRootDirectoryName = "";
        string _fileSyncDirectoryName = "";

        /// <summary>
        /// Replaced in SetSoilTestFormats by a list of the static report types followed by the
        /// contact's own formats.
        /// </summary>
        List<SoilTestReportFormatProperties> _soilTestReportFormats = new List<SoilTestReportFormatProperties>();

        SoilTestReportFormatProperties _selectedSoilTestReportFormat = null;
        /// <summary>
        /// Holds a custom format ID, or Guid.Empty when the company uses one of the static formats
        /// named by VRSoilTestFormat.
        /// </summary>
        CropRecordsClientDB.CompanyDefaultSoilTestFormat _companySoilTestFormat = null;

        /// <summary>
        /// The 6 is only a starting value; SetCompanyInfo overwrites it with the company's stored
        /// threshold.
        /// </summary>
        int _soilSamplingNotificationDaysThreshold = 6;
        /// <summary>
        /// ValidateDepth keeps depth 1 above depth 0, but only when one of the two depth setters
        /// runs; values loaded in SetCompanyInfo are taken as stored.
        /// </summary>
        long _soilTestSampleDepth0 = 0;
        long _soilTestSampleDepth1 = 0;
        string _soilTestSampleUnit = "";

        /// <summary>
        /// Local file path of the logo, or an empty string when the company has no logo reference.
        /// </summary>
        string _companyLogo = "";

        string _defaultPlantStandUnit = "";
        string _acresUnit = "";

        bool _isSwatCertified = false;
        bool _canSwatCertify = false;

        bool _isPolygridsAdmin = false;
        string _polygridSoilTestAreaPerSampleDefault = "";
        string _polygridSoilTestSampleLocationSelectionStrategyDefault = "";

        string _mapSettingsTest1 = "";
        #endregion

        #region Constructor
        public CompanySettingsView_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, ICompanyDefaultSoilTestRepository companyDefaultSoilTestFormatRepository)
        {
            cdu = clientDeviceUser;
            sc = serverConnection;
            cdsfr = companyDefaultSoilTestFormatRepository;

            // "plants/ft2" in this list is also the value SetCompanyInfo falls back to when the
            // company has no unit stored.
            PlantStandUnits = new BindingList<string>()
            {
                "plants/ft2",
                "plants/acre",
                "plants/m2",
                "plants/hectare"
            };

            PolygridSoilTestSampleLocationSelectionStrategyOptions = PolygridsSoilSampleStrategyOption.GetAllOptions();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the view type paired with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(CompanySettingsView);
        }

        public bool IsAdministrator
        {
            get { return _isAdministrator; }
            set
            {
                _isAdministrator = value;
                RaisePropertyChanged("IsAdministrator");
            }
        }

        /// <summary>
        /// Because the field is assigned before the comparison, setting the same text again still
        /// calls Reload but does not save.
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                RaisePropertyChanged("CompanyName");

                _company.Reload();

                if (_company.CompanyName != _companyName)
                {
                    _company.CompanyName = _companyName;
                    _company.Save();
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");

                _company.Reload();

                if (_company.Description != _description)
                {
                    _company.Description = _description;
                    _company.Save();
                }
            }
        }

        public string Website
        {
            get { return _website; }
            set
            {
                _website = value;
                RaisePropertyChanged("Website");

                _company.Reload();

                if (_company.Website != _website)
                {
                    _company.Website = _website;
                    _company.Save();
                }
            }
        }

        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                RaisePropertyChanged("Country");

                _company.Reload();

                if (_company.Country != _country)
                {
                    _company.Country = _country;
                    _company.Save();
                }
            }
        }

        public string Province
        {
            get { return _province; }
            set
            {
                _province = value;
                RaisePropertyChanged("Province");

                _company.Reload();

                if (_company.Province != _province)
                {
                    _company.Province = _province;
                    _company.Save();
                }
            }
        }

        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                RaisePropertyChanged("City");

                _company.Reload();

                if (_company.City != _city)
                {
                    _company.City = _city;
                    _company.Save();
                }
            }
        }

        public string FileSyncRootDirectoryName
        {
            get { return _fileSyncRootDirectoryName; }
            set
            {
                // The sanitised name is what gets stored and raised, so the box can show different
                // text from what was typed, and the company receives only the cleaned name.
                _fileSyncRootDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
                RaisePropertyChanged("FileSyncRootDirectoryName");

                _company.Reload();

                if (_company.FileSyncRootDirectoryName != _fileSyncRootDirectoryName)
                {
                    _company.FileSyncRootDirectoryName = _fileSyncRootDirectoryName;
                    _company.Save();
                }
            }
        }

        public string FileSyncDirectoryName
        {
            get { return _fileSyncDirectoryName; }
            set
            {
                _fileSyncDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
                RaisePropertyChanged("FileSyncDirectoryName");

                _company.Reload();

                if (_company.FileSyncDirectoryName != _fileSyncDirectoryName)
                {
                    _company.FileSyncDirectoryName = _fileSyncDirectoryName;
                    _company.Save();
                }
            }
        }

        /// <summary>
        /// Not persisted; only SetSoilTestFormats fills this list.
        /// </summary>
        public List<SoilTestReportFormatProperties> SoilTestReportFormats
        {
            get { return _soilTestReportFormats; }
            set
            {
                _soilTestReportFormats = value;
                RaisePropertyChanged("SoilTestReportFormats");
            }
        }

        /// <summary>
        /// Stores the choice in one of two places. A custom format's ID goes into the company's
        /// soil test format record. A static format clears that ID and writes its DbName to the
        /// company's VRSoilTestFormat. SetSoilTestFormats reads the two back in the same order.
        /// </summary>
        public SoilTestReportFormatProperties SelectedSoilTestReportFormat
        {
            get { return _selectedSoilTestReportFormat; }
            set
            {
                if (_selectedSoilTestReportFormat != value)
                {
                    _selectedSoilTestReportFormat = value;

                    if (!CropRecordsPCL.SwatConstants.SoilTests.ReportTypes.AllIds.Contains(_selectedSoilTestReportFormat.Id))
                    {
                        _companySoilTestFormat.SoilTestReportFormatID = _selectedSoilTestReportFormat.Id;
                        _companySoilTestFormat.Save();
                    }
                    else
                    {
                        // The ID is cleared so that IsCustomFormat returns false on the next load
                        // and the static DbName is used instead of a stale custom ID.
                        if (_companySoilTestFormat.SoilTestReportFormatID != Guid.Empty)
                        {
                            _companySoilTestFormat.SoilTestReportFormatID = Guid.Empty;
                            _companySoilTestFormat.Save();
                        }

                        _company.VRSoilTestFormat = _selectedSoilTestReportFormat.DbName;
                        _company.Save();
                    }

                    RaisePropertyChanged("SelectedSoilTestReportFormat");
                }
            }
        }

        

        public int SoilSamplingNotificationDaysThreshold
        {
            get { return _soilSamplingNotificationDaysThreshold; }
            set
            {
                _soilSamplingNotificationDaysThreshold = value;
                RaisePropertyChanged("SoilSamplingNotificationDaysThreshold");

                _company.Reload();

                if (_company.SoilSamplingNotificationDaysThreshold != _soilSamplingNotificationDaysThreshold)
                {
                    _company.SoilSamplingNotificationDaysThreshold = _soilSamplingNotificationDaysThreshold;
                    _company.Save();
                }
            }
        }

        /// <summary>
        /// Both depths are compared and saved here because ValidateDepth may have moved depth 1 as
        /// well.
        /// </summary>
        public long SoilTestSampleDepth0
        {
            get { return _soilTestSampleDepth0; }
            set
            {
                _soilTestSampleDepth0 = value;
                RaisePropertyChanged("SoilTestSampleDepth0");
                // ValidateDepth runs before the comparison so the adjusted depth 1 is the value
                // written to the company.
                ValidateDepth();

                _company.Reload();

                if (_company.SoilTestSampleDepth0 != _soilTestSampleDepth0 || _company.SoilTestSampleDepth1 != _soilTestSampleDepth1)
                {
                    _company.SoilTestSampleDepth0 = _soilTestSampleDepth0;
                    _company.SoilTestSampleDepth1 = _soilTestSampleDepth1;
                    _company.Save();
                }
            }
        }

        /// <summary>
        /// Keeps depth 1 strictly greater than depth 0 by pushing depth 1 to depth 0 plus 1. For
        /// example, setting depth 0 to 12 while depth 1 is 6 makes depth 1 equal 13. Only the field
        /// changes here; the calling setter saves the new depth 1 to the company.
        /// </summary>
        private void ValidateDepth()
        {
            if (_soilTestSampleDepth1 <= _soilTestSampleDepth0)
            {
                _soilTestSampleDepth1 = _soilTestSampleDepth0 + 1;
                RaisePropertyChanged("SoilTestSampleDepth1");
            }
        }

        /// <summary>
        /// ValidateDepth can override the value just entered. With depth 0 at 6, entering 4 makes
        /// depth 1 equal 7, and 7 is what gets saved. Only depth 1 is compared because this path
        /// leaves depth 0 unchanged.
        /// </summary>
        public long SoilTestSampleDepth1
        {
            get { return _soilTestSampleDepth1; }
            set
            {
                _soilTestSampleDepth1 = value;
                RaisePropertyChanged("SoilTestSampleDepth1");
                ValidateDepth();

                _company.Reload();

                if (_company.SoilTestSampleDepth1 != _soilTestSampleDepth1)
                {
                    _company.SoilTestSampleDepth1 = _soilTestSampleDepth1;
                    _company.Save();
                }
            }
        }

        public string SoilTestSampleUnit
        {
            get { return _soilTestSampleUnit; }
            set
            {
                _soilTestSampleUnit = value;
                RaisePropertyChanged("SoilTestSampleUnit");

                _company.Reload();

                if (_company.SoilTestSampleUnit != _soilTestSampleUnit)
                {
                    _company.SoilTestSampleUnit = _soilTestSampleUnit;
                    _company.Save();
                }
            }
        }

        /// <summary>
        /// Only updates the display; the logo commands persist the logo reference before assigning
        /// this.
        /// </summary>
        public string CompanyLogo
        {
            get { return _companyLogo; }
            set
            {
                _companyLogo = value;
                OnPropertyChanged("CompanyLogo");
            }
        }

        /// <summary>
        /// The options offered for DefaultPlantStandUnit, filled in the constructor.
        /// </summary>
        public BindingList<string> PlantStandUnits { get; set; }

        public string DefaultPlantStandUnit
        {
            get { return _defaultPlantStandUnit; }
            set
            {
                _defaultPlantStandUnit = value;
                RaisePropertyChanged("DefaultPlantStandUnit");

                _company.Reload();

                if (_company.DefaultPlantStandUnit != _defaultPlantStandUnit)
                {
                    _company.DefaultPlantStandUnit = _defaultPlantStandUnit;
                    _company.Save();
                }
            }
        }

        public string AcresUnit
        {
            get { return _acresUnit; }
            set
            {
                _acresUnit = value;
                RaisePropertyChanged("AcresUnit");

                _company.Reload();

                if (_company.AcresUnit != _acresUnit)
                {
                    _company.AcresUnit = _acresUnit;
                    _company.Save();
                }
            }
        }

        /// <summary>
        /// The change is shown at once, and the server request runs in the background. If the
        /// request fails, the continuation restores the previous value.
        /// </summary>
        public bool IsSwatCertified
        {
            get { return _isSwatCertified; }
            set
            {
                // Setting the current value again sends no request.
                if (_isSwatCertified != value)
                {
                    _isSwatCertified = value;

                    // Unchecking sends "Uncertified", the same category SetSwatCertified treats as
                    // not certified.
                    string certificationCategory = _isSwatCertified ? "Certified" : "Uncertified";
                    RaisePropertyChanged(nameof(IsSwatCertified));
                    // The task is discarded, so the setter returns at once and the continuation
                    // reports the outcome later. FromCurrentSynchronizationContext needs a
                    // synchronization context on the calling thread, which a UI binding has.
                    _ = Task.Run(async () =>
                    {
                        return await SetCompanyCertificationRequest.SetCompanyCertification(sc, _company.CompanyID, "SWAT", certificationCategory, "none");
                    })
                    .ContinueWith((t) =>
                    {
                        // IsFaulted is tested first, so Result is never read on a faulted task.
                        // The rollback applies only if the box still shows the value that failed.
                        // For example, checking it sends "Certified"; if that returns errors while
                        // it is still checked, it reverts to unchecked, but if the user has since
                        // unchecked it, nothing changes.
                        if ((t.IsFaulted || t.Result == null || t.Result.Errors) && _isSwatCertified == value)
                        {
                            // The field is written directly so the rollback does not send another
                            // request through the setter.
                            _isSwatCertified = !value;
                            RaisePropertyChanged(nameof(IsSwatCertified));
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }

        /// <summary>
        /// Filled by SetCanSwatCertify from the signed-in user's company, not from the displayed
        /// one.
        /// </summary>
        public bool CanSwatCertify
        {
            get { return _canSwatCertify; }

            set
            {
                _canSwatCertify = value;
                RaisePropertyChanged(nameof(CanSwatCertify));
            }
        }

        /// <summary>
        /// Never saved here; SetCompany reads it from the user's device settings.
        /// </summary>
        public bool IsPolygridsAdmin
        {
            get => _isPolygridsAdmin;
            set
            {
                if (_isPolygridsAdmin != value)
                {
                    _isPolygridsAdmin = value;

                    OnPropertyChanged(nameof(IsPolygridsAdmin));
                }
            }
        }

        /// <summary>
        /// The text is converted with double.Parse, using "0" when it is null. For example, "2.5"
        /// is compared with the stored 2.5, so saving it again is skipped. Text that double.Parse
        /// cannot read throws FormatException after the field has changed and the notification has
        /// been raised.
        /// </summary>
        public string PolygridSoilTestAreaPerSampleDefault
        {
            get => _polygridSoilTestAreaPerSampleDefault;
            set
            {
                if (_polygridSoilTestAreaPerSampleDefault != value)
                {
                    _polygridSoilTestAreaPerSampleDefault = value;
                    OnPropertyChanged(nameof(PolygridSoilTestAreaPerSampleDefault));

                    _company.Reload();

                    if (_company.PolygridSoilTestAreaPerSampleDefault != double.Parse(_polygridSoilTestAreaPerSampleDefault ?? "0"))
                    {
                        _company.PolygridSoilTestAreaPerSampleDefault = double.Parse(_polygridSoilTestAreaPerSampleDefault ?? "0");
                        _company.Save();
                    }
                }
            }
        }

        public string PolygridSoilTestSampleLocationSelectionStrategyDefault
        {
            get => _polygridSoilTestSampleLocationSelectionStrategyDefault;
            set
            {
                if (_polygridSoilTestSampleLocationSelectionStrategyDefault != value)
                {
                    _polygridSoilTestSampleLocationSelectionStrategyDefault = value;
                    OnPropertyChanged(nameof(PolygridSoilTestSampleLocationSelectionStrategyDefault));

                    _company.Reload();

                    if (_company.PolygridSoilTestSampleLocationSelectionStrategyDefault != _polygridSoilTestSampleLocationSelectionStrategyDefault)
                    {
                        _company.PolygridSoilTestSampleLocationSelectionStrategyDefault = _polygridSoilTestSampleLocationSelectionStrategyDefault;
                        _company.Save();
                    }
                }
            }
        }

        public List<PolygridsSoilSampleStrategyOption> PolygridSoilTestSampleLocationSelectionStrategyOptions { get; }
        /// <summary>
        /// Unlike the other setters, this one does not call Reload. It fetches the company's map
        /// settings record through Company_Manager on each set, and SetMapSettings has already
        /// saved that record so it exists.
        /// </summary>
        public string MapSettingsTest1
        {
            get { return _mapSettingsTest1; }
            set
            {
                _mapSettingsTest1 = value;
                RaisePropertyChanged(nameof(MapSettingsTest1));

                var mapSettings = Company_Manager.CompanyMapSetting(_company);

                var data = mapSettings.MapSettingDataV1;

                if (data.Test1 != _mapSettingsTest1)
                {
                    data.Test1 = _mapSettingsTest1;
                    mapSettings.MapSettingDataV1 = data;
                    mapSettings.Save();

                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Has no await inside, so it runs to completion synchronously. However, SetSwatCertified
        /// and SetCanSwatCertify are async void, so their results arrive after this returns and
        /// update the bound properties then.
        /// </summary>
        public async Task SetCompany(CropRecordsApp app, Company company)
        {
            App = app;
            _contact = cdu.Contact;
            _company = company;

            var consultantCompany = _contact.Company;

            // Reset first so that a reused view model does not keep the flag from a previous
            // company.
            IsAdministrator = false;
            IsPolygridsAdmin = ClientDeviceUserSettings_Manager.IsPolygridsAdmin(cdu);

            // Admin rights apply only when the displayed company is the contact's own company. The
            // contact must then be a company administrator or consultant, or a farmer on a company
            // whose type is "Farm".
            if (consultantCompany.CompanyID == company.CompanyID)
            {
                var contactRole = Contact_Manager.CompanyContactRole(_contact, company);

                if (contactRole != null)
                {
                    IsAdministrator = contactRole.IsCompanyAdministrator || contactRole.IsConsultant || (company.CompanyType == "Farm" && contactRole.IsFarmer);
                }
            }

            // Every step reads the _company and _contact assigned above, so these calls must stay
            // after those assignments.
            SetCompanyInfo();
            SetSoilTestFormats();
            SetSwatCertified();
            SetCanSwatCertify();
            SetMapSettings();
        }

        /// <summary>
        /// Creates the map settings record when it is missing, so the MapSettingsTest1 setter
        /// always edits a saved record. It writes the field directly to avoid that setter's save.
        /// </summary>
        private void SetMapSettings()
        {
            var mapSettings = Company_Manager.CompanyMapSetting(_company);

            if (!mapSettings.ExistsInDatabase)
                mapSettings.Save();

            _mapSettingsTest1 = mapSettings.MapSettingDataV1?.Test1;
            RaisePropertyChanged(nameof(MapSettingsTest1));

        }

        /// <summary>
        /// Builds the list from a copy of the static report types (ToList copies, so Add leaves
        /// ReportTypes.All untouched), then appends each contact format with an empty DbName. The
        /// selection is found in three steps: a custom ID in the format record, then a static
        /// format whose DbName matches VRSoilTestFormat, then the default type. Fields are assigned
        /// directly, so loading saves nothing.
        /// </summary>
        private void SetSoilTestFormats()
        {
            var staticFormats = CropRecordsPCL.SwatConstants.SoilTests.ReportTypes.All.ToList();

            var dynamicFormats = Contact_Manager.SoilTestReportFormats(_contact);

            _soilTestReportFormats = staticFormats;

            foreach (var format in dynamicFormats)
            {
                _soilTestReportFormats.Add(new CropRecordsPCL.Reports.SoilTestReportFormatProperties(format.Description, string.Empty, format.SoilTestReportFormatID));
            }

            _companySoilTestFormat = (CropRecordsClientDB.CompanyDefaultSoilTestFormat)cdsfr.GetByID(_company.CompanyID);

            if (IsCustomFormat(_companySoilTestFormat.SoilTestReportFormatID))
            {
                // Yields null, leaving no selection, when the stored custom ID is not among the
                // contact's formats.
                _selectedSoilTestReportFormat = SoilTestReportFormats.FirstOrDefault(x => x.Id == _companySoilTestFormat.SoilTestReportFormatID);
            }
            else
            {
                // is it from the old static formats?
                var staticFormat = CropRecordsPCL.SwatConstants.SoilTests.ReportTypes.All.FirstOrDefault(format => format.DbName == _company.VRSoilTestFormat);

                if (staticFormat != null)
                {
                    _selectedSoilTestReportFormat = SoilTestReportFormats.FirstOrDefault(x => x.Id == staticFormat.Id);
                }
                else
                {
                    _selectedSoilTestReportFormat = SoilTestReportFormats.FirstOrDefault(x => x.Id == CropRecordsPCL.SwatConstants.SoilTests.ReportTypes.Default.Id);
                }
            }

            RaisePropertyChanged(nameof(SelectedSoilTestReportFormat));
            RaisePropertyChanged(nameof(SoilTestReportFormats));
        }

        /// <summary>
        /// Returns true only for a non-empty ID outside the static set. Guid.Empty gives false, a
        /// static type's ID gives false, and a contact format's ID gives true.
        /// </summary>
        private bool IsCustomFormat(Guid formatId)
        {
            if (formatId == Guid.Empty)
            {
                return false;
            }

            return !CropRecordsPCL.SwatConstants.SoilTests.ReportTypes.AllIds.Contains(formatId);
        }

        /// <summary>
        /// Copies the company into the backing fields without going through the setters, so nothing
        /// is reloaded or saved, and then raises each change. It runs on load and on every update
        /// event. It leaves the administrator flag, soil test format, certification and map
        /// settings untouched.
        /// </summary>
        private void SetCompanyInfo()
        {
            _companyName = _company.CompanyName;
            _description = _company.Description;
            _website = _company.Website;
            _country = _company.Country;
            _province = _company.Province;
            _city = _company.City;
            _acresUnit = _company.AcresUnit;
            _fileSyncRootDirectoryName = _company.FileSyncRootDirectoryName;
            _fileSyncDirectoryName = _company.FileSyncDirectoryName;
            
            // An empty logo reference ID shows as an empty path instead of looking up a file.
            _companyLogo = _company.LogoFileReferenceID == Guid.Empty ? "" : FileReference_Manager.GetLocalFilePath(_company.LogoFileReference);

            _soilSamplingNotificationDaysThreshold = _company.SoilSamplingNotificationDaysThreshold;
            _soilTestSampleDepth0 = _company.SoilTestSampleDepth0;
            _soilTestSampleDepth1 = _company.SoilTestSampleDepth1;
            _soilTestSampleUnit = _company.SoilTestSampleUnit;

            // Converted with ToString, so the PolygridSoilTestAreaPerSampleDefault setter can
            // parse it back with double.Parse.
            _polygridSoilTestAreaPerSampleDefault = _company.PolygridSoilTestAreaPerSampleDefault.ToString();
            _polygridSoilTestSampleLocationSelectionStrategyDefault = _company.PolygridSoilTestSampleLocationSelectionStrategyDefault;

            _defaultPlantStandUnit = _company.DefaultPlantStandUnit;
            // The fallback is only displayed; it is saved only if the user later sets the unit.
            if (string.IsNullOrWhiteSpace(_defaultPlantStandUnit))
                _defaultPlantStandUnit = "plants/ft2";

            RaisePropertyChanged("CompanyName");
            RaisePropertyChanged("Description");
            RaisePropertyChanged("Website");
            RaisePropertyChanged("Country");
            RaisePropertyChanged("Province");
            RaisePropertyChanged("City");
            RaisePropertyChanged("FileSyncRootDirectoryName");
            RaisePropertyChanged("FileSyncDirectoryName");

            RaisePropertyChanged("CompanyLogo");

            RaisePropertyChanged("SoilSamplingNotificationDaysThreshold");

            RaisePropertyChanged("SoilTestSampleDepth0");
            RaisePropertyChanged("SoilTestSampleDepth1");
            RaisePropertyChanged("SoilTestSampleUnit");

            RaisePropertyChanged("PolygridSoilTestAreaPerSampleDefault");
            RaisePropertyChanged("PolygridSoilTestSampleLocationSelectionStrategyDefault");

            RaisePropertyChanged("DefaultPlantStandUnit");
            RaisePropertyChanged("AcresUnit");

            HeaderText = "Company Settings - " + _company.CompanyName;
        }

        /// <summary>
        /// The first "SWAT" certificate for the displayed company decides the flag: any category
        /// other than "Uncertified" counts as certified. No "SWAT" entry, an error result or a
        /// faulted request all leave it false. The await is on the continuation, which completes
        /// normally, so a failed request is not rethrown. The field is set directly so the
        /// IsSwatCertified setter does not send a request.
        /// </summary>
        private async void SetSwatCertified()
        {
            GetCompanyCertificationsResultDTO result = null;

            await Task.Run(async () =>
            {
                result = await GetCompanyCertificationsRequest.GetCompanyCertifications(sc, _company.CompanyID);
            })
            .ContinueWith((t) =>
            {
                if (result != null && !result.Errors)
                {
                    foreach (var cert in result.CompanyCertifications)
                    {
                        if (cert.CertificationType == "SWAT")
                        {
                            _isSwatCertified = cert.CertificationCategory != "Uncertified";

                            RaisePropertyChanged(nameof(IsSwatCertified));
                            return;
                        }
                    }
                }

                _isSwatCertified = false;

                RaisePropertyChanged(nameof(IsSwatCertified));
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Only a signed-in user whose own company has type "Consultant Group" can qualify. That
        /// company's first "SWAT" certificate must have the category "Authorized Certifier". Every
        /// other path sets false. The CanSwatCertify setter only raises the change, so using it
        /// here has no side effects.
        /// </summary>
        private async void SetCanSwatCertify()
        {
            var clientCompany = cdu.Contact.Company;

            if (clientCompany.CompanyType != "Consultant Group")
            {
                CanSwatCertify = false;
                return;
            }

            GetCompanyCertificationsResultDTO result = null;

            await Task.Run(async () =>
            {
                result = await GetCompanyCertificationsRequest.GetCompanyCertifications(sc, clientCompany.CompanyID);
            })
            .ContinueWith((t) =>
            {
                if (result == null || result.Errors)
                {
                    CanSwatCertify = false;
                    return;
                }

                foreach (var cert in result.CompanyCertifications)
                {
                    if (cert.CertificationType == "SWAT")
                    {
                        CanSwatCertify = cert.CertificationCategory == "Authorized Certifier";
                        return;
                    }
                }

                CanSwatCertify = false;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        #endregion

        #region Commands
        public ICommand SelectLogoCommand
        {
            get
            {
                // A new command is built on each get.
                return new DelegateCommand(() =>
                {
                    var openFileDialog = new OpenFileDialog();
                    openFileDialog.Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png|All Files(*.*)|*.*";
                    openFileDialog.FileName = "";

                    var showDialog = openFileDialog.ShowDialog();

                    var fileName = openFileDialog.FileName;

                    // ShowDialog returns a nullable bool, so this compares with true to pass only
                    // on OK and not on a cancelled or closed dialog.
                    if (showDialog == true)
                    {
                        if (System.IO.File.Exists(fileName))
                        {
                            // Reload is called only for a company already saved in the database
                            // before the logo is attached.
                            if (_company.ExistsInDatabase)
                                _company.Reload();

                            Company_Manager.SetConsultantLogo(_company, fileName);

                            // Shows the path of the logo reference that SetConsultantLogo has just
                            // attached.
                            CompanyLogo = FileReference_Manager.GetLocalFilePath(_company.LogoFileReference);
                        }
                        else
                        {
                            MessageBox.Show("Could Not Find File: " + fileName);
                        }

                    }
                });
            }
        }

        public ICommand DeleteLogoCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Only a Yes answer continues. Only the logo reference ID is cleared, and only
                    // when a logo is set and the company exists in the database.
                    if (MessageBox.Show("Are you sure you want to delete this logo?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        _company.Reload();

                        if (_company.LogoFileReferenceID != Guid.Empty && _company.ExistsInDatabase)
                        {
                            _company.LogoFileReferenceID = Guid.Empty;
                            _company.Save();
                            CompanyLogo = "";
                        }
                    }
                });
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Subscribes to the events for this View.
        /// </summary>
        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard prevents a second handler. WeakEventManager holds the
            // handler weakly, so the event source does not keep this view model alive.
            if (!SubscribedToEvents)
                WeakEventManager<CREventSource, Company_EventArgs>.AddHandler(App.crNotificationSource, "Company_Event", On_Company_Event);

            base.SubscribeEvents();
        }

        /// <summary>
        /// Unsubscribes to the events for this View.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
                WeakEventManager<CREventSource, Company_EventArgs>.RemoveHandler(App.crNotificationSource, "Company_Event", On_Company_Event);

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Ignores events that arrive before SetCompany or that concern another company. An update
        /// reloads the company and refills the fields through SetCompanyInfo; a destroy closes the
        /// tab.
        /// </summary>
        public void On_Company_Event(object Source, Company_EventArgs args)
        {
            if (_company == null)
                return;

            if (_company.CompanyID != args.CompanyID)
                return;

            if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                _company.Reload();
                SetCompanyInfo();
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                CloseTab();
            }
        }
        #endregion
    }
}
