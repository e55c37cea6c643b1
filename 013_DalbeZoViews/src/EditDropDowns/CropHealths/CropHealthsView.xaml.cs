/*
 * Shows the crop health entries in a user-defined order and lets the user rename, add, delete and
 * reorder them. The list view model builds one row view model per database record. Each row saves
 * its own name edits and, when its selection changes, asks the parent to recompute
 * ButtonIsEnabled, which is true while any row is checked. Move and delete act on the checked
 * rows, write to the database and rebuild the list; after a move, the selection is restored by ID.
 * Any Create, Update or Destroy event for crop health reloads the whole list, and this is how
 * added records appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CropRecordsClientDB;
using DalbeZo;
using CropRecordsCore;
using CropRecordsWPF;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace DalbeZo.Views.EditDropDowns.CropHealths
{
    /// <summary>
    /// Interaction logic for CropHealthsView.xaml
    /// </summary>
    public partial class CropHealthsView : UserControl
    {
        public CropHealthsView()
        {
            InitializeComponent();
        }
    }

    // This is the CropHealth data row as it appears in the list of CropHealths
    public partial class CropHealthsView_Row : UserControl
    {
        public CropHealthsView_Row()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Blocks each typed chunk that contains any character other than a digit, a dot or a
        /// minus. Typing "7" or "-" passes, while "a" sets Handled and is dropped. Each keystroke
        /// is checked on its own, so text such as "1.2.-" can still be built up.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9.-]+");
            if (regex.IsMatch(e.Text))
                e.Handled = true;
        }
    }

    // This is the CropHealth data row as it appears in the list of CropHealths
    public class CropHealthsView_Row_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by CropHealthLoadData. IsSelected uses it without a null check, so a row must be
        /// loaded before its selection changes.
        /// </summary>
        private CropHealthsView_ViewModel? parentViewModel;
        private CropHealth? cropHealth;
        private Guid cropHealthID = Guid.Empty;
        private string cropHealthName;
        private bool isSelected;

        public CropHealthsView_Row_ViewModel()
        {
        }

        public CropHealth? CropHealth
        {
            get { return cropHealth; }
        }

        public Guid CropHealthID
        {
            get { return cropHealthID; }
        }

        public string CropHealthName
        {
            get { return cropHealthName; }
            set
            {
                cropHealthName = value;
                OnPropertyChanged("CropHealthName");
                // The notification is raised before the save. The save happens only when the name
                // differs from the record, so setting identical text writes nothing.
                if(cropHealth.CropHealthName != cropHealthName)
                {
                    cropHealth.CropHealthName = cropHealthName;
                    cropHealth.Save();
                }
            }
        }

        public void CropHealthLoadData(CropHealth cropHealth, CropHealthsView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
            this.cropHealth = cropHealth;
            this.cropHealthID = this.cropHealth.CropHealthID;
            // Backing fields are set directly, so loading a record does not trigger a save through
            // the CropHealthName setter.
            this.cropHealthName = this.cropHealth.CropHealthName;
            OnPropertyChanged("CropHealthName");
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                this.isSelected = value;
                // Every selection change recomputes the parent's ButtonIsEnabled, so it keeps
                // tracking whether any row is checked.
                this.parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
    }

    [CropRecordsPCL.SRDITransient]//ViewModel
    public class CropHealthsView_ViewModel : ViewModelBase
    {
        private CRDataContext dataContext;
        private ICommand addBtnPressed;
        private bool buttonIsEnabled;
        private ICommand moveUpCommand;
        private ICommand moveDownCommand;
        public ICommand deleteCommand;

        public CropHealthsView_ViewModel(CRDataContext dataContext)
        {
            this.dataContext = dataContext;
            CropHealthList = new System.ComponentModel.BindingList<CropHealthsView_Row_ViewModel>();
        }

        public override System.Type WPFViewType()
        {
            return typeof(CropHealthsView);
        }


        public BindingList<CropHealthsView_Row_ViewModel> CropHealthList { get; set; }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Crop Healths";
            LoadData();
        }

        public void LoadData()
        {
            CropHealthList.Clear();

            // Rows follow the order Common.CropHealths returns. RefreshButtonIsEnabled runs
            // afterwards because the rebuilt rows all start unchecked, which gives false.
            List<CropHealth> cropHealths = CropRecordsClientDB.Common.CropHealths(dataContext.UserDBInfo);
            foreach (CropHealth cropHealth in cropHealths)
            {
                CropHealthsView_Row_ViewModel vmodel = new CropHealthsView_Row_ViewModel();
                vmodel.CropHealthLoadData(cropHealth, this);
                CropHealthList.Add(vmodel);
            }
            RefreshButtonIsEnabled();
        }

        public ICommand AddBtnPressed
        {
            get
            {
                return addBtnPressed ?? (addBtnPressed = new DelegateCommand(AddCropHealth));
            }
        }

        public void AddCropHealth()
        {
            CropHealthsView_Row_ViewModel vmodel = new CropHealthsView_Row_ViewModel();

            CropHealth cropHealth = new CropHealth(dataContext.UserDBInfo);
            // UtcNow ticks grow over time, so each new entry gets a larger sort value than any
            // entry added before it.
            cropHealth.SortOrder = DateTime.UtcNow.Ticks;
            // The fresh row model's name is still null when it is copied. No row is added here;
            // the list picks up the record when its Create event triggers LoadData.
            cropHealth.CropHealthName = vmodel.CropHealthName;
            cropHealth.Save();
        }

        public bool ButtonIsEnabled
        {
            get { return buttonIsEnabled; }
            set
            {
                this.buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }

        public void RefreshButtonIsEnabled()
        {
            // True when at least one row is checked; an empty list gives false.
            ButtonIsEnabled = CropHealthList.Any(p => p.IsSelected == true);
        }

        public ICommand MoveUpCommand
        {
            get
            {
                return moveUpCommand ?? (moveUpCommand = new DelegateCommand(MoveUpCheckViewModel));
            }
        }

        private void MoveUpCheckViewModel()
        {
            bool foundChecked = false;
            CropHealthsView_Row_ViewModel? prevVM = null;
            List<CropHealthsView_Row_ViewModel> vmToMove = new List<CropHealthsView_Row_ViewModel>();
            foreach (CropHealthsView_Row_ViewModel vmodel in CropHealthList)
            {
                if (vmodel.IsSelected == true)
                {
                    // Moving stops entirely if the top row is checked, even when rows further down
                    // are checked too. With rows 0 and 2 checked nothing moves, while with rows 1
                    // and 3 checked both move up one place.
                    if (prevVM == null)
                        break; // Can't move up - first item is checked
                    foundChecked = true;
                    vmToMove.Add(vmodel);
                }
                prevVM = vmodel;
            }
            if (foundChecked == true)
            {
                // for each selected one in vmToMove...
                foreach (CropHealthsView_Row_ViewModel vmodel in vmToMove)
                {
                    // Move the items in the database - Move_up
                    Guid CropHealthguid = vmodel.CropHealth.CropHealthID;
                    // Each record is reloaded by ID and moved in the database in top-to-bottom
                    // order. The on-screen list is not touched until LoadData.
                    CropHealth_Manager.MoveUp(new CropHealth(dataContext.UserDBInfo, CropHealthguid));
                }

                // LoadData replaces every row model and so clears all selections. The loop below
                // checks them again by matching CropHealthID.
                LoadData();

                // restore selections:
                foreach (CropHealthsView_Row_ViewModel vmodel in vmToMove)
                {
                    foreach (CropHealthsView_Row_ViewModel vmodel2 in CropHealthList)
                    {
                        if (vmodel.CropHealth.CropHealthID == vmodel2.CropHealth.CropHealthID)
                            vmodel2.IsSelected = true;
                    }
                }
            }
            RefreshButtonIsEnabled();

        }

        public ICommand MoveDownCommand
        {
            get
            {
                return moveDownCommand ?? (moveDownCommand = new DelegateCommand(MoveDownCheckViewModel));
            }
        }

        private void MoveDownCheckViewModel()
        {
            bool foundChecked = false;
            CropHealthsView_Row_ViewModel? prevVM = null;
            List<CropHealthsView_Row_ViewModel> vmToMove = new List<CropHealthsView_Row_ViewModel>();
            // Walks the list from the bottom, so the first row visited is the last one. A checked
            // last row blocks the whole move, mirroring MoveUpCheckViewModel.
            foreach (CropHealthsView_Row_ViewModel vmodel in CropHealthList.Reverse<CropHealthsView_Row_ViewModel>())
            {
                if (vmodel.IsSelected == true)
                {
                    if (prevVM == null)
                        break; // Can't move down - last item is checked
                    foundChecked = true;
                    vmToMove.Add(vmodel);
                }
                prevVM = vmodel;
            }
            if (foundChecked == true)
            {
                // for each selected one in vmToMove...
                foreach (CropHealthsView_Row_ViewModel vmodel in vmToMove)
                {
                    // Move the items in the database - Move_down
                    Guid CropHealthguid = vmodel.CropHealth.CropHealthID;
                    // Records are moved down in bottom-to-top order, following the reversed walk.
                    CropHealth_Manager.MoveDown(new CropHealth(dataContext.UserDBInfo, CropHealthguid));
                }

                LoadData();

                // restore selections:
                foreach (CropHealthsView_Row_ViewModel vmodel in vmToMove)
                {
                    foreach (CropHealthsView_Row_ViewModel vmodel2 in CropHealthList.Reverse<CropHealthsView_Row_ViewModel>())
                    {
                        if (vmodel.CropHealth.CropHealthID == vmodel2.CropHealth.CropHealthID)
                            vmodel2.IsSelected = true;
                    }
                }
            }
            RefreshButtonIsEnabled();
        }

        public ICommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteCheckViewModel));
            }
        }

        private void DeleteCheckViewModel()
        {
            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                List<CropHealthsView_Row_ViewModel> vmodelToDelete = new List<CropHealthsView_Row_ViewModel>();
                foreach (CropHealthsView_Row_ViewModel vmodel in CropHealthList)
                {
                    if (vmodel.IsSelected)
                        vmodelToDelete.Add(vmodel); // We can't delete stuff in this for loop, because it will be changed.
                }
                foreach (CropHealthsView_Row_ViewModel vmodel in vmodelToDelete)
                {
                    // For each checked row, the full list is read again from the database and the
                    // record with the same ID is deleted. An ID that is no longer present is
                    // skipped.
                    foreach (CropHealth cropHealth in CropRecordsClientDB.Common.CropHealths(dataContext.UserDBInfo))
                    {
                        if (vmodel.CropHealthID == cropHealth.CropHealthID)
                        {
                            cropHealth.Delete();
                            // meaning we delete based off database instead of the datarow
                            break;
                        }
                    }
                }

                // Reload the list now:
                LoadData();
            }
        }

        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                // The guard attaches the handler only once; the weak event manager keeps the
                // source from holding this view model alive.
                WeakEventManager<CREventSource, CropHealth_EventArgs>.AddHandler(App.crNotificationSource, "CropHealth_Event", On_CropHealth_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, CropHealth_EventArgs>.RemoveHandler(App.crNotificationSource, "CropHealth_Event", On_CropHealth_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_CropHealth_Event(object? Source, CropHealth_EventArgs args)
        {
            // Events that arrive before the user database info is set are ignored. Every verb
            // reloads the full list, which rebuilds the row models and drops any current
            // selection.
            if (dataContext.UserDBInfo != null)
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

        public override void Dispose()
        {
            // Clears the rows through the shared helper before the base cleanup runs.
            ViewModelBase_Manager.ClearBindingList<CropHealthsView_Row_ViewModel>(CropHealthList);
            base.Dispose();
        }
    }
}
