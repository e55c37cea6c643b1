/*
 * Edits the list of weed types: adding, renaming, reordering and deleting. WeedTypesView_ViewModel
 * rebuilds its rows from Common.WeedTypes in LoadData and wires each row back to itself. Row
 * selection drives ButtonIsEnabled. Move up and move down call WeedType_Manager for each selected
 * type, reload the list and reselect those types by ID. Delete asks for confirmation, deletes the
 * selected types and reloads. Once subscribed, every WeedType notification reloads the whole list,
 * which clears selection because new rows start unselected.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.WeedTypes
{
    /// <summary>
    /// Interaction logic for WeedTypesView.xaml
    /// </summary>
    public partial class WeedTypesView : UserControl
    {
        public WeedTypesView()
        {
            InitializeComponent();
        }
    }

    public partial class WeedTypesView_Row : UserControl
    {
        public WeedTypesView_Row()
        {
            InitializeComponent();
        }
    }

    public class WeedTypesView_Row_ViewModel : ViewModelBase
    {
        private WeedTypesView_ViewModel parentViewModel;

        CropRecordsClientDB.WeedType weedType;
        public WeedType WeedType { get { return weedType; } }
        Guid weedTypeID = Guid.Empty;
        public Guid WeedTypeID { get { return weedTypeID; } }

        string weedTypeName = "";
        public string WeedTypeName
        {
            get
            {
                return weedTypeName;
            }
            // Only the in-memory record is compared; Save runs when the name differs.
            set
            {
                weedTypeName = value;
               
                OnPropertyChanged("WeedTypeName");
                if (weedType.WeedTypeName != weedTypeName)
                {
                    weedType.WeedTypeName = weedTypeName;
                    weedType.Save();
                }
            }
        }

        public WeedTypesView_Row_ViewModel() { }

        /// <summary>
        /// The backing field is assigned directly, so loading never saves, and the notification
        /// refreshes bound controls. Until this runs, the name setter and IsSelected have no record
        /// or parent to use.
        /// </summary>
        public void WeedTypeLoadData(WeedType weedType, WeedTypesView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
            this.weedType = weedType;
            this.weedTypeID = this.weedType.WeedTypeID;
            this.weedTypeName = this.weedType.WeedTypeName;
            OnPropertyChanged("WeedTypeName");
        }

        bool isSelected = false;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            // The parent recomputes ButtonIsEnabled on every assignment, so reselecting rows after
            // a move calls it once per row.
            set
            {
                isSelected = value;
                parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
        
    }

    [SRDITransient]
    public class WeedTypesView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Every query and new record in this view model uses this context's UserDBInfo.
        /// </summary>
        CRDataContext gjp;

        public WeedTypesView_ViewModel(CRDataContext dataContext)
        {
            gjp = dataContext;
            WeedTypeList = new BindingList<WeedTypesView_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(WeedTypesView);
        }
        
        public BindingList<WeedTypesView_Row_ViewModel> WeedTypeList { get; set; }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Weed Types";
            LoadData();
        }

        /// <summary>
        /// Rows are rebuilt from the database, so any selection is lost. ButtonIsEnabled is
        /// recomputed at the end, and is false right after the rebuild.
        /// </summary>
        public void LoadData()
        {
            WeedTypeList.Clear();
            foreach (CropRecordsClientDB.WeedType weedType in CropRecordsClientDB.Common.WeedTypes(gjp.UserDBInfo))
            {
                WeedTypesView_Row_ViewModel row = new WeedTypesView_Row_ViewModel();
                row.WeedTypeLoadData(weedType, this);
                WeedTypeList.Add(row);
            }
            RefreshButtonIsEnabled();
        }

        ICommand addBtnPressed;
        public ICommand AddBtnPressed
        {
            get
            {
                // The command is created on the first read and cached, so later reads return the
                // same instance.
                return addBtnPressed ?? (addBtnPressed = new DelegateCommand(AddWeedType));
            }
        }

        /// <summary>
        /// The row is created only to take its default name, which is an empty string, so each
        /// added type starts with an empty name. Nothing is added to WeedTypeList here; the list
        /// changes through the Create notification reload.
        /// </summary>
        public void AddWeedType()
        {
            var row = new WeedTypesView_Row_ViewModel();
            CropRecordsClientDB.WeedType weedType = new CropRecordsClientDB.WeedType(gjp.UserDBInfo);
            // Tick counts grow over time, so a type added later gets a larger SortOrder than one
            // added earlier.
            weedType.SortOrder = DateTime.UtcNow.Ticks;
            weedType.WeedTypeName = row.WeedTypeName;
            weedType.Save();
        }


        bool buttonIsEnabled = false;
        public bool ButtonIsEnabled
        {
            get
            {
                return buttonIsEnabled;
            }
            set
            {
                buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }

        /// <summary>
        /// True when at least one row is selected; false for an empty list.
        /// </summary>
        public void RefreshButtonIsEnabled()
        {
            ButtonIsEnabled = WeedTypeList.Any(p => p.IsSelected);
        }

        ICommand moveUpCommand;
        public ICommand MoveUpCommand
        {
            get
            {
                return moveUpCommand ?? (moveUpCommand = new DelegateCommand(MoveUpCheckViewModel));
            }
        }

        /// <summary>
        /// Rows are scanned top to bottom while the previous row is tracked. If the top row is
        /// selected, the scan stops at once and nothing moves. For example, with rows A, B and C:
        /// selecting B and C moves B and then C up; selecting A and C moves nothing.
        /// </summary>
        private void MoveUpCheckViewModel()
        {
            bool ok = false;
            WeedTypesView_Row_ViewModel viewModel_ViewModel = null;
            List<WeedTypesView_Row_ViewModel> viewModel_ViewModels = new List<WeedTypesView_Row_ViewModel>();
            foreach (WeedTypesView_Row_ViewModel row in WeedTypeList)
            {
                if (row.IsSelected)
                {
                    if (viewModel_ViewModel == null)
                    {
                        break;
                    }
                    ok = true;
                    viewModel_ViewModels.Add(row);
                }
                viewModel_ViewModel = row;
            }
            // After the moves, LoadData creates fresh unselected rows, so the moved types are
            // reselected by matching their IDs.
            if (ok)
            {
                foreach (var selectedViewModels in viewModel_ViewModels)
                {
                    Guid id1 = selectedViewModels.WeedType.WeedTypeID;
                    CropRecordsClientDB.WeedType_Manager.MoveUp(new CropRecordsClientDB.WeedType(gjp.UserDBInfo, id1));
                }
                LoadData();
                foreach (var selectedViewModels in viewModel_ViewModels)
                {
                    foreach (WeedTypesView_Row_ViewModel row in WeedTypeList)
                    {
                        if (selectedViewModels.WeedType.WeedTypeID == row.WeedType.WeedTypeID)
                        {
                            row.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }

        ICommand moveDownCommand;
        public ICommand MoveDownCommand
        {
            get
            {
                return moveDownCommand ?? (moveDownCommand = new DelegateCommand(MoveDownCheckViewModel));
            }
        }

        /// <summary>
        /// This mirrors MoveUpCheckViewModel from the bottom: if the last row is selected, nothing
        /// moves. For example, with rows A, B and C and rows A and B selected, the reversed scan
        /// collects B and then A, and moves them down in that order.
        /// </summary>
        private void MoveDownCheckViewModel()
        {
            bool ok = false;
            WeedTypesView_Row_ViewModel viewModel_ViewModel = null;
            List<WeedTypesView_Row_ViewModel> viewModel_ViewModels = new List<WeedTypesView_Row_ViewModel>();
            // The LINQ Reverse returns a reversed sequence without reordering WeedTypeList itself.
            foreach (WeedTypesView_Row_ViewModel row in WeedTypeList.Reverse())
            {
                if (row.IsSelected)
                {
                    if (viewModel_ViewModel == null)
                    {
                        break;
                    }
                    ok = true;
                    viewModel_ViewModels.Add(row);
                }
                viewModel_ViewModel = row;
            }
            if (ok)
            {
                foreach (var selectedViewModels in viewModel_ViewModels)
                {
                    Guid id1 = selectedViewModels.WeedType.WeedTypeID;
                    CropRecordsClientDB.WeedType_Manager.MoveDown(new CropRecordsClientDB.WeedType(gjp.UserDBInfo, id1));
                }
                LoadData();
                foreach (var selectedViewModels in viewModel_ViewModels)
                {
                    foreach (WeedTypesView_Row_ViewModel row in WeedTypeList.Reverse())
                    {
                        if (selectedViewModels.WeedType.WeedTypeID == row.WeedType.WeedTypeID)
                        {
                            row.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }

        public ICommand deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteCheckViewModel));
            }
        }

        /// <summary>
        /// Only a Yes answer deletes anything. For each selected row, the weed types are queried
        /// again from the database, and the first one with the matching ID is deleted. The list is
        /// reloaded even when no row was selected.
        /// </summary>
        private void DeleteCheckViewModel()
        {
            MessageBoxResult dr = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
            if (dr == MessageBoxResult.Yes)
            {
                List<WeedTypesView_Row_ViewModel> viewModel_ViewModels = new List<WeedTypesView_Row_ViewModel>();
                foreach (WeedTypesView_Row_ViewModel row in WeedTypeList)
                {
                    if (row.IsSelected)
                    {
                        viewModel_ViewModels.Add(row);
                    }
                }
                foreach (var selectedViewModels in viewModel_ViewModels)
                {
                    foreach (CropRecordsClientDB.WeedType weedType in CropRecordsClientDB.Common.WeedTypes(gjp.UserDBInfo))
                    {
                        if (selectedViewModels.WeedTypeID == weedType.WeedTypeID)
                        {
                            weedType.Delete();
                            break;
                        }
                    }
                }
                LoadData();
            }
        }

        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // Registered once while SubscribedToEvents is false; the weak registration does
                // not keep this view model alive.
                WeakEventManager<CREventSource, WeedType_EventArgs>.AddHandler(App.crNotificationSource, "WeedType_Event", On_WeedType_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, WeedType_EventArgs>.RemoveHandler(App.crNotificationSource, "WeedType_Event", On_WeedType_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Create, Update and Destroy all trigger a full LoadData, and only while the context has a
        /// user database. Other verbs, and any notification received while UserDBInfo is null,
        /// leave the list unchanged.
        /// </summary>
        public void On_WeedType_Event(object Source, WeedType_EventArgs args)
        {
            if (gjp.UserDBInfo != null)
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
        /// Row view models are cleared before base disposal.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(WeedTypeList);
            base.Dispose();
        }
    }
}
