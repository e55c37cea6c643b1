/*
 * Edits the stages of a single weed. It shows the weed's ID, name and country together with a list
 * of checkable stage rows, and offers add, move, copy, paste and delete on those rows. SetApp
 * stores the weed and the database handle, then calls LoadData, which rebuilds WeedStageList from
 * WeedManager.WeedStages and recomputes which buttons are enabled. Each row receives
 * RefreshMenuItemEnabledCommand so that it can ask this parent to recompute the buttons. Copied
 * stage texts stay in WeedStagesCopied across reloads until the next copy or Dispose. After
 * SubscribeEvents, create, update and destroy events for weed stages rebuild the list.
 */
using System.Windows;
using CropRecordsWPF;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.WeedsEditor
{
    [SRDITransient]
    public class WeedsEditorView_SelectedWeedView_ViewModel : ViewModelBase
    {
        private ClientDeviceUser clientDeviceUser;
        private WeedStage_Manager weedStageManager;
        /// <summary>
        /// Assigned in SetApp. While it is still null, On_WeedStage_Event ignores every event.
        /// </summary>
        private DBInfo dbInfo;
        /// <summary>
        /// Only SetApp assigns this field. SelectedWeed exposes it read-only, and it may be null,
        /// in which case LoadData shows an empty, hidden editor.
        /// </summary>
        private Weed selectedWeed;

        public WeedsEditorView_SelectedWeedView_ViewModel(ClientDeviceUser clientDeviceUser, WeedStage_Manager weedStageManager)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.weedStageManager = weedStageManager;

            WeedStageList = new BindingList<WeedsEditorView_StageRow_ViewModel>();
            WeedStagesCopied = [];

            // These starting values match what LoadData shows when no weed is selected.
            selectedWeedID = Guid.Empty;
            selectedWeedName = "";
            country = "";
        }
        public BindingList<WeedsEditorView_StageRow_ViewModel> WeedStageList { get; set; }

        public Weed? SelectedWeed
        {
            get { return selectedWeed; }
        }
        
        private Guid selectedWeedID;

        public Guid SelectedWeedID
        {
            get { return selectedWeedID; }
            set
            {
                selectedWeedID = value;
                RaisePropertyChanged("SelectedWeedID");
            }
        }
        private string selectedWeedName;

        /// <summary>
        /// Besides raising the change notification, the setter writes a changed name straight to
        /// the database whenever a weed is selected.
        /// </summary>
        public string SelectedWeedName
        {
            get { return selectedWeedName; }
            set
            {
                selectedWeedName = value;
                RaisePropertyChanged("SelectedWeedName");
                if (SelectedWeed is not null)
                {
                    // LoadData assigns the weed's own name, so the comparison keeps a reload from
                    // saving. Only a name that differs, such as an edit coming from the view,
                    // triggers Save.
                    if (SelectedWeed.WeedName != selectedWeedName)
                    {
                        SelectedWeed.WeedName = selectedWeedName;
                        SelectedWeed.Save();
                    }
                }
            }
        }
        private string country;

        public string Country
        {
            get { return country; }
            set
            {
                country = value;
                RaisePropertyChanged("Country");
            }
        }

        private bool weedVisible;

        public bool WeedVisible
        {
            get { return weedVisible; }
            set
            {
                weedVisible = value;
                RaisePropertyChanged("WeedVisible");
            }
        }

        private bool moveUpButtonIsEnabled;

        public bool MoveUpButtonIsEnabled
        {
            get { return moveUpButtonIsEnabled; }
            set
            {
                moveUpButtonIsEnabled = value;
                OnPropertyChanged("MoveUpButtonIsEnabled");
            }
        }

        private bool moveDownButtonIsEnabled;

        public bool MoveDownButtonIsEnabled
        {
            get { return moveDownButtonIsEnabled; }
            set
            {
                moveDownButtonIsEnabled = value;
                OnPropertyChanged("MoveDownButtonIsEnabled");
            }
        }
        private bool copyButtonIsEnabled;

        public bool CopyButtonIsEnabled
        {
            get { return copyButtonIsEnabled; }
            set
            {
                copyButtonIsEnabled = value;
                OnPropertyChanged("CopyButtonIsEnabled");
            }
        }
        private bool pasteButtonIsEnabled;

        public bool PasteButtonIsEnabled
        {
            get { return pasteButtonIsEnabled; }
            set
            {
                pasteButtonIsEnabled = value;
                OnPropertyChanged("PasteButtonIsEnabled");
            }
        }
        private bool deleteButtonIsEnabled;

        public bool DeleteButtonIsEnabled
        {
            get { return deleteButtonIsEnabled; }
            set
            {
                deleteButtonIsEnabled = value;
                OnPropertyChanged("DeleteButtonIsEnabled");
            }
        }
        /// <summary>
        /// Stage texts from the last copy, stored in bottom-to-top row order. SetApp does not clear
        /// the buffer, so it survives reloads and a later SetApp call with another weed on the same
        /// instance.
        /// </summary>
        private List<string> WeedStagesCopied;


        /// <summary>
        /// Sets dbInfo and the weed, which AddWeedStage and the move commands use. It also sets
        /// App, which SubscribeEvents reads, so it needs to run before those.
        /// </summary>
        public void SetApp(CropRecordsApp app, Weed weed)
        {
            App = app;
            dbInfo = clientDeviceUser.UserDB.dbinfo;

            selectedWeed = weed;

            LoadData();
        }
        public void LoadData()
        {
            WeedStageList.Clear();

            // With no weed the fields reset and the list stays empty. Setting SelectedWeedName to
            // "" here does not save anything, because SelectedWeed is null.
            if (SelectedWeed is null)
            {
                SelectedWeedID = Guid.Empty;
                SelectedWeedName = "";
                Country = "";
                WeedVisible = false;
            }
            else
            {
                SelectedWeedID = SelectedWeed.WeedID;
                SelectedWeedName = SelectedWeed.WeedName;
                Country = SelectedWeed.Country;

                foreach (WeedStage weedStage in WeedManager.WeedStages(SelectedWeed))
                {
                    WeedsEditorView_StageRow_ViewModel viewModel = new WeedsEditorView_StageRow_ViewModel();
                    // Giving each row the parent's refresh command lets the row trigger
                    // RefreshMenuItemsEnabled itself.
                    viewModel.OnRefreshMenuItemEnabledCommand = RefreshMenuItemEnabledCommand;
                    viewModel.WeedStageLoadData(weedStage);
                    WeedStageList.Add(viewModel);
                }
                WeedVisible = true;
            }
            RefreshMenuItemsEnabled();
        }
        private RelayCommand<WeedsEditorView_StageRow_ViewModel> refreshMenuItemEnabledCommand;

        public RelayCommand<WeedsEditorView_StageRow_ViewModel> RefreshMenuItemEnabledCommand => refreshMenuItemEnabledCommand ??= new RelayCommand<WeedsEditorView_StageRow_ViewModel>(RefreshMenuItemEnabledAction);

        /// <summary>
        /// Ignores the row passed in and awaits nothing; it only recomputes every button state.
        /// </summary>
        private async Task RefreshMenuItemEnabledAction(WeedsEditorView_StageRow_ViewModel childViewModel)
        {
            RefreshMenuItemsEnabled();
        }

        /// <summary>
        /// Move, copy and delete need at least one checked row. Paste depends only on a selected
        /// weed and a non-empty copy buffer, not on what is checked. For example, with no rows
        /// checked and two copied texts, only paste is enabled.
        /// </summary>
        public void RefreshMenuItemsEnabled()
        {
            var anychecked = WeedStageList.Any(p => p.IsChecked == true);

            MoveUpButtonIsEnabled = anychecked;
            MoveDownButtonIsEnabled = anychecked;
            CopyButtonIsEnabled = anychecked;

            if(SelectedWeed is not null && WeedStagesCopied.Count > 0)
            {
                PasteButtonIsEnabled = true;
            }
            else
            {
                PasteButtonIsEnabled = false;
            }
               
            DeleteButtonIsEnabled = anychecked;
        }
        private ICommand addButtonPressedCommand;

        public ICommand AddButtonPressedCommand => addButtonPressedCommand ??= new DelegateCommand(AddWeedStage);

        /// <summary>
        /// Creates a stage with empty text for the current weed, so SelectedWeed must be set.
        /// WeedStageList is not changed here; On_WeedStage_Event reloads it when a Create event
        /// arrives.
        /// </summary>
        public void AddWeedStage()
        {
            WeedStage newWeedStage = new WeedStage(dbInfo)
            {
                WeedID = SelectedWeed.WeedID,
                Stage = ""
            };

            newWeedStage.Save();
        }
        private ICommand moveUpButtonPressedCommand;

        public ICommand MoveUpButtonPressedCommand => moveUpButtonPressedCommand ??= new DelegateCommand(MoveUpButtonPressedAction);

        /// <summary>
        /// Scans the rows from top to bottom and collects the checked ones. A checked top row stops
        /// the scan with flag false, so nothing moves. With rows A, B, C: checking B and C moves B
        /// and then C up one place, while checking A and B moves nothing.
        /// </summary>
        private void MoveUpButtonPressedAction()
        {
            var flag = false;
            WeedsEditorView_StageRow_ViewModel lastVM = null;
            List<WeedsEditorView_StageRow_ViewModel> checkedVMs = [];

            foreach (WeedsEditorView_StageRow_ViewModel vm in WeedStageList)
            {
                if (vm.IsChecked)
                {
                    if (lastVM is null)     // Nothing above to move up to
                        break;

                    flag = true;
                    checkedVMs.Add(vm);
                }
                lastVM = vm;
            }
            if (flag)
            {
                // Each move builds a WeedStage from the row's ID and dbInfo and hands it to
                // weedStageManager. Rows are handled top-first.
                foreach (WeedsEditorView_StageRow_ViewModel checkedVM in checkedVMs)
                {
                    Guid weedStageID = checkedVM.WeedStage.WeedStageID;
                    WeedStage weedStage = new WeedStage(dbInfo, weedStageID);
                    weedStageManager.MoveUp(weedStage);
                }
                // LoadData drops the check state, so rows whose IDs match the moved ones are
                // checked again. The refresh below then sees them.
                LoadData();
                foreach (WeedsEditorView_StageRow_ViewModel checkedVM in checkedVMs)
                {
                    foreach (WeedsEditorView_StageRow_ViewModel vm in WeedStageList)
                    {
                        if (checkedVM.WeedStage.WeedStageID == vm.WeedStage.WeedStageID)
                        {
                            vm.IsChecked = true;
                        }
                    }
                }
            }
            RefreshMenuItemsEnabled();
        }
        private ICommand moveDownButtonPressedCommand;

        public ICommand MoveDownButtonPressedCommand => moveDownButtonPressedCommand ??= new DelegateCommand(MoveDownButtonPressedAction);

        /// <summary>
        /// Mirrors the move-up logic from the bottom, so MoveDown is applied to the lowest checked
        /// row first. A checked bottom row stops the scan and nothing moves.
        /// </summary>
        private void MoveDownButtonPressedAction()
        {
            var flag = false;
            WeedsEditorView_StageRow_ViewModel lastVM = null;
            List<WeedsEditorView_StageRow_ViewModel> checkedVMs = [];

            foreach (WeedsEditorView_StageRow_ViewModel vm in WeedStageList.Reverse())
            {
                if (vm.IsChecked)
                {
                    if (lastVM is null) //  Nothing left to move down through
                        break;

                    flag = true;
                    checkedVMs.Add(vm);
                }
                lastVM = vm;
            }

            if (flag)
            {
                foreach (WeedsEditorView_StageRow_ViewModel checkedVM in checkedVMs)
                {
                    Guid weedStageID = checkedVM.WeedStage.WeedStageID;
                    WeedStage weedStage = new WeedStage(dbInfo, weedStageID);
                    weedStageManager.MoveDown(weedStage);
                }
                LoadData();
                foreach (WeedsEditorView_StageRow_ViewModel checkedVM in checkedVMs)
                {
                    // Re-checking works the same whichever direction this loop walks.
                    foreach (WeedsEditorView_StageRow_ViewModel vm in WeedStageList.Reverse())
                    {
                        if (checkedVM.WeedStage.WeedStageID == vm.WeedStage.WeedStageID)
                        {
                            vm.IsChecked = true;
                        }
                    }
                }
            }
            RefreshMenuItemsEnabled();
        }
        public ICommand copyAllButtonPressedCommand;

        public ICommand CopyAllButtonPressedCommand => copyAllButtonPressedCommand ??= new DelegateCommand(CopyAllButtonPressedAction);

        /// <summary>
        /// Replaces the buffer with the text of every row, walking bottom to top. Rows "a", "b",
        /// "c" give the buffer "c", "b", "a".
        /// </summary>
        private void CopyAllButtonPressedAction()
        {
            WeedStagesCopied.Clear();
            foreach (WeedsEditorView_StageRow_ViewModel vm in WeedStageList.Reverse())
            {
                WeedStagesCopied.Add(vm.WeedStage.Stage);
            }
            RefreshMenuItemsEnabled();
        }
        public ICommand copySelectedButtonPressedCommand;

        public ICommand CopySelectedButtonPressedCommand => copySelectedButtonPressedCommand ??= new DelegateCommand(CopySelectedButtonPressedAction);

        /// <summary>
        /// Uses the same bottom-to-top order but keeps only checked rows. With none checked the
        /// buffer ends empty, and the refresh then disables paste.
        /// </summary>
        private void CopySelectedButtonPressedAction()
        {
            WeedStagesCopied.Clear();
            foreach (WeedsEditorView_StageRow_ViewModel vm in WeedStageList.Reverse())
            {
                if (vm.IsChecked == true)
                {
                    WeedStagesCopied.Add(vm.WeedStage.Stage);
                }
                
            }
            RefreshMenuItemsEnabled();

        }
        public ICommand pasteButtonPressedCommand;

        public ICommand PasteButtonPressedCommand => pasteButtonPressedCommand ??= new DelegateCommand(PasteButtonPressedAction);

        /// <summary>
        /// Adds to the current weed each copied text it does not already have, in buffer order.
        /// Nothing happens when no weed is selected.
        /// </summary>
        private void PasteButtonPressedAction()
        {
            if(SelectedWeed is not null)
            {
                List<string> stagesExisted = [];

                // stagesExisted holds each existing stage text once and is what the copied texts
                // are compared against.
                foreach (WeedStage weedStage in WeedManager.WeedStages(SelectedWeed))
                {
                    if (!stagesExisted.Contains(weedStage.Stage))
                    {
                        stagesExisted.Add(weedStage.Stage);
                    }
                }

                // Holds the SortOrder of the last stage created in this paste, starting at 0.
                long newSortOrder = 0;

                foreach (var item in WeedStagesCopied)
                {
                    if (!stagesExisted.Contains(item))
                    {
                        // The new stage's SortOrder is whatever the WeedStage constructor assigns.
                        // If it equals the previous pasted stage's value, it is raised by one.
                        // Example: the first stage gets 500, which is compared with 0 and kept,
                        // and stored; the next also gets 500 and becomes 501.
                        WeedStage weedStage = new WeedStage(SelectedWeed.DBInfo)
                        {
                            WeedID = SelectedWeed.WeedID,
                            Stage = item
                        };
                        if (weedStage.SortOrder == newSortOrder)    // SortOrder should be unique
                            weedStage.SortOrder+=1;
                        
                        newSortOrder = weedStage.SortOrder;         // Save tobe used in the next check

                        // This method does not rebuild WeedStageList or the buttons;
                        // On_WeedStage_Event reloads the list on a Create event.
                        weedStage.Save();
                    }
                }
            }
        }
        public ICommand deleteButtonPressedCommand;

        public ICommand DeleteButtonPressedCommand => deleteButtonPressedCommand ??= new DelegateCommand(DeleteButtonPressedAction);

        /// <summary>
        /// After a Yes answer, deletes the stored stage behind every checked row. The list is not
        /// rebuilt here; it changes when On_WeedStage_Event reloads on Destroy.
        /// </summary>
        private void DeleteButtonPressedAction()
        {
            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                List<WeedsEditorView_StageRow_ViewModel> checkedVMs = [];

                foreach (WeedsEditorView_StageRow_ViewModel vm in WeedStageList)
                {
                    if (vm.IsChecked)
                    {
                        checkedVMs.Add(vm);
                    }
                }
                foreach (WeedsEditorView_StageRow_ViewModel checkedVM in checkedVMs)
                {
                    // Uses each row's own WeedStage object, whereas the move commands build a new
                    // one from the ID.
                    checkedVM.WeedStage.Delete();
                }

            }
        }

        public override void SubscribeEvents()
        {
            // SubscribedToEvents prevents a second add. The handler is held weakly, so the
            // notification source alone does not keep this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, WeedStage_EventArgs>.AddHandler(App.crNotificationSource, "WeedStage_Event", On_WeedStage_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // The handler is removed only when the flag says it was added.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, WeedStage_EventArgs>.RemoveHandler(App.crNotificationSource, "WeedStage_Event", On_WeedStage_Event);
            }

            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Create, update and destroy all trigger a full reload, and other verbs are ignored.
        /// Events are also ignored until SetApp has set dbInfo.
        /// </summary>
        public void On_WeedStage_Event(object Source, WeedStage_EventArgs args)
        {
            if (dbInfo != null)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    LoadData();
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    LoadData();
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    LoadData();
                }
            }
        }

        /// <summary>
        /// Empties both the row list and the copy buffer before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(WeedStageList);

            WeedStagesCopied.Clear();

            base.Dispose();
        }
    }
}
