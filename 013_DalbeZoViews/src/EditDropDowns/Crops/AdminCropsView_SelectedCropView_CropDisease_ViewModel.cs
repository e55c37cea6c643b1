/*
 * Backs one crop disease row in the crop admin editor. It holds the disease entity, mirrors its
 * name, and keeps a BindingList of child severity view models along with a comma-joined preview of
 * them. SetApp must run first: it loads the entity's fields and builds the child list, and Refresh
 * repeats it. Name edits are written straight back to the database. The add, paste and delete
 * commands only save or delete entities, so the list changes when a matching CropDiseaseSeverity
 * notification reaches On_CropDiseaseSeverity_Event, while the up and down commands reorder in the
 * database and then re-sort the list.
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
    public class AdminCropsView_SelectedCropView_CropDisease_ViewModel : ViewModelBase,
        IComparable<AdminCropsView_SelectedCropView_CropDisease_ViewModel> {
        /// <summary>
        /// These hold Guid.Empty and empty strings until SetApp copies the real values from the
        /// entity.
        /// </summary>
        private Guid cropDiseaseID = Guid.Empty;
        private string cropDiseaseName = "";
        private string cropDiseaseSeveritiesPreview = "";

        /// <summary>
        /// All three are set only in SetApp. A non-null dbinfo is what On_CropDiseaseSeverity_Event
        /// checks to know SetApp has run.
        /// </summary>
        private ClientDeviceUser clientDeviceUser;
        private DBInfo dbinfo;
        private CropDisease selectedCropDisease;

        private bool isSelected;
        private bool showSeverities;

        public CropDisease SelectedCropDisease => selectedCropDisease;

        public override Guid ID => cropDiseaseID;

        public Guid CropDiseaseID => cropDiseaseID;

        public bool IsSelected {
            get => isSelected;
            set {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public string CropDiseaseName {
            get => cropDiseaseName;
            set {
                // The field and the change notification update first. The entity is then reloaded
                // so the comparison is against the stored name, and Save runs only when they
                // differ. For example, setting "Rust" when the database already holds "Rust"
                // reloads but writes nothing. selectedCropDisease is dereferenced here, so this
                // setter needs SetApp to have run.
                cropDiseaseName = value;

                RaisePropertyChanged("CropDiseaseName");

                selectedCropDisease.Reload();
                if (selectedCropDisease.DiseaseName != cropDiseaseName) {
                    selectedCropDisease.DiseaseName = cropDiseaseName;
                    selectedCropDisease.Save();
                }
            }
        }

        public string CropDiseaseSeveritiesPreview {
            get => cropDiseaseSeveritiesPreview;
            set {
                cropDiseaseSeveritiesPreview = value;
                RaisePropertyChanged("CropDiseaseSeveritiesPreview");
            }
        }

        private void RefreshCropDiseaseSeveritiesPreview() {
            // Builds the preview from the current child rows. Severities "Low" and "High" give
            // "Low,High" with no space after the comma, and an empty list gives the fixed text
            // "(No Severities)".
            List<string> cropDiseaseSeverities = new List<string>();
            foreach (AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel cropDiseaseSeverity in CropDiseaseSeverities) {
                cropDiseaseSeverities.Add(cropDiseaseSeverity.Severity);
            }
            if (cropDiseaseSeverities.Count == 0) {
                CropDiseaseSeveritiesPreview = "(No Severities)";
                return;
            }
            CropDiseaseSeveritiesPreview = string.Join(",", cropDiseaseSeverities);
        }

        public bool ShowSeverities {
            get => showSeverities;
            set {
                showSeverities = value;
                RaisePropertyChanged("ShowSeverities");
            }
        }

        /// <summary>
        /// SetApp and Dispose clear and refill this one instance in place rather than assigning a
        /// new list, so bindings to it keep seeing the changes.
        /// </summary>
        public BindingList<AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel> CropDiseaseSeverities { get; set; } =
            new BindingList<AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel>();

        public AdminCropsView_SelectedCropView_CropDisease_ViewModel() {
        }

        /// <summary>
        /// clientDeviceUser and cropDisease are both dereferenced straight away, so neither may be
        /// null.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropDisease cropDisease) {
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            dbinfo = clientDeviceUser.UserDB.dbinfo;
            selectedCropDisease = cropDisease;

            // The backing fields are assigned directly instead of through the CropDiseaseName
            // setter, so loading does not reload or save the entity.
            cropDiseaseName = selectedCropDisease.DiseaseName;
            cropDiseaseID = selectedCropDisease.CropDiseaseID;

            RaisePropertyChanged("CropDiseaseName");

            // Clearing first keeps repeated calls, Refresh included, from duplicating rows. Each
            // severity returned for this disease then gets its own child view model.
            ViewModelBase_Manager.ClearBindingList(CropDiseaseSeverities);
            foreach (CropDiseaseSeverity item in CropDisease_Manager.CropDiseaseSeverities(cropDisease)) {
                AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel cropDiseaseSeverity = new AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel();
                cropDiseaseSeverity.SetApp(app, clientDeviceUser, item);
                CropDiseaseSeverities.Add(cropDiseaseSeverity);
            }

            RefreshCropDiseaseSeveritiesPreview();
        }

        public override void Refresh() {
            // Rebuilds from the stored app, user and entity, so it only works after an earlier
            // SetApp.
            SetApp(App, clientDeviceUser, selectedCropDisease);
        }

        #region Commands

        public ICommand DeleteCommand {
            get {
                return new DelegateCommand(async () => {
                    // The null check makes this do nothing before SetApp. Only the entity is
                    // deleted; this view model does not remove itself from any list here.
                    selectedCropDisease?.Delete();
                });
            }
        }

        public ICommand AddCropDiseaseSeverityCommand {
            get {
                return new DelegateCommand(async () => {
                    // Saves a severity with default values under this disease. It is not added to
                    // CropDiseaseSeverities here; On_CropDiseaseSeverity_Event adds rows when a
                    // matching Create notification arrives.
                    CropDiseaseSeverity newCropDiseaseSeverity = new CropDiseaseSeverity(dbinfo);
                    newCropDiseaseSeverity.CropDiseaseID = selectedCropDisease.CropDiseaseID;
                    newCropDiseaseSeverity.Save();
                });
            }
        }

        public ICommand CropDiseaseSeveritiesUpCommand {
            get {
                return new DelegateCommand(async () => {
                    // The selected entities are collected top to bottom before any move runs.
                    List<CropDiseaseSeverity> cropDiseaseSeveritiesToMove = new List<CropDiseaseSeverity>();
                    foreach (AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel cropDiseaseSeverity in CropDiseaseSeverities) {
                        if (cropDiseaseSeverity.IsSelected) {
                            cropDiseaseSeveritiesToMove.Add(cropDiseaseSeverity.CropDiseaseSeverity);
                        }
                    }

                    foreach (CropDiseaseSeverity cropDiseaseSeverity in cropDiseaseSeveritiesToMove) {
                        CropDiseaseSeverity_Manager.MoveUp(cropDiseaseSeverity);
                    }
                    // Every child is reloaded, not only the moved ones, so any SortOrder the moves
                    // changed on unselected neighbours is picked up. Sort then orders the list
                    // through the child CompareTo, which compares SortOrder.
                    foreach (AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel item in CropDiseaseSeverities) {
                        item.CropDiseaseSeverity.Reload();
                    }

                    BindingListHelper.Sort(CropDiseaseSeverities);

                });
            }
        }

        public ICommand CropDiseaseSeveritiesDownCommand {
            get {
                return new DelegateCommand(async () => {
                    List<CropDiseaseSeverity> cropDiseaseSeveritiesToMove = new List<CropDiseaseSeverity>();
                    foreach (AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel clientHandlerEquipment in CropDiseaseSeverities) {
                        if (clientHandlerEquipment.IsSelected) {
                            // Insert(0) reverses the selection, so MoveDown runs on the lowest
                            // selected row first. For example, with rows 2 and 3 selected the
                            // order is 3 then 2, which mirrors the top-down pass of the up
                            // command.
                            cropDiseaseSeveritiesToMove.Insert(0, clientHandlerEquipment.CropDiseaseSeverity);
                        }
                    }

                    foreach (CropDiseaseSeverity cropDiseaseSeverity in cropDiseaseSeveritiesToMove) {
                        CropDiseaseSeverity_Manager.MoveDown(cropDiseaseSeverity);
                    }
                    foreach (AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel item in CropDiseaseSeverities) {
                        item.CropDiseaseSeverity.Reload();
                    }

                    BindingListHelper.Sort(CropDiseaseSeverities);
                });
            }
        }

        public ICommand SeveritiesButtonCommand {
            get {
                return new DelegateCommand(async () => {
                    // Flips the flag the view binds to for showing or hiding the severity rows.
                    ShowSeverities = !ShowSeverities;
                });
            }
        }

        public ICommand CopyAllCropDiseaseSeveritiesCommand {
            get {
                return new DelegateCommand(async () => {
                    List<string> cropDiseaseSeverities = new List<string>();
                    foreach (AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel item in CropDiseaseSeverities) {
                        cropDiseaseSeverities.Add(item.Severity);
                    }

                    // An empty list stores null rather than an empty list, and
                    // PasteCropDiseaseSeveritiesCommand treats null as nothing to paste. Each copy
                    // replaces whatever was stored before.
                    CopyPaste_Manager.CropDiseaseSeverities = cropDiseaseSeverities.Count() > 0 ? cropDiseaseSeverities : null;
                });
            }
        }

        public ICommand CopySelectedCropDiseaseSeveritiesCommand {
            get {
                return new DelegateCommand(async () => {
                    // Follows the same null-for-empty rule, but copies only rows with IsSelected
                    // set, in list order.
                    List<string> cropDiseaseSeverities = new List<string>();
                    foreach (AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel item in CropDiseaseSeverities) {
                        if (item.IsSelected) {
                            cropDiseaseSeverities.Add(item.Severity);
                        }
                    }

                    CopyPaste_Manager.CropDiseaseSeverities = cropDiseaseSeverities.Count() > 0 ? cropDiseaseSeverities : null;
                });
            }
        }

        public ICommand PasteCropDiseaseSeveritiesCommand {
            get {
                return new DelegateCommand(async () => {
                    if (CopyPaste_Manager.CropDiseaseSeverities != null) {
                        foreach (string newCropDiseaseSeverity in CopyPaste_Manager.CropDiseaseSeverities) {
                            // A string that already matches an existing severity exactly,
                            // case-sensitive, is skipped. Every other string is saved as a new
                            // severity of this disease, and its row arrives through the Create
                            // notification.
                            if (!CropDiseaseSeverities.Any(t => t.Severity == newCropDiseaseSeverity)) {
                                CropDiseaseSeverity crop = new CropDiseaseSeverity(dbinfo);
                                crop.CropDiseaseID = selectedCropDisease.CropDiseaseID;
                                crop.Severity = newCropDiseaseSeverity;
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
        /// The weak registration means the notification source does not keep this view model alive.
        /// The handler is added only while SubscribedToEvents is false, checked before the base
        /// call.
        /// </summary>
        public override void SubscribeEvents() {
            if (!SubscribedToEvents) {
                WeakEventManager<CREventSource, CropDiseaseSeverity_EventArgs>.AddHandler(source: App.crNotificationSource, eventName: "CropDiseaseSeverity_Event", handler: On_CropDiseaseSeverity_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents() {
            if (SubscribedToEvents) {
                WeakEventManager<CREventSource, CropDiseaseSeverity_EventArgs>.RemoveHandler(source: App.crNotificationSource, eventName: "CropDiseaseSeverity_Event", handler: On_CropDiseaseSeverity_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_CropDiseaseSeverity_Event(object Source, CropDiseaseSeverity_EventArgs args) {
            // Ignores events until SetApp has run, and ignores severities belonging to other
            // diseases by comparing parent IDs.
            if (
                dbinfo != null &&
                args.CropDiseaseID == selectedCropDisease.CropDiseaseID
            ) {
                if (args.EventTypeVerb == CREventTypeVerb.Create) {
                    // The severity is loaded by ID and added only if it exists in the database, so
                    // a Create for a record that is already gone adds nothing.
                    CropDiseaseSeverity cropDiseaseSeverity = new CropDiseaseSeverity(dbinfo, args.CropDiseaseSeverityID);
                    if (cropDiseaseSeverity.ExistsInDatabase) {
                        AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel newModel = new AdminCropsView_SelectedCropView_CropDiseaseSeverity_ViewModel();

                        newModel.SetApp(App, clientDeviceUser, cropDiseaseSeverity);

                        CropDiseaseSeverities.Add(newModel);
                    }
                } else if (args.EventTypeVerb == CREventTypeVerb.Update) {
                } else if (args.EventTypeVerb == CREventTypeVerb.Destroy) {
                    ViewModelBase_Manager.RemoveMatchingItems(CropDiseaseSeverities, args.CropDiseaseSeverityID);
                }

                // Runs for every matching event, Update included, so the preview follows the
                // current list.
                RefreshCropDiseaseSeveritiesPreview();
            }
        }

        #endregion

        #region Dispose

        public override void Dispose() {
            // Empties the child list before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(CropDiseaseSeverities);
            base.Dispose();
        }

        #endregion

        #region IComparable

        public int CompareTo(AdminCropsView_SelectedCropView_CropDisease_ViewModel other) {
            // Orders disease rows by name with string.CompareTo, which is culture-sensitive.
            return CropDiseaseName.CompareTo(other.CropDiseaseName);
        }

        #endregion
    }
}
