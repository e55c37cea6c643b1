/*
 * Wraps one CropInsectSeverity entity for a row of the crop admin editor and holds its UserControl
 * code-behind. SetApp copies the severity text and ID, and Severity edits are saved back to the
 * database. CompareTo orders rows by the entity's SortOrder, which the parent insect view model
 * relies on when re-sorting after moves.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.Crops {
    public class AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel : ViewModelBase,
        IComparable<AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel> {

        /// <summary>
        /// This stays Guid.Empty until SetApp copies the entity's ID.
        /// </summary>
        private Guid cropInsectSeverityID = Guid.Empty;
        private string severity = "";

        private ClientDeviceUser clientDeviceUser;
        private DBInfo dbinfo;
        private CropInsectSeverity cropInsectSeverity;

        private bool isSelected;

        public CropInsectSeverity CropInsectSeverity => cropInsectSeverity;

        public override Guid ID => cropInsectSeverityID;

        public Guid CropInsectSeverityID => cropInsectSeverityID;

        public bool IsSelected {
            get => isSelected;
            set {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public string Severity {
            get => severity;
            set {
                // The field and notification update first. The entity is then reloaded and saved
                // only when its stored Severity differs, so setting "Heavy" over a stored "Heavy"
                // writes nothing. SetApp must have run.
                severity = value;

                RaisePropertyChanged("Severity");

                cropInsectSeverity.Reload();
                if (cropInsectSeverity.Severity != severity) {
                    cropInsectSeverity.Severity = severity;
                    cropInsectSeverity.Save();
                }
            }
        }

        public AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel() {
        }

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropInsectSeverity cropInsectSeverity) {
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            dbinfo = clientDeviceUser.UserDB.dbinfo;
            this.cropInsectSeverity = cropInsectSeverity;

            // Setting the field rather than the property keeps loading from triggering a reload
            // and save.
            severity = this.cropInsectSeverity.Severity;
            cropInsectSeverityID = this.cropInsectSeverity.CropInsectSeverityID;

            RaisePropertyChanged("Severity");
        }

        public override void Refresh() {
            SetApp(App, clientDeviceUser, cropInsectSeverity);
        }

        #region Commands

        public ICommand DeleteCommand {
            get {
                return new DelegateCommand(async () => {
                    // Deletes only the database record, and does nothing before SetApp.
                    cropInsectSeverity?.Delete();
                });
            }
        }

        #endregion

        #region Notifications

        public override void SubscribeEvents() {
            if (!SubscribedToEvents) {
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents() {
            if (SubscribedToEvents) {
            }
            base.UnsubscribeEvents();
        }

        #endregion

        #region Dispose

        public override void Dispose() {
            base.Dispose();
        }

        #endregion

        #region IComparable

        public int CompareTo(AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel other) {
            // Compares by SortOrder rather than text, so a re-sort follows the database order.
            // This requires both rows to have had SetApp called.
            return CropInsectSeverity.SortOrder.CompareTo(other.CropInsectSeverity.SortOrder);
        }

        #endregion
    }

    public partial class AdminCropsView_SelectedCropView_CropInsectSeverity : UserControl {
        public AdminCropsView_SelectedCropView_CropInsectSeverity() {
            InitializeComponent();
        }
    }
}
