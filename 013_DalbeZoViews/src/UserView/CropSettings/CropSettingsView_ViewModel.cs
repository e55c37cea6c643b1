/*
 * Edits variable-rate settings for one crop at three levels: the crop's own defaults, a
 * per-company override, and an optional per-grower override, each stored as soon as a bound
 * property is set. SetCrop must run before any setter, because it supplies the crop, company and
 * grower that every setter and GetCompanyCropSetting dereference. SetCrop fills the backing fields
 * directly and raises change notifications itself, so loading never writes to storage. Each setter
 * reloads its record and writes only when the stored value differs. For the company or grower
 * level, the first edit looks up or creates the CompanyCropSetting record through
 * GetCompanyCropSetting.
 */
using CropRecordsClientDB;
using System;
using System.ComponentModel;
using System.Linq;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.UserView.CropSettings
{
    [SRDITransient]
    public class CropSettingsView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Source of the CompanyCropSetting records for a company; both SetCrop and
        /// GetCompanyCropSetting query it.
        /// </summary>
        private readonly CompanyCropSetting_Manager _companyCropSettingManager;
        private Company _company;
        private ClientDeviceUser _clientDeviceUser;
        private Crop _crop;
        private Company _grower;
        /// <summary>
        /// Company-level record for the current crop; null after SetCrop when none exists, then
        /// looked up or created by the first company setter.
        /// </summary>
        private CompanyCropSetting _companyCropSetting;
        /// <summary>
        /// Grower-level record for the current crop, handled like _companyCropSetting but only
        /// touched while _grower is non-null.
        /// </summary>
        private CompanyCropSetting _growerCropSetting;

        #region Constructors

        public CropSettingsView_ViewModel(CompanyCropSetting_Manager companyCropSettingManager)
        {
            _companyCropSettingManager = companyCropSettingManager;

            // Fills the fixed fertilizer limit group list once, so bindings see the choices before
            // SetCrop is called.
            GetFertilizerLimitGroups();
        }

        #endregion

        #region Disposable
        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion
        #region Overrides

        /// <summary>
        /// Reports the WPF view type paired with this view model.
        /// </summary>
        public override Type WPFViewType() { return typeof(CropSettingsView); }

        #endregion

        #region Public Properties

        /// <summary>
        /// Choice list for the fert limit group properties; built by GetFertilizerLimitGroups, not
        /// loaded from storage.
        /// </summary>
        public BindingList<string> FertilizerLimitGroups { get; set; } = new BindingList<string>();

        public bool IsAdministrator
        {
            get { return _isAdministrator; }
            set { _isAdministrator = value; RaisePropertyChanged("IsAdministrator"); }
        }
        public string Country
        {
            get { return country; }
            set { country = value; RaisePropertyChanged("Country"); }
        }
        /// <summary>
        /// Read-only to bindings; SetCrop assigns the backing field and raises the notification
        /// itself, as it also does for CompanyName and GrowerName.
        /// </summary>
        public string CropName
        {
            get { return cropName; }
        }


        public string CompanyName
        {
            get { return companyName; }
        }


        /// <summary>
        /// Empty when SetCrop is given no grower.
        /// </summary>
        public string GrowerName
        {
            get { return growerName; }
        }

        /// <summary>
        /// Writes straight into the Crop passed to SetCrop; _crop is dereferenced without a null
        /// check, so SetCrop must have run.
        /// </summary>
        public string DefaultVRShortName
        {
            get { return defaultVRShortName; }
            set
            {
                defaultVRShortName = value;
                RaisePropertyChanged("DefaultVRShortName");
                // Reloading first makes the comparison use the stored value rather than the one in
                // memory, so Save runs only on a real change; for example, setting "X" when
                // storage already holds "X" saves nothing.
                _crop.Reload();
                if (_crop.VRShortName != defaultVRShortName)
                {
                    _crop.VRShortName = defaultVRShortName;
                    _crop.Save();
                }
            }
        }

        /// <summary>
        /// Same reload, compare and save sequence as DefaultVRShortName, applied to the crop's
        /// VRFertLimitGroup.
        /// </summary>
        public string DefaultVRFertLimitGroup
        {
            get { return defaultVRFertLimitGroup; }
            set
            {
                defaultVRFertLimitGroup = value;
                RaisePropertyChanged("DefaultVRFertLimitGroup");
                _crop.Reload();
                if (_crop.VRFertLimitGroup != defaultVRFertLimitGroup)
                {
                    _crop.VRFertLimitGroup = defaultVRFertLimitGroup;
                    _crop.Save();
                }
            }
        }

        /// <summary>
        /// Same sequence again for the crop's VRPrescFileShortName.
        /// </summary>
        public string DefaultVRPrescFileShortName
        {
            get { return defaultVRPrescFileShortName; }
            set
            {
                defaultVRPrescFileShortName = value;
                RaisePropertyChanged("DefaultVRPrescFileShortName");
                _crop.Reload();
                if (_crop.VRPrescFileShortName != defaultVRPrescFileShortName)
                {
                    _crop.VRPrescFileShortName = defaultVRPrescFileShortName;
                    _crop.Save();
                }
            }
        }

        /// <summary>
        /// Persists to the company's own setting record; the field and notification update before
        /// any storage work, so the UI already shows the new value if a later step throws.
        /// </summary>
        public string CompanyVRShortName
        {
            get { return companyVRShortName; }
            set
            {
                companyVRShortName = value;
                RaisePropertyChanged("CompanyVRShortName");
                // With no record yet, GetCompanyCropSetting finds one or creates and saves a new
                // one; otherwise the held record is reloaded so the comparison below sees current
                // stored data.
                if (_companyCropSetting == null)
                {
                    _companyCropSetting = GetCompanyCropSetting(_company);
                }
                else
                {
                    _companyCropSetting.Reload();
                }
                if (_companyCropSetting != null && _companyCropSetting.VRShortName != companyVRShortName)
                {

                    _companyCropSetting.VRShortName = companyVRShortName;
                    _companyCropSetting.Save();
                }
            }
        }

        /// <summary>
        /// Same lookup-or-reload then compare-and-save sequence as CompanyVRShortName, for
        /// VRFertLimitGroup.
        /// </summary>
        public string CompanyVRFertLimitGroup
        {
            get { return companyVRFertLimitGroup; }
            set
            {
                companyVRFertLimitGroup = value;
                RaisePropertyChanged("CompanyVRFertLimitGroup");
                if (_companyCropSetting == null)
                {
                    _companyCropSetting = GetCompanyCropSetting(_company);
                }
                else
                {
                    _companyCropSetting.Reload();
                }
                if (_companyCropSetting != null && _companyCropSetting.VRFertLimitGroup != companyVRFertLimitGroup)
                {
                    _companyCropSetting.VRFertLimitGroup = companyVRFertLimitGroup;
                    _companyCropSetting.Save();
                }
            }
        }

        /// <summary>
        /// Same sequence again for VRPrescFileShortName.
        /// </summary>
        public string CompanyVRPrescFileShortName
        {
            get { return companyVRPrescFileShortName; }
            set
            {
                companyVRPrescFileShortName = value;
                RaisePropertyChanged("CompanyVRPrescFileShortName");
                if (_companyCropSetting == null)
                {
                    _companyCropSetting = GetCompanyCropSetting(_company);
                }
                else
                {
                    _companyCropSetting.Reload();
                }

                if (_companyCropSetting != null && _companyCropSetting.VRPrescFileShortName != companyVRPrescFileShortName)
                {
                    _companyCropSetting.VRPrescFileShortName = companyVRPrescFileShortName;
                    _companyCropSetting.Save();
                }
            }
        }

        /// <summary>
        /// Grower counterpart of CompanyVRShortName, reusing GetCompanyCropSetting with the grower
        /// passed as the company.
        /// </summary>
        public string GrowerVRShortName
        {
            get { return growerVRShortName; }
            set
            {
                growerVRShortName = value;
                RaisePropertyChanged("GrowerVRShortName");
                // Without a grower only the field and notification change; nothing is stored.
                if (_grower != null)
                {
                    if (_growerCropSetting == null)
                    {
                        _growerCropSetting = GetCompanyCropSetting(_grower);
                    }
                    else
                    {
                        _growerCropSetting.Reload();
                    }
                    if (_growerCropSetting != null && _growerCropSetting.VRShortName != growerVRShortName)
                    {
                        _growerCropSetting.VRShortName = growerVRShortName;
                        _growerCropSetting.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Grower counterpart of CompanyVRFertLimitGroup; nothing is stored when _grower is null.
        /// </summary>
        public string GrowerVRFertLimitGroup
        {
            get { return growerVRFertLimitGroup; }
            set
            {
                growerVRFertLimitGroup = value;
                RaisePropertyChanged("GrowerVRFertLimitGroup");
                if (_grower != null)
                {
                    if (_growerCropSetting == null)
                    {
                        _growerCropSetting = GetCompanyCropSetting(_grower);
                    }
                    else
                    {
                        _growerCropSetting.Reload();
                    }
                    if (_growerCropSetting != null && _growerCropSetting.VRFertLimitGroup != growerVRFertLimitGroup)
                    {
                        _growerCropSetting.VRFertLimitGroup = growerVRFertLimitGroup;
                        _growerCropSetting.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Grower counterpart of CompanyVRPrescFileShortName, with the same null-grower skip.
        /// </summary>
        public string GrowerVRPrescFileShortName
        {
            get { return growerVRPrescFileShortName; }
            set
            {
                growerVRPrescFileShortName = value;
                RaisePropertyChanged("GrowerVRPrescFileShortName");
                if (_grower != null)
                {
                    if (_growerCropSetting == null)
                    {
                        _growerCropSetting = GetCompanyCropSetting(_grower);
                    }
                    else
                    {
                        _growerCropSetting.Reload();
                    }
                    if (_growerCropSetting != null && _growerCropSetting.VRPrescFileShortName != growerVRPrescFileShortName)
                    {
                        _growerCropSetting.VRPrescFileShortName = growerVRPrescFileShortName;
                        _growerCropSetting.Save();
                    }
                }
            }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the setting record that matches the current crop for the given company. When
        /// none exists, it creates and saves a blank one holding just the company and crop IDs, so
        /// callers get a stored record either way. Depends on _crop set by SetCrop.
        /// </summary>
        private CompanyCropSetting GetCompanyCropSetting(Company company)
        {
            CompanyCropSetting companyCropSetting = null;

            // FirstOrDefault takes the first match if the manager returns several records for the
            // same crop.
            CompanyCropSetting existingCompanyCropSetting = _companyCropSettingManager.CompanyCropSettings(company).FirstOrDefault(t => t.CropID == _crop.CropID);
            if (existingCompanyCropSetting != null)
            {
                companyCropSetting = existingCompanyCropSetting;
            }
            else
            {
                // Built from the crop's DBInfo and saved at once, so merely editing a company or
                // grower value creates the record.
                companyCropSetting = new CompanyCropSetting(_crop.DBInfo);
                companyCropSetting.CompanyID = company.CompanyID;
                companyCropSetting.CropID = _crop.CropID;
                companyCropSetting.Save();
            }

            return companyCropSetting;

        }

        /// <summary>
        /// Resets the list to a fixed set of ten crop names; clearing first keeps repeated calls
        /// from duplicating entries.
        /// </summary>
        private void GetFertilizerLimitGroups()
        {
            ViewModelBase_Manager.ClearBindingList(FertilizerLimitGroups);
            FertilizerLimitGroups.Add("Canola");
            FertilizerLimitGroups.Add("Barley");
            FertilizerLimitGroups.Add("Wheat");
            FertilizerLimitGroups.Add("Oats");
            FertilizerLimitGroups.Add("Flax");
            FertilizerLimitGroups.Add("Peas");
            FertilizerLimitGroups.Add("Soybeans");
            FertilizerLimitGroups.Add("Canaryseed");
            FertilizerLimitGroups.Add("Lentils");
            FertilizerLimitGroups.Add("Mustard");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Loads all three levels for the given crop and must precede any property set. Backing
        /// fields are assigned directly rather than through the setters, so loading triggers no
        /// Reload or Save; each field is then announced with RaisePropertyChanged.
        /// </summary>
        public void SetCrop(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, Crop crop, Company grower, bool showGrower)
        {
            App = app;
            _company = company;
            _crop = crop;
            _grower = grower;
            _clientDeviceUser = clientDeviceUser;
            IsAdministrator = _clientDeviceUser.IsAdministrator;

            cropName = crop.CropName;
            RaisePropertyChanged("CropName");

            // Only an empty string maps to Canada; a null Country is passed through unchanged.
            country = crop.Country == "" ? "Canada" : crop.Country;
            RaisePropertyChanged("Country");


            companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");

            // For a crop named Wheat this gives "Crop Settings-Wheat".
            HeaderText = $"Crop Settings-{crop.CropName}";

            defaultVRShortName = crop.VRShortName;
            defaultVRFertLimitGroup = crop.VRFertLimitGroup;
            defaultVRPrescFileShortName = crop.VRPrescFileShortName;
            RaisePropertyChanged("DefaultVRShortName");
            RaisePropertyChanged("DefaultVRFertLimitGroup");
            RaisePropertyChanged("DefaultVRPrescFileShortName");

            // Cleared first so a crop with no company record shows empty values rather than those
            // of a previously loaded crop.
            companyVRShortName = "";
            companyVRFertLimitGroup = "";
            companyVRPrescFileShortName = "";
            // Only looks up; unlike GetCompanyCropSetting it never creates a record, leaving
            // _companyCropSetting null until a company value is edited.
            _companyCropSetting = _companyCropSettingManager.CompanyCropSettings(company).FirstOrDefault(t => t.CropID == crop.CropID);
            if (_companyCropSetting != null)
            {
                companyVRShortName = _companyCropSetting.VRShortName;
                companyVRFertLimitGroup = _companyCropSetting.VRFertLimitGroup;
                companyVRPrescFileShortName = _companyCropSetting.VRPrescFileShortName;
            }
            RaisePropertyChanged("CompanyVRShortName");
            RaisePropertyChanged("CompanyVRFertLimitGroup");
            RaisePropertyChanged("CompanyVRPrescFileShortName");


            growerVRShortName = "";
            growerVRFertLimitGroup = "";
            growerVRPrescFileShortName = "";
            growerName = "";
            // Grower values and name stay empty when no grower is given.
            if (grower != null)
            {
                _growerCropSetting = _companyCropSettingManager.CompanyCropSettings(grower).FirstOrDefault(t => t.CropID == crop.CropID);
                if (_growerCropSetting != null)
                {
                    growerVRShortName = _growerCropSetting.VRShortName;
                    growerVRFertLimitGroup = _growerCropSetting.VRFertLimitGroup;
                    growerVRPrescFileShortName = _growerCropSetting.VRPrescFileShortName;
                }
                growerName = grower.CompanyName;
            }
            RaisePropertyChanged("GrowerVRShortName");
            RaisePropertyChanged("GrowerVRFertLimitGroup");
            RaisePropertyChanged("GrowerVRPrescFileShortName");
            RaisePropertyChanged("GrowerName");

            // Set through its property so bindings are notified.
            ShowGrower = showGrower;
        }

        #endregion


        /// <summary>
        /// Bound flag assigned from SetCrop's showGrower argument; it triggers no storage work.
        /// </summary>
        public bool ShowGrower
        {
            get { return showGrower; }
            set
            {
                showGrower = value;
                RaisePropertyChanged("ShowGrower");
            }
        }



        /// <summary>
        /// Backing fields for the bound strings; Country starts as Canada and the rest as empty
        /// until SetCrop runs.
        /// </summary>
        private string country = "Canada";
        private string cropName = "";
        private string companyName = "";
        private string growerName = "";

        private string defaultVRShortName = "";
        private string defaultVRFertLimitGroup = "";
        private string defaultVRPrescFileShortName = "";

        private string companyVRShortName = "";
        private string companyVRFertLimitGroup = "";
        private string companyVRPrescFileShortName = "";

        private string growerVRShortName = "";
        private string growerVRFertLimitGroup = "";
        private string growerVRPrescFileShortName = "";
        private bool _isAdministrator;
        private bool showGrower = false;
    }

}
