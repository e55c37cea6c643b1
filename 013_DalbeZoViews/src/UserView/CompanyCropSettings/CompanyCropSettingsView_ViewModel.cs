/*
 * Lists the crops for a country as rows, each showing the company's or grower's settings, with an
 * option to show only favorites. SetApp must run first; it sets the header and builds the rows.
 * Changing Country or CropsViewFilter rebuilds the whole list through GetCrops, while setting and
 * crop notifications refresh only the rows whose crop ID matches.
 */
using DalbeZo.Views.MainWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace DalbeZo.Views.UserView.CompanyCropSettings
{
    [SRDITransient]
    public class CompanyCropSettingsView_ViewModel : ViewModelBase
    {
        ClientDeviceUser _clientDeviceUser;
		CompanyCropSetting_Manager _companyCropSettingManager;

        Company _company;
        Company _grower;
        DBInfo _dbinfo;
        string _country;
        bool _onlyShowFavorites;
        string _cropsViewFilter;
        string _companyName;
        bool _deleteButtonIsEnabled;

        public CompanyCropSettingsView_ViewModel(ClientDeviceUser clientDeviceUser,
                                                 CompanyCropSetting_Manager companyCropSettingManager)
        {
			_clientDeviceUser = clientDeviceUser;
            _companyCropSettingManager = companyCropSettingManager;
            Crops = new BindingList<CompanyCropSettingsView_Row_ViewModel>();

            // These defaults agree with _onlyShowFavorites, which stays false until the filter
            // changes.
            this._country = "Canada";
            _cropsViewFilter = "View All Crops";
            _companyName = "";
        }

        public BindingList<CompanyCropSettingsView_Row_ViewModel> Crops { get; set; }

        public override Type WPFViewType()
        {
            return typeof(CompanyCropSettingsView);
        }

        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                RaisePropertyChanged("Country");
                GetCrops(_country, _onlyShowFavorites);
            }
        }

        public string CropsViewFilter
        {
            get { return _cropsViewFilter; }
            set
            {
                _cropsViewFilter = value;
                RaisePropertyChanged("CropsViewFilter");

                // Only the exact text "View All Crops" shows every crop; any other filter value
                // shows favorites only.
                if (_cropsViewFilter == "View All Crops")
                {
                    _onlyShowFavorites = false;
                }
                else
                {
                    _onlyShowFavorites = true;
                }

                GetCrops(_country, _onlyShowFavorites);
            }
        }

        public string CompanyName
        {
            get { return _companyName; }
        }

        public void SetApp(CropRecordsApp app, Company company, Company grower)
        {
            App = app;
            _dbinfo = company.DBInfo;
            _company = company;
            _grower = grower;
			// Shows the grower's name when a grower is given, otherwise the company's.
			_companyName = _grower != null ? _grower.CompanyName : _company.CompanyName;
            RaisePropertyChanged("CompanyName");

            _deleteButtonIsEnabled = false;

            string growerCompanyName = _grower != null ? _grower.CompanyName : _company.CompanyName;
            HeaderText = string.Format("Company Crop Settings-{0}", growerCompanyName);
            GetCrops(_country, _onlyShowFavorites);
        }

        void GetCrops(string country, bool onlyShowFavorites)
        {
            ViewModelBase_Manager.ClearBindingList(Crops);

			// Settings are fetched once per rebuild, from the grower if one is set and otherwise
			// from the company, and they are matched to crops by CropID.
			List<CompanyCropSetting> companyCropSettings = _grower != null ? _companyCropSettingManager.CompanyCropSettings(_grower) : _companyCropSettingManager.CompanyCropSettings(_company);

			foreach (Crop crop in CropRecordsClientDB.Common.Crops (_dbinfo, country))
            {
                // Each crop resolves a row from the current user's service provider, which
                // supplies the row's constructor services. TabbedView is set before SetCompanyCrop
                // so that the row's edit command can open its tab.
                var view = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<CompanyCropSettingsView_Row_ViewModel>();
                view.TabbedView = TabbedView;

                bool favorite = false;
                var foundCompanyCropSetting = companyCropSettings.FirstOrDefault(t => t.CropID == crop.CropID);
                if (foundCompanyCropSetting != null)
                {
                    favorite = foundCompanyCropSetting.Favorite;
                }

                // A crop with no stored setting counts as not a favorite, so it is hidden when
                // only favorites are shown.
                if ((onlyShowFavorites == false) || (favorite == true))
                {
                    view.SetCompanyCrop(App, crop, _clientDeviceUser,
                                        _company,
                                        _grower,
                                        foundCompanyCropSetting);
                    Crops.Add(view);
                }
            }
        }

        public bool DeleteButtonIsEnabled
        {
            get { return _deleteButtonIsEnabled; }
            set
            {
                _deleteButtonIsEnabled = value;
                OnPropertyChanged("DeleteButtonIsEnabled");
            }
        }
        
        /// <summary>
        /// Registers both handlers weakly, and only while SubscribedToEvents is false.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, CompanyCropSetting_EventArgs>.AddHandler(App.crNotificationSource, "CompanyCropSetting_Event", On_CompanyCropSetting_Event);
                WeakEventManager<CREventSource, Crop_EventArgs>.AddHandler(App.crNotificationSource, "Crop_Event", On_Crop_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, CompanyCropSetting_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyCropSetting_Event", On_CompanyCropSetting_Event);
                WeakEventManager<CREventSource, Crop_EventArgs>.RemoveHandler(App.crNotificationSource, "Crop_Event", On_Crop_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// A setting event refreshes the rows that match the event's crop ID, whatever its verb,
        /// without rebuilding the list.
        /// </summary>
        public void On_CompanyCropSetting_Event(object Source, CompanyCropSetting_EventArgs args)
        {
            ViewModelBase_Manager.RefreshMatchingItems(Crops, args.CropID);
        }

        public void On_Crop_Event(object Source, Crop_EventArgs args)
        {
            // Create events are ignored, so a new crop appears only after GetCrops runs again.
            if ((args.EventTypeVerb == CREventTypeVerb.Update) ||
                (args.EventTypeVerb == CREventTypeVerb.Destroy))
            {
                ViewModelBase_Manager.RefreshMatchingItems(Crops, args.CropID);
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Crops);
            base.Dispose();
        }
    }
}
