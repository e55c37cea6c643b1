/*
 * Represents one crop in the company crop settings list, combining the crop's own values with a
 * setting stored for the company or the grower. SetCompanyCrop fills the row and must run before
 * ID, Refresh or the commands are useful; Refresh reloads the stored objects and calls it again.
 * The favorite command creates a setting when none exists and saves the toggled value, and the
 * edit command opens the crop settings tab through the injected navigator. When a grower is given,
 * its setting takes precedence over the company's for both lookup and creation.
 */
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanyCropSettings
{
    [SRDITransient]
    public class CompanyCropSettingsView_Row_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Both services arrive through the constructor, because the parent resolves each row from
        /// the current user's service provider.
        /// </summary>
        CropSettingsView_TabNavigator _cropSettingsViewTabNavigator;
        CompanyCropSetting_Manager _companyCropSettingManager;

        Crop _crop;
        CompanyCropSetting _companyCropSetting;
        Company _company;
        Company _grower;
        ClientDeviceUser _clientDeviceUser;
        Guid _cropID;
        string _cropName;
        bool _favorite;
        string _vrShortName;
        string _vrFertLimitGroup;
        string _vrPrescFileShortName;

        public CompanyCropSettingsView_Row_ViewModel(CropSettingsView_TabNavigator cropSettingsViewTabNavigator,
                                                     CompanyCropSetting_Manager companyCropSettingManager)
        {
            _cropSettingsViewTabNavigator = cropSettingsViewTabNavigator;
            _companyCropSettingManager = companyCropSettingManager;

            _cropID = Guid.Empty;
        }

        /// <summary>
        /// The crop ID, which is Guid.Empty until SetCompanyCrop runs; the parent passes crop IDs
        /// to RefreshMatchingItems to find rows.
        /// </summary>
        public override Guid ID
        {
            get
            {
                return _cropID;
            }
        }

        public void SetCompanyCrop(CropRecordsApp app,
                                   Crop crop,
                                   ClientDeviceUser clientDeviceUser,
                                   Company company,
                                   Company grower,
                                   CompanyCropSetting companyCropSetting)
        {
            App = app;

            _crop = crop;
            _cropID = crop.CropID;

            _company = company;
            _grower = grower;
            _companyCropSetting = companyCropSetting;
            _clientDeviceUser = clientDeviceUser;
            _cropName = crop.CropName;

            // The crop's values are the defaults, and each non-empty value in the setting replaces
            // the matching one. For example, a crop short name of "WHT" with a setting value of ""
            // still shows "WHT".
            _vrShortName = crop.VRShortName;
            _vrFertLimitGroup = crop.VRFertLimitGroup;
            _vrPrescFileShortName = crop.VRPrescFileShortName;

            // Without a setting, Favorite keeps its current value, which is false on a new row.
            if (companyCropSetting != null)
            {
                _favorite = companyCropSetting.Favorite;

                if (companyCropSetting.VRShortName != "")
                {
                    _vrShortName = companyCropSetting.VRShortName;
                }
                if (companyCropSetting.VRFertLimitGroup != "")
                {
                    _vrFertLimitGroup = companyCropSetting.VRFertLimitGroup;
                }
                if (companyCropSetting.VRPrescFileShortName != "")
                {
                    _vrPrescFileShortName = companyCropSetting.VRPrescFileShortName;
                }
            }

			// The fields are set directly, so these notifications tell the view about the changed
			// values.
			OnPropertyChanged("VRShortName");
            OnPropertyChanged("VRFertLimitGroup");
            OnPropertyChanged("VRPrescFileShortName");

			OnPropertyChanged("Favorite");
        }

        /// <summary>
        /// Reloads the company, grower and setting from storage. When the row holds no setting, it
        /// looks one up without creating it, and then it refills the row.
        /// </summary>
        public override void Refresh()
        {
            _company.Reload();
            if (_grower != null)
            {
                _grower.Reload();
			}

            if (_companyCropSetting != null)
            {
				_companyCropSetting.Reload();
			}
            else
            {
				_companyCropSetting = GetCompanyCropSetting(false);
            }
			SetCompanyCrop(App, _crop, _clientDeviceUser, _company, _grower, _companyCropSetting);
        }

        /// <summary>
        /// Looks up the setting for this crop under the grower when one is set, otherwise under the
        /// company. When nothing is found and createNewIfDoesntExist is true, it saves a new
        /// setting under the same owner; otherwise it returns null.
        /// </summary>
        private CompanyCropSetting GetCompanyCropSetting(bool createNewIfDoesntExist)
        {
			CompanyCropSetting companyCropSetting = null;

			CompanyCropSetting foundCompanyCropSetting;
			if (_grower != null)
			{
				foundCompanyCropSetting = _companyCropSettingManager.CompanyCropSettings(_grower).FirstOrDefault(t => t.CropID == _crop.CropID);
			}
			else
			{
				foundCompanyCropSetting = _companyCropSettingManager.CompanyCropSettings(_company).FirstOrDefault(t => t.CropID == _crop.CropID);
			}
			if (foundCompanyCropSetting != null)
			{
				companyCropSetting = foundCompanyCropSetting;
			}
			else if (createNewIfDoesntExist == true)
			{
				companyCropSetting = new CompanyCropSetting(_crop.DBInfo)
				{
                    CompanyID = _grower != null ? _grower.CompanyID : _company.CompanyID,
                    CropID = _crop.CropID
                };
				companyCropSetting.Save();
			}

            return companyCropSetting;
        }

        public string CropName
        {
            get { return _cropName; }
            set
            {
                _cropName = value;
                OnPropertyChanged("CropName");
            }
        }

        public bool Favorite
        {
            get { return _favorite; }
            set
            {
                _favorite = value;
                OnPropertyChanged("Favorite");
            }
        }

        /// <summary>
        /// Edits to these values change only the row; nothing here saves them.
        /// </summary>
        public string VRShortName
        {
            get { return _vrShortName; }
            set
            {
                _vrShortName = value;
                OnPropertyChanged("VRShortName");
            }
        }

        public string VRFertLimitGroup
        {
            get { return _vrFertLimitGroup; }
            set
            {
                _vrFertLimitGroup = value;
                OnPropertyChanged("VRFertLimitGroup");
            }
        }
        public string VRPrescFileShortName
        {
            get { return _vrPrescFileShortName; }
            set
            {
                _vrPrescFileShortName = value;
                OnPropertyChanged("VRPrescFileShortName");
            }
        }

        private ICommand _favoriteCommand;
        public ICommand FavoriteCommand
        {
            get { return _favoriteCommand ?? (_favoriteCommand = new DelegateCommand(FavoriteAction)); }
        }

        /// <summary>
        /// Toggles the stored favorite flag, creating the setting first if the row has none.
        /// </summary>
        public void FavoriteAction()
        {
            bool newValue = !_favorite;

            if(_companyCropSetting == null)
            {
                _companyCropSetting = GetCompanyCropSetting(true);
            }
            
            if (_companyCropSetting != null)
            {
                // Reloading first means the comparison uses the stored value, and the save happens
                // only when it differs. The row's own Favorite is not changed here; it updates
                // when Refresh runs.
                _companyCropSetting.Reload();
                if (_companyCropSetting.Favorite != newValue)
                {
                    _companyCropSetting.Favorite = newValue;
                    _companyCropSetting.Save();
                }
            }
        }

        private ICommand _editCropSettingsCommand;
        public ICommand EditCropSettingsCommand
        {
            get { return _editCropSettingsCommand ?? (_editCropSettingsCommand = new DelegateCommand(EditCropSettingsAction)); }
        }

        /// <summary>
        /// isGrower is true only when a grower is set and its CompanyID differs from the company's.
        /// </summary>
        public void EditCropSettingsAction()
        {
			bool isGrower = false;
			if(_grower != null)
			{
                isGrower = _grower.CompanyID != _company.CompanyID;
			}
			else
			{
				isGrower = false;
			}

			_cropSettingsViewTabNavigator.DisplayCropSettingsView(this.TabbedView, _company, _crop, _grower, isGrower);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
