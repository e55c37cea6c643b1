/*
 * Wraps one crop development stage record so it can be edited in a list. SetApp must be called
 * first: it attaches the app, the user and the record, and copies the record's name and ID into
 * local fields. Renaming through CropDevelopmentStageName reloads the record and saves it only
 * when the stored name differs, so each edit goes straight to the database. Sorting compares the
 * records' SortOrder values, and the delete command passes the call to the record's own Delete.
 */
using CropRecordsClientDB;
using System.Windows.Input;
using System;
using CropRecordsWPF;
using JalmeDor;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public class AdminCropsView_SelectedCropView_CropStage_ViewModel : ViewModelBase, IComparable<AdminCropsView_SelectedCropView_CropStage_ViewModel>
    {
        ClientDeviceUser clientDeviceUser;
        DBInfo dbinfo;

        CropDevelopmentStage? selectedDevelopmentCropStage = null;

        private Guid cropDevelopmentStageID = Guid.Empty;
        public CropDevelopmentStage SelectedCropDevelopmentStage { get => selectedDevelopmentCropStage!; }

        public override Guid ID => cropDevelopmentStageID!;
        public Guid CropDevelopmentStageID { get => cropDevelopmentStageID!; }
        private string cropDevelopmentStageName = "";

        private bool isSelected = false;
        public bool IsSelected { get => isSelected; set { isSelected = value; OnPropertyChanged("IsSelected"); } }
        public string CropDevelopmentStageName
        {
            get => cropDevelopmentStageName;
            set
            {
                cropDevelopmentStageName = value;
                RaisePropertyChanged("CropDevelopmentStageName");
                selectedDevelopmentCropStage?.Reload();
                // Reload first pulls the stored value, so a save happens only on a real change;
                // setting "Flowering" again on a record already named "Flowering" writes nothing.
                if (selectedDevelopmentCropStage?.DevelopmentStage != cropDevelopmentStageName)
                {
                    selectedDevelopmentCropStage.DevelopmentStage = cropDevelopmentStageName;
                    selectedDevelopmentCropStage.Save();
                }
            }
        }
        public AdminCropsView_SelectedCropView_CropStage_ViewModel() : base() { }

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropDevelopmentStage cropDevelopmentStage)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.dbinfo = clientDeviceUser.UserDB.dbinfo;
            selectedDevelopmentCropStage = cropDevelopmentStage!;

            // Writes the backing field directly rather than going through the property setter, so
            // loading a record triggers no Reload or Save; the single notification below then
            // refreshes the binding.
            cropDevelopmentStageName = selectedDevelopmentCropStage.DevelopmentStage;
            cropDevelopmentStageID = selectedDevelopmentCropStage.CropDevelopmentStageID;

            RaisePropertyChanged("CropDevelopmentStageName");

        }

        public ICommand DeleteCommand => new DelegateCommand(async () =>
        {
            selectedDevelopmentCropStage?.Delete();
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

        public int CompareTo(AdminCropsView_SelectedCropView_CropStage_ViewModel? other)
        {
            // Orders by the record's SortOrder, so stages with values 1, 3 and 2 sort as 1, 2, 3;
            // SetApp must have run on both view models first.
            return this.SelectedCropDevelopmentStage.SortOrder.CompareTo(other.SelectedCropDevelopmentStage.SortOrder);
        }
    }
}
