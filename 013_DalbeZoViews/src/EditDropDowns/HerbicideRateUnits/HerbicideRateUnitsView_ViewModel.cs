/*
 * Backs the herbicide rate units editor: a list of row view models built from
 * CropRecordsClientDB.Common.HerbicideRateUnits. Its move up, move down and delete commands change
 * the database and then rebuild the list. Its add and edit actions open
 * HerbicideRateUnitsView_AddEditView in a window bound to a new add/edit view model. SetApp must
 * run first, because it sets App and the header and loads the list, and the window actions and
 * SubscribeEvents all read App. Row selection changes call RefreshButtonIsEnabled, and
 * On_HerbicideRateUnit_Event reloads the list for create, update and destroy notifications.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;


namespace DalbeZo.Views.EditDropDowns.HerbicideRateUnits
{
    [CropRecordsPCL.SRDITransient]
    public class HerbicideRateUnitsView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Data context whose UserDBInfo scopes every list query, new entity, manager call and
        /// delete in this class.
        /// </summary>
        CRDataContext hdc;
        HerbicideRateUnitsView_AddEditView_ViewModel addEditViewModel;
        System.Windows.Input.ICommand addBtnPressed;
        bool buttonIsEnabled;
        System.Windows.Input.ICommand moveUpCommand;
        System.Windows.Input.ICommand moveDownCommand;
        public System.Windows.Input.ICommand deleteCommand;

        /// <summary>
        /// Stores the data context and prepares an empty list. The list stays empty until SetApp
        /// calls LoadData.
        /// </summary>
        public HerbicideRateUnitsView_ViewModel(CRDataContext dataContext)
            : base()
        {
            hdc = dataContext;
            addEditViewModel = new HerbicideRateUnitsView_AddEditView_ViewModel();

            HerbicideRateUnitList = new System.ComponentModel.BindingList<HerbicideRateUnitsView_Row_ViewModel>();
        }
        public override System.Type WPFViewType()
        {
            return typeof(HerbicideRateUnitsView);
        }

        #region Bindings
        public System.ComponentModel.BindingList<HerbicideRateUnitsView_Row_ViewModel> HerbicideRateUnitList { get; set; }
        #endregion
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Herbicide Rate Units";

            LoadData();
        }
        /// <summary>
        /// Clears and refills the list with new row objects, each loaded with this instance as
        /// parent, so any previous selection is gone. The closing RefreshButtonIsEnabled brings
        /// ButtonIsEnabled back in line, because loading rows never sets IsSelected.
        /// </summary>
        public void LoadData()
        {
            HerbicideRateUnitList.Clear();
            foreach (HerbicideRateUnit herbicideRateUnit in CropRecordsClientDB.Common.HerbicideRateUnits(this.hdc.UserDBInfo))
            {
                HerbicideRateUnitsView_Row_ViewModel rtvm = new HerbicideRateUnitsView_Row_ViewModel();
                rtvm.HerbicideRateUnitLoadData(herbicideRateUnit, this);
                HerbicideRateUnitList.Add(rtvm);
            }
            RefreshButtonIsEnabled();
        }

        #region Buttons
        /// <summary>
        /// Button: Add
        /// </summary>
        public System.Windows.Input.ICommand AddBtnPressed
        {
            get
            {
                // Built once on first read, then the cached instance is returned.
                return (addBtnPressed == null) ? addBtnPressed = new DelegateCommand(AddHerbicideRateUnit) : addBtnPressed;
            }
        }
        /// <summary>
        /// Does nothing until SetApp has set App. The new HerbicideRateUnit is built from the user
        /// DB info only and is not saved here. It is handed to a new add/edit view model that
        /// shares this view's TabbedView, and is shown in a fixed-size window titled "Add Herbicide
        /// Rate Unit".
        /// </summary>
        public void AddHerbicideRateUnit()
        {
            if (App == null)
                return;

            HerbicideRateUnit herbicideRateUnit = new HerbicideRateUnit(this.hdc.UserDBInfo);
            HerbicideRateUnitsView_AddEditView_ViewModel newHerbicideRateUnit = new HerbicideRateUnitsView_AddEditView_ViewModel();
            newHerbicideRateUnit.TabbedView = TabbedView;
            newHerbicideRateUnit.HerbicideRateUnitLoadData(herbicideRateUnit);
            this.App.DisplayWPFWindow(TabbedView, "Add Herbicide Rate Unit", ResizeMode.NoResize, new HerbicideRateUnitsView_AddEditView(), newHerbicideRateUnit);
        }

        public bool ButtonIsEnabled
        {
            get
            {
                return this.buttonIsEnabled;
            }
            set
            {
                this.buttonIsEnabled = value;
                this.OnPropertyChanged("ButtonIsEnabled");
            }
        }
        public void RefreshButtonIsEnabled()
        {
            // True as soon as any row is selected. An empty list gives false.
            ButtonIsEnabled = HerbicideRateUnitList.Any(p => p.IsSelected == true);
        }
        /// <summary>
        /// Button: Move Up
        /// </summary>
        public System.Windows.Input.ICommand MoveUpCommand
        {
            get
            {
                return (moveUpCommand == null) ? moveUpCommand = new DelegateCommand(MoveUpCheckViewModel) : moveUpCommand;
            }
        }
        /// <summary>
        /// Walks the rows top to bottom and collects the selected ones. previousHerbicideRateUnit
        /// is null only at the first row. For rows 1 to 5 with 2 and 4 selected, the list becomes
        /// [2, 4].
        /// </summary>
        void MoveUpCheckViewModel()
        {
            bool itemFoundToMove = false;
            HerbicideRateUnitsView_Row_ViewModel previousHerbicideRateUnit = null;
            List<HerbicideRateUnitsView_Row_ViewModel> HerbicideRateUnitsToMoveUp = new List<HerbicideRateUnitsView_Row_ViewModel>();
            foreach (HerbicideRateUnitsView_Row_ViewModel hdplvm in this.HerbicideRateUnitList)
            {
                if (hdplvm.IsSelected == true)
                {
                    // A selected first row stops the scan before anything is collected, so nothing
                    // moves at all. For example, with 1 and 3 selected, neither moves.
                    if (previousHerbicideRateUnit == null)
                        break;

                    itemFoundToMove = true;
                    HerbicideRateUnitsToMoveUp.Add(hdplvm);
                }
                previousHerbicideRateUnit = hdplvm;
            }

            if (itemFoundToMove == true)
            {
                foreach (HerbicideRateUnitsView_Row_ViewModel HerbicideRateUnit in HerbicideRateUnitsToMoveUp)
                {
                    Guid herbicideRateUnitID = HerbicideRateUnit.HerbicideRateUnit.HerbicideRateUnitID;
                    // Each selected unit is moved through HerbicideRateUnit_Manager on an entity
                    // built from the user DB info and the row's ID, top row first.
                    HerbicideRateUnit_Manager.MoveUp(new CropRecordsClientDB.HerbicideRateUnit(this.hdc.UserDBInfo, herbicideRateUnitID));
                }

                // The reload creates new rows, so the moved units are matched by ID and marked
                // selected again. Each assignment calls RefreshButtonIsEnabled through the row's
                // setter.
                LoadData();
                foreach (HerbicideRateUnitsView_Row_ViewModel good in HerbicideRateUnitsToMoveUp)
                {
                    foreach (HerbicideRateUnitsView_Row_ViewModel hdplvm in this.HerbicideRateUnitList)
                    {
                        if (good.HerbicideRateUnit.HerbicideRateUnitID == hdplvm.HerbicideRateUnit.HerbicideRateUnitID)
                        {
                            hdplvm.IsSelected = true;
                        }
                    }
                }
            }

            RefreshButtonIsEnabled();
        }
        /// <summary>
        /// Button: Move Down
        /// </summary>
        public System.Windows.Input.ICommand MoveDownCommand
        {
            get
            {
                return (moveDownCommand == null) ? moveDownCommand = new DelegateCommand(MoveDownCheckViewModel) : moveDownCommand;
            }
        }
        /// <summary>
        /// Same scan as MoveUpCheckViewModel but over the reversed list. A selected last row stops
        /// the scan and nothing moves. For rows 1 to 5 with 2 and 4 selected, the list becomes [4,
        /// 2], so the lower unit is moved down first.
        /// </summary>
        void MoveDownCheckViewModel()
        {
            bool itemFoundToMove = false;
            HerbicideRateUnitsView_Row_ViewModel previousHerbicideRateUnit = null;
            List<HerbicideRateUnitsView_Row_ViewModel> HerbicideRateUnitsToMoveDown = new List<HerbicideRateUnitsView_Row_ViewModel>();
            foreach (HerbicideRateUnitsView_Row_ViewModel hdplvm in this.HerbicideRateUnitList.Reverse<HerbicideRateUnitsView_Row_ViewModel>())
            {
                if (hdplvm.IsSelected == true)
                {
                    if (previousHerbicideRateUnit == null)
                        break;

                    itemFoundToMove = true;
                    HerbicideRateUnitsToMoveDown.Add(hdplvm);
                }
                previousHerbicideRateUnit = hdplvm;
            }

            if (itemFoundToMove == true)
            {
                foreach (HerbicideRateUnitsView_Row_ViewModel HerbicideRateUnit in HerbicideRateUnitsToMoveDown)
                {
                    Guid herbicideRateUnitID = HerbicideRateUnit.HerbicideRateUnit.HerbicideRateUnitID;
                    HerbicideRateUnit_Manager.MoveDown(new CropRecordsClientDB.HerbicideRateUnit(this.hdc.UserDBInfo, herbicideRateUnitID));
                }

                LoadData();
                foreach (HerbicideRateUnitsView_Row_ViewModel good in HerbicideRateUnitsToMoveDown)
                {
                    foreach (HerbicideRateUnitsView_Row_ViewModel hdplvm in this.HerbicideRateUnitList.Reverse<HerbicideRateUnitsView_Row_ViewModel>())
                    {
                        if (good.HerbicideRateUnit.HerbicideRateUnitID == hdplvm.HerbicideRateUnit.HerbicideRateUnitID)
                        {
                            hdplvm.IsSelected = true;
                        }
                    }
                }
            }

            RefreshButtonIsEnabled();
        }
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                return (this.deleteCommand == null) ? this.deleteCommand = new DelegateCommand(DeleteCheckViewModel) : this.deleteCommand;
            }
        }
        /// <summary>
        /// On Yes, deletes the stored unit for each selected row and then reloads the list, whether
        /// or not any row was selected. Choosing No leaves everything unchanged.
        /// </summary>
        void DeleteCheckViewModel()
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                List<HerbicideRateUnitsView_Row_ViewModel> HerbicideRateUnitsViewmodelsToDelete = new List<HerbicideRateUnitsView_Row_ViewModel>();

                foreach (HerbicideRateUnitsView_Row_ViewModel _HerbicideRateUnitsViewmodel in HerbicideRateUnitList)
                {
                    if (_HerbicideRateUnitsViewmodel.IsSelected == true)
                    {
                        HerbicideRateUnitsViewmodelsToDelete.Add(_HerbicideRateUnitsViewmodel);
                    }
                }

                foreach(HerbicideRateUnitsView_Row_ViewModel viewModelToDelete in HerbicideRateUnitsViewmodelsToDelete)
                {
                    // The stored units are read again for every selected row, and only the first
                    // one whose ID matches is deleted before the inner loop breaks.
                    foreach (HerbicideRateUnit hp in CropRecordsClientDB.Common.HerbicideRateUnits(this.hdc.UserDBInfo))
                    {
                        if (viewModelToDelete.HerbicideRateUnitID == hp.HerbicideRateUnitID)
                        {
                            hp.Delete();
                            break;
                        }
                    }
                }

                LoadData();
            }
        }
        #endregion
        /// <summary>
        /// Same window flow as AddHerbicideRateUnit, but with an existing entity and the title
        /// "Edit Herbicide Rate Unit". It returns early while App is null.
        /// </summary>
        public void EditHerbicideRateUnit(HerbicideRateUnit herbicideRateUnit)
        {
            if (App == null)
                return;

            HerbicideRateUnitsView_AddEditView_ViewModel addEditHerbicideRateUnit = new HerbicideRateUnitsView_AddEditView_ViewModel();
            addEditHerbicideRateUnit.TabbedView = TabbedView;
            addEditHerbicideRateUnit.HerbicideRateUnitLoadData(herbicideRateUnit);
            App.DisplayWPFWindow(TabbedView, "Edit Herbicide Rate Unit", ResizeMode.NoResize, new HerbicideRateUnitsView_AddEditView(), addEditHerbicideRateUnit);
        }
        /// <summary>
        /// Registers the handler only while SubscribedToEvents is false, then calls the base. It
        /// reads App.crNotificationSource, so SetApp must come first. WeakEventManager does not
        /// keep this view model alive through the source.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CropRecordsClientDB.HerbicideRateUnit_EventArgs>.AddHandler(App.crNotificationSource, "HerbicideRateUnit_Event", On_HerbicideRateUnit_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CropRecordsClientDB.HerbicideRateUnit_EventArgs>.RemoveHandler(App.crNotificationSource, "HerbicideRateUnit_Event", On_HerbicideRateUnit_Event);
            }
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Returns early while UserDBInfo is null. Create, Update and Destroy notifications each
        /// call LoadData, which rebuilds the rows and drops the selection. Other verbs are ignored.
        /// </summary>
        public void On_HerbicideRateUnit_Event(object Source, HerbicideRateUnit_EventArgs args)
        {
            if (this.hdc.UserDBInfo == null)
                return;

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
        /// <summary>
        /// The row list goes to ViewModelBase_Manager.ClearBindingList before base.Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(this.HerbicideRateUnitList);
            base.Dispose();
        }
    }
}
