/*
 * Backs one row in a list of farms. SetFarm copies the farm's name and reads the user's farm
 * contact and the company's farm permissions to set the two archive flags without running their
 * setters. Setting ArchiveForUser writes the contact's Obsolete flag and saves it, while setting
 * ArchiveForCompany archives or unarchives the farm for the user's company. SetFarm must run
 * before either setter or the edit command, because they use the farm and company it stores.
 * Refresh reloads the farm and reruns SetFarm, and rows sort by farm name.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Models;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.User_AddEditFarms
{
    [SRDITransient]
    public class User_AddEditFarmsView_Row_ViewModel : ViewModelBase, IComparable<User_AddEditFarmsView_Row_ViewModel>
    {
        private readonly FarmSettingsView_TabNavigator _farmSettingsViewTabNavigator;
        private IFarmRepository _farmRepository;
        public override Guid ID
        {
            // Stays Guid.Empty until SetFarm has run.
            get { return farmID; }
        }
        Guid farmID = Guid.Empty;
        private Farm_Desktop farm;
        private ClientDeviceUser _clientDeviceUser;
        Company _company;

        public string FarmName
        {
            get
            {
                return _farmName;
            }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }
        string _farmName;

        bool archiveForUser = false;
        public bool ArchiveForUser
        {
            get
            {
                return archiveForUser;
            }
            set
            {
                archiveForUser = value;
                RaisePropertyChanged("ArchiveForUser");
                // A null contact means the user has no link to this farm, so only the flag changes
                // and nothing is saved; comparing with Obsolete first avoids a save when the value
                // is already the same.
                FarmContact farmContact = Farm_Manager.GetFarmContact(farm, _clientDeviceUser.Contact);
                if (farmContact is not null && farmContact.Obsolete != archiveForUser)
                {
                    farmContact.Obsolete = archiveForUser;
                    farmContact.Save();
                }
            }
        }

        bool _archiveForCompany = false;
        public bool ArchiveForCompany
        {
            get
            {
                return _archiveForCompany;
            }
            set
            {
                _archiveForCompany = value;
                RaisePropertyChanged("ArchiveForCompany");
                // Every assignment calls the archiver, even when the value is unchanged, so
                // binding this property to a control that re-sets it repeats the archive or
                // unarchive call.
                if (_archiveForCompany)
                    FarmArchiver.ArchiveFarmForCompany(farm, _company, _farmRepository);
                else
                    FarmArchiver.UnArchiveFarmForCompany(farm, _company);
            }
        }
        ICommand _editCommand;

        public User_AddEditFarmsView_Row_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IFarmRepository farmRepository,
            FarmSettingsView_TabNavigator farmSettingsViewTabNavigator)
        {
            _farmSettingsViewTabNavigator = farmSettingsViewTabNavigator;
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _farmRepository = farmRepository;
        }

        public void SetFarm(Farm_Desktop farm)
        {
            farmID = farm.FarmID;
            _company = _clientDeviceUser.Contact.Company;
            this.farm = farm;
            FarmName = farm.FarmName;
            RaisePropertyChanged("GrowerGroupName");
            RaisePropertyChanged("FileSyncDirectoryName");
            FarmContact farmContact = Farm_Manager.GetFarmContact(farm, _clientDeviceUser.Contact);
            // Writes the backing fields directly, so loading a farm never writes back through the
            // setters; the change events are raised together at the end instead.
            if (farmContact is not null)
                archiveForUser = farmContact.Obsolete;
            else
                archiveForUser = false;

            List<CompanyFarmPermission> companyFarmPermissions = Farm_Manager.CompanyFarmPermissionsForCompany(farm, _company);
            // Example: no permissions gives false; two permissions that are both inactive give
            // true; any active permission gives false.
            if (companyFarmPermissions.Count == 0)
            {
                _archiveForCompany = false;
            }
            else
            {
                _archiveForCompany = !companyFarmPermissions.Any(t => t.Active);
            }
            RaisePropertyChanged("ArchiveForUser");
            RaisePropertyChanged("ArchiveForCompany");
        }

        public override void Refresh()
        {
            // Reloads the farm first so SetFarm re-reads the current name and archive state rather
            // than cached values.
            farm?.Reload();
            SetFarm(farm);
        }

        public ICommand EditCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return _editCommand ??= new DelegateCommand(EditAction);
            }
        }

        public void EditAction()
        {
            // Opens the settings for this row's farm in the tabbed view that hosts this row.
            _farmSettingsViewTabNavigator.DisplayFarmSettingsView(TabbedView, farm);
        }

        public int CompareTo(User_AddEditFarmsView_Row_ViewModel other)
        {
            // Orders rows by farm name with culture-sensitive string comparison, so sorting a list
            // of rows puts them in alphabetical order.
            return _farmName.CompareTo(other.FarmName);
        }
    }
}
