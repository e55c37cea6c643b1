/*
 * Wraps one crop variety record so it can be edited in a list. SetApp attaches the app, the user
 * and the record, and copies the record's description and ID into local fields. Editing
 * CropVarietyName saves the new description to the record, but the setter refuses an empty value
 * and any edit on a row whose stored name is empty, and only re-notifies the binding. Refresh
 * reruns SetApp with the same record to reload its values. Delete marks the record obsolete, saves
 * it and disposes this view model, and sorting is by name.
 */
using CropRecordsClientDB;
using System.ComponentModel;
using System.Windows.Input;
using System;
using CropRecordsWPF;
using JalmeDor;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public class AdminCropsView_SelectedCropView_CropVariety_ViewModel : ViewModelBase, IComparable<AdminCropsView_SelectedCropView_CropVariety_ViewModel>
    {
        ClientDeviceUser? clientDeviceUser = null;
        DBInfo? dbinfo = null;

        CropVariety? selectedCropVariety = null;

        private Guid cropVarietyID = Guid.Empty;
        public CropVariety SelectedCropVariety { get => selectedCropVariety!; }

        public override Guid ID => cropVarietyID!;
        public Guid CropVarietyID { get => cropVarietyID!; }
        private string cropVarietyName = "";

        private bool isSelected = false;
        public bool IsSelected { get => isSelected; set { isSelected = value; OnPropertyChanged("IsSelected"); } }
        public string CropVarietyName
        {
            get => cropVarietyName;
            set
            {
                // Raising the notification without changing the field makes the bound text box
                // show the old name again, so clearing "Roma" to "" leaves "Roma" in place.
                if (IsNoVariety ||string.IsNullOrEmpty(value))
                {
                    RaisePropertyChanged("CropVarietyName");
                    return;
                }
                    
                
                cropVarietyName = value;
                RaisePropertyChanged("CropVarietyName");
                selectedCropVariety?.Reload();
                if (selectedCropVariety?.Description != cropVarietyName)
                {
                    selectedCropVariety.Description = cropVarietyName;
                    selectedCropVariety.Save();
                }
            }
        }
        /// <summary>
        /// True when the loaded description is empty; such a row stays read-only because the setter
        /// above rejects every edit to it.
        /// </summary>
        public bool IsNoVariety => string.IsNullOrEmpty(cropVarietyName);
        public AdminCropsView_SelectedCropView_CropVariety_ViewModel() : base() { }

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropVariety? cropVariety)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.dbinfo = clientDeviceUser.UserDB.dbinfo;
            selectedCropVariety = cropVariety!;

            cropVarietyName = selectedCropVariety.Description;
            cropVarietyID = selectedCropVariety.CropVarietyID;

            RaisePropertyChanged("CropVarietyName");

        }
        public override void Refresh()
        {
            SetApp(App, clientDeviceUser, selectedCropVariety);
        }
        public ICommand DeleteCommand => new DelegateCommand(async () =>
        {
            if(selectedCropVariety is not null)
            {
                // Flags the record as obsolete instead of deleting it, then saves that flag.
                selectedCropVariety.Obsolete = true;
                selectedCropVariety.Save();
                Dispose();
            }
        });



        public override void SubscribeEvents()
        {
            base.SubscribeEvents();

        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public int CompareTo(AdminCropsView_SelectedCropView_CropVariety_ViewModel? other)
        {
            // string.CompareTo orders the names by culture-sensitive comparison.
            return this.CropVarietyName.CompareTo(other.CropVarietyName);
        }
    }
}
