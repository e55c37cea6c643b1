/*
 * Holds the view model for one crop insect row in the crop admin editor, together with the
 * code-behind for its UserControl. The view model wraps a CropInsect entity, writes name edits
 * back to the database, and keeps a BindingList of insect severity view models plus a comma-joined
 * preview. SetApp must be called before anything else, and Refresh reruns it. Add and paste save
 * new severities, and the list grows only when On_CropInsectSeverity_Event sees a matching Create
 * notification. Up and down moves are done in the database, after which every child is reloaded
 * and the list is re-sorted by SortOrder.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.EditDropDowns.Crops {
    public class AdminCropsView_SelectedCropView_CropInsect_ViewModel : ViewModelBase,
        IComparable<AdminCropsView_SelectedCropView_CropInsect_ViewModel> {
        /// <summary>
        /// These stay at Guid.Empty and empty strings until SetApp fills them from the entity.
        /// </summary>
        private Guid cropInsectID = Guid.Empty;
        private string cropInsectName = "";
        private string cropInsectSeveritiesPreview = "";

        /// <summary>
        /// All three are assigned only by SetApp. dbinfo being non-null is the sign, used in
        /// On_CropInsectSeverity_Event, that SetApp has run.
        /// </summary>
        private ClientDeviceUser clientDeviceUser;
        private DBInfo dbinfo;
        private CropInsect selectedCropInsect;

        private bool isSelected;
        private bool showSeverities;

        public CropInsect SelectedCropInsect => selectedCropInsect;

        public override Guid ID => cropInsectID;

        public Guid CropInsectID => cropInsectID;

        public bool IsSelected {
            get => isSelected;
            set {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public string CropInsectName {
            get => cropInsectName;
            set {
                // The field and the notification update first. The entity is then reloaded and
                // saved only if its stored InsectName differs from the new value, so re-entering
                // an unchanged name causes no write. This needs selectedCropInsect, and so SetApp,
                // to be set.
                cropInsectName = value;

                RaisePropertyChanged("CropInsectName");

                selectedCropInsect.Reload();
                if (selectedCropInsect.InsectName != cropInsectName) {
                    selectedCropInsect.InsectName = cropInsectName;
                    selectedCropInsect.Save();
                }
            }
        }

        public string CropInsectSeveritiesPreview {
            get => cropInsectSeveritiesPreview;
            set {
                cropInsectSeveritiesPreview = value;
                RaisePropertyChanged("CropInsectSeveritiesPreview");
            }
        }

        private void RefreshCropInsectSeveritiesPreview() {
            // Builds the preview from the current child rows. "Light" and "Heavy" become
            // "Light,Heavy", and no rows give "(No Severities)".
            List<string> cropInsectSeverities = new List<string>();
            foreach (AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel cropInsectSeverity in CropInsectSeverities) {
                cropInsectSeverities.Add(cropInsectSeverity.Severity);
            }
            if (cropInsectSeverities.Count == 0) {
                CropInsectSeveritiesPreview = "(No Severities)";
                return;
            }
            CropInsectSeveritiesPreview = string.Join(",", cropInsectSeverities);
        }

        public bool ShowSeverities {
            get => showSeverities;
            set {
                showSeverities = value;
                RaisePropertyChanged("ShowSeverities");
            }
        }

        /// <summary>
        /// This single instance is cleared and refilled in place rather than reassigned, so
        /// bindings keep tracking it.
        /// </summary>
        public BindingList<AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel> CropInsectSeverities { get; set; } =
            new BindingList<AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel>();

        public AdminCropsView_SelectedCropView_CropInsect_ViewModel() {
        }

        /// <summary>
        /// Both clientDeviceUser and cropInsect are dereferenced at once and must not be null.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropInsect cropInsect) {
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            dbinfo = clientDeviceUser.UserDB.dbinfo;
            selectedCropInsect = cropInsect;

            // Writing the backing fields avoids the CropInsectName setter, which would reload and
            // possibly save the entity during loading.
            cropInsectName = selectedCropInsect.InsectName;
            cropInsectID = selectedCropInsect.CropInsectID;

            RaisePropertyChanged("CropInsectName");

            // Clearing before the refill stops Refresh or a second call from doubling the rows.
            // Each severity of this insect gets its own child view model.
            ViewModelBase_Manager.ClearBindingList(CropInsectSeverities);
            foreach (CropInsectSeverity item in CropInsect_Manager.CropInsectSeverities(cropInsect)) {
                AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel cropInsectSeverity = new AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel();
                cropInsectSeverity.SetApp(app, clientDeviceUser, item);
                CropInsectSeverities.Add(cropInsectSeverity);
            }

            RefreshCropInsectSeveritiesPreview();
        }

        public override void Refresh() {
            // Reuses the stored app, user and entity, so a prior SetApp is required.
            SetApp(App, clientDeviceUser, selectedCropInsect);
        }

        #region Commands

        public ICommand DeleteCommand {
            get {
                return new DelegateCommand(async () => {
                    // With no entity set this does nothing. Only the database record is deleted;
                    // the view model itself is not removed from anything here.
                    selectedCropInsect?.Delete();
                });
            }
        }

        public ICommand AddCropInsectSeverityCommand {
            get {
                return new DelegateCommand(async () => {
                    // Saves a default severity under this insect. The row is not added here;
                    // On_CropInsectSeverity_Event adds it when the matching Create notification
                    // arrives.
                    CropInsectSeverity newCropInsectSeverity = new CropInsectSeverity(dbinfo);
                    newCropInsectSeverity.CropInsectID = selectedCropInsect.CropInsectID;
                    newCropInsectSeverity.Save();
                });
            }
        }

        public ICommand CropInsectSeveritiesUpCommand {
            get {
                return new DelegateCommand(async () => {
                    // The selection is collected in list order before any move is made.
                    List<CropInsectSeverity> cropInsectSeveritiesToMove = new List<CropInsectSeverity>();
                    foreach (AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel cropInsectSeverity in CropInsectSeverities) {
                        if (cropInsectSeverity.IsSelected) {
                            cropInsectSeveritiesToMove.Add(cropInsectSeverity.CropInsectSeverity);
                        }
                    }

                    foreach (CropInsectSeverity cropInsectSeverity in cropInsectSeveritiesToMove) {
                        CropInsectSeverity_Manager.MoveUp(cropInsectSeverity);
                    }
                    // All children reload, not only the moved ones, so any SortOrder the moves
                    // wrote to neighbouring rows is seen. Sort then orders the list through the
                    // child CompareTo on SortOrder.
                    foreach (AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel item in CropInsectSeverities) {
                        item.CropInsectSeverity.Reload();
                    }

                    BindingListHelper.Sort(CropInsectSeverities);

                });
            }
        }

        public ICommand CropInsectSeveritiesDownCommand {
            get {
                return new DelegateCommand(async () => {
                    List<CropInsectSeverity> cropInsectSeveritiesToMove = new List<CropInsectSeverity>();
                    foreach (AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel clientHandlerEquipment in CropInsectSeverities) {
                        if (clientHandlerEquipment.IsSelected) {
                            // Insert(0) reverses the selection so the lowest selected row moves
                            // down first. For example, rows 4 and 5 selected are handled as 5 then
                            // 4, the mirror image of the up command.
                            cropInsectSeveritiesToMove.Insert(0, clientHandlerEquipment.CropInsectSeverity);
                        }
                    }

                    foreach (CropInsectSeverity cropInsectSeverity in cropInsectSeveritiesToMove) {
                        CropInsectSeverity_Manager.MoveDown(cropInsectSeverity);
                    }
                    foreach (AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel item in CropInsectSeverities) {
                        item.CropInsectSeverity.Reload();
                    }

                    BindingListHelper.Sort(CropInsectSeverities);
                });
            }
        }

        public ICommand SeveritiesButtonCommand {
            get {
                return new DelegateCommand(async () => {
                    // Toggles the flag that shows or hides the severity rows.
                    ShowSeverities = !ShowSeverities;
                });
            }
        }

        public ICommand CopyAllCropInsectSeveritiesCommand {
            get {
                return new DelegateCommand(async () => {
                    List<string> cropInsectSeverities = new List<string>();
                    foreach (AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel item in CropInsectSeverities) {
                        cropInsectSeverities.Add(item.Severity);
                    }

                    // Nothing copied stores null instead of an empty list, and the paste command
                    // reads null as nothing to paste. A new copy overwrites the stored one.
                    CopyPaste_Manager.CropInsectSeverities = cropInsectSeverities.Count() > 0 ? cropInsectSeverities : null;
                });
            }
        }

        public ICommand CopySelectedCropInsectSeveritiesCommand {
            get {
                return new DelegateCommand(async () => {
                    // Same rule as copy-all, limited to rows whose IsSelected is true.
                    List<string> cropInsectSeverities = new List<string>();
                    foreach (AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel item in CropInsectSeverities) {
                        if (item.IsSelected) {
                            cropInsectSeverities.Add(item.Severity);
                        }
                    }

                    CopyPaste_Manager.CropInsectSeverities = cropInsectSeverities.Count() > 0 ? cropInsectSeverities : null;
                });
            }
        }

        public ICommand PasteCropInsectSeveritiesCommand {
            get {
                return new DelegateCommand(async () => {
                    if (CopyPaste_Manager.CropInsectSeverities != null) {
                        foreach (string newCropInsectSeverity in CopyPaste_Manager.CropInsectSeverities) {
                            // Exact, case-sensitive text matches against existing rows are
                            // skipped, and other strings are saved as new severities of this
                            // insect. They appear in the list through the Create notification.
                            if (!CropInsectSeverities.Any(t => t.Severity == newCropInsectSeverity)) {
                                CropInsectSeverity crop = new CropInsectSeverity(dbinfo);
                                crop.CropInsectID = selectedCropInsect.CropInsectID;
                                crop.Severity = newCropInsectSeverity;
                                crop.Save();
                            }
                        }
                    }
                });
            }
        }

        #endregion

        #region Notifications

        /// <summary>
        /// The weak handler does not keep this view model alive on the source. It is added only
        /// while SubscribedToEvents is false, checked before the base call.
        /// </summary>
        public override void SubscribeEvents() {
            if (!SubscribedToEvents) {
                WeakEventManager<CREventSource, CropInsectSeverity_EventArgs>.AddHandler(source: App.crNotificationSource, eventName: "CropInsectSeverity_Event", handler: On_CropInsectSeverity_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents() {
            if (SubscribedToEvents) {
                WeakEventManager<CREventSource, CropInsectSeverity_EventArgs>.RemoveHandler(source: App.crNotificationSource, eventName: "CropInsectSeverity_Event", handler: On_CropInsectSeverity_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_CropInsectSeverity_Event(object Source, CropInsectSeverity_EventArgs args) {
            // Only acts after SetApp and only for severities whose parent insect ID matches this
            // one.
            if (
                dbinfo != null &&
                args.CropInsectID == selectedCropInsect.CropInsectID
            ) {
                if (args.EventTypeVerb == CREventTypeVerb.Create) {
                    // The severity is loaded by ID and added only if it is still in the database.
                    CropInsectSeverity cropInsectSeverity = new CropInsectSeverity(dbinfo, args.CropInsectSeverityID);
                    if (cropInsectSeverity.ExistsInDatabase) {
                        AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel newModel = new AdminCropsView_SelectedCropView_CropInsectSeverity_ViewModel();

                        newModel.SetApp(App, clientDeviceUser, cropInsectSeverity);

                        CropInsectSeverities.Add(newModel);
                    }
                } else if (args.EventTypeVerb == CREventTypeVerb.Update) {
                } else if (args.EventTypeVerb == CREventTypeVerb.Destroy) {
                    ViewModelBase_Manager.RemoveMatchingItems(CropInsectSeverities, args.CropInsectSeverityID);
                }

                // Any matching event, Update included, recomputes the preview from the list.
                RefreshCropInsectSeveritiesPreview();
            }
        }

        #endregion

        #region Dispose

        public override void Dispose() {
            // Empties the child list before base disposal.
            ViewModelBase_Manager.ClearBindingList(CropInsectSeverities);
            base.Dispose();
        }

        #endregion

        #region IComparable

        public int CompareTo(AdminCropsView_SelectedCropView_CropInsect_ViewModel other) {
            // Orders insect rows by name using the culture-sensitive string.CompareTo.
            return CropInsectName.CompareTo(other.CropInsectName);
        }

        #endregion
    }

    public partial class AdminCropsView_SelectedCropView_CropInsect : UserControl {
        /// <summary>
        /// InitializeComponent loads the control's XAML layout.
        /// </summary>
        public AdminCropsView_SelectedCropView_CropInsect() {
            InitializeComponent();
        }
    }
}
