/*
 * Holds the view model for one editable severity level of a crop disease. SetApp stores the app,
 * the user and the severity record, and copies the record's text and ID without writing anything
 * back. Setting Severity afterwards reloads the record and saves it only when the stored text
 * differs. Refresh reruns SetApp with the same record, DeleteCommand deletes the record, and
 * CompareTo orders rows by the record's SortOrder.
 */
using System;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public class AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel : ViewModelBase,
        IComparable<AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel>
    {
        ClientDeviceUser clientDeviceUser;
        DBInfo dbinfo;

        public CropDiseaseSeverity CropDiseaseSeverity => cropDiseaseSeverity;
        public override Guid ID => cropDiseaseSeverityID;

        private Guid cropDiseaseSeverityID = Guid.Empty;
        public Guid CropDiseaseSeverityID { get => cropDiseaseSeverityID; }

        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        private string severity = "";
        CropDiseaseSeverity cropDiseaseSeverity;

        public string Severity
        {
            get { return severity; }
            // Needs SetApp to have run, because it dereferences the record. The reload happens
            // before the comparison, so an unchanged value is not saved again. For example,
            // entering "Mild" while the record already holds "Mild" raises the notification but
            // calls no Save.
            set
            {
                severity = value;
                RaisePropertyChanged("Severity");

                cropDiseaseSeverity.Reload();
                if (cropDiseaseSeverity.Severity != severity)
                {
                    cropDiseaseSeverity.Severity = severity;
                    cropDiseaseSeverity.Save();
                }
            }
        }

        public AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel()
        {
        }

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropDiseaseSeverity cropDiseaseSeverity)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            dbinfo = clientDeviceUser.UserDB.dbinfo;
            this.cropDiseaseSeverity = cropDiseaseSeverity;

            // Writes the backing field, not the property, so loading a record skips the
            // reload-and-save path in the Severity setter.
            severity = this.cropDiseaseSeverity.Severity;
            cropDiseaseSeverityID = this.cropDiseaseSeverity.CropDiseaseSeverityID;
            RaisePropertyChanged("Severity");
        }

        public override void Refresh()
        {
            SetApp(App, clientDeviceUser, cropDiseaseSeverity);
        }

        /// <summary>
        /// A new command is built on each read. The null-conditional call makes it do nothing
        /// before SetApp has set a record.
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand => new DelegateCommand(
            async () =>
            {
                cropDiseaseSeverity?.Delete();
            }
        );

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

        /// <summary>
        /// Compares the wrapped records' SortOrder values, so both rows need a record set by SetApp
        /// or this throws.
        /// </summary>
        public int CompareTo(AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel other)
        {
            return this.CropDiseaseSeverity.SortOrder.CompareTo(other.CropDiseaseSeverity.SortOrder);
        }
    }
}
