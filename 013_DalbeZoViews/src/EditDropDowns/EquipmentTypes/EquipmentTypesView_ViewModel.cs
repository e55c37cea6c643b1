/*
 * Lists equipment type records for editing and handles adding, deleting and live updates. LoadData
 * rebuilds EquipmentTypeList from Common.EquipmentTypes and gives each row a reference back to
 * this view model. Each row's IsSelected setter calls RefreshButtonIsEnabled, which keeps
 * ButtonIsEnabled true while any row is selected. AddEquipmentType only saves a new record.
 * DeleteCheckViewModel deletes the selected records after a Yes/No prompt and then reloads.
 * On_EquipmentType_Event, registered in SubscribeEvents, adds, refreshes or reloads rows as
 * create, update and destroy notices arrive from App.crNotificationSource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.Models;

using CropRecordsWPF;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.EquipmentTypes
{
    /// <summary>
    /// Row counterpart for one EquipmentType: EquipmentTypeLoadData fills the fields without
    /// saving, the EquipmentTypeName setter saves the record when the text differs from it, and
    /// IsSelected reports each change to the parent.
    /// </summary>
    public class EquipmentTypesView_Row_ViewModel : ViewModelBase
    {
        #region private and public fields
        private EquipmentTypesView_ViewModel parentViewModel;

        private EquipmentType equipmentType;
        private Guid equipmentTypeID = Guid.Empty;
        private string equipmentTypeName;

        private bool isSelected;

        #endregion


        public EquipmentTypesView_Row_ViewModel()
        {
        }


        #region public parameters

        public EquipmentType EquipmentType
        {
            get { return equipmentType; }
        }

        public Guid EquipmentTypeID
        {
            get { return equipmentTypeID; }
        }

        public string EquipmentTypeName
        {
            get { return equipmentTypeName; }
            set
            {
                equipmentTypeName = value;
                OnPropertyChanged("EquipmentTypeName");

                // save everything to the Database

                if (equipmentType.EquipmentTypeName != equipmentTypeName)
                {
                    // The record is compared first so that an unchanged value re-sent by the
                    // binding causes no Save.
                    equipmentType.EquipmentTypeName = equipmentTypeName;
                    equipmentType.Save();
                }
            }
        }

        #endregion


        /// <summary>
        /// This must run before EquipmentTypeName or IsSelected is set, because both dereference
        /// fields assigned here. It is also called again on an existing row when an Update notice
        /// arrives, which replaces the record in place.
        /// </summary>
        public void EquipmentTypeLoadData(EquipmentType equipmentType, EquipmentTypesView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
            this.equipmentType = equipmentType;

            equipmentTypeID = this.equipmentType.EquipmentTypeID;
            equipmentTypeName = this.equipmentType.EquipmentTypeName;



            //SignalPropertyChanges all the Field Variables

            OnPropertyChanged("EquipmentTypeName");
        }

        #region IsSelected has to do with being able to drag the mouse to select all the different rows

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // The parent re-scans every row, so this row's new value must already be stored
                // above.
                parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
        #endregion
    }

    /// <summary>
    /// Page view model for equipment types; App must be set, as SetApp does, before SubscribeEvents
    /// reads App.crNotificationSource.
    /// </summary>
    [SRDITransient]
    public class EquipmentTypesView_ViewModel : ViewModelBase
    {
        #region private fields

        /// <summary>
        /// Injected data context; its UserDBInfo is passed to every record query and record
        /// constructor in this class.
        /// </summary>
        private CRDataContext gls;

        private ICommand addBtnPressed;

        private bool buttonIsEnabled;

        public ICommand deleteCommand;

        #endregion

        /// <summary>
        /// The list is created once here and only cleared and refilled in this class, so bindings
        /// to EquipmentTypeList keep the same collection object.
        /// </summary>
        public EquipmentTypesView_ViewModel(CRDataContext dataContext)
        {
            gls = dataContext;
            EquipmentTypeList = new BindingList<EquipmentTypesView_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(EquipmentTypesView);
        }

        public BindingList<EquipmentTypesView_Row_ViewModel> EquipmentTypeList
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the header and fills the list immediately, so rows are present as soon as the app
        /// is attached.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Equipment Types";
            LoadData();
        }

        /// <summary>
        /// Replaces every row with a new row view model, so any selection made before the call is
        /// lost.
        /// </summary>
        public void LoadData()
        {
            EquipmentTypeList.Clear();

            foreach (EquipmentType equipmentType in Common.EquipmentTypes(gls.UserDBInfo))
            {
                EquipmentTypesView_Row_ViewModel row = new EquipmentTypesView_Row_ViewModel();
                row.EquipmentTypeLoadData(equipmentType, this);
                EquipmentTypeList.Add(row);
            }

            // The rows just created all start unselected, so at this point ButtonIsEnabled always
            // becomes false, including when the list is empty.
            RefreshButtonIsEnabled();

        }

        public ICommand AddBtnPressed
        {
            get
            {
                // The command is created lazily on first read and reused afterwards, so the view
                // always binds to a single instance.
                if (addBtnPressed == null)
                {
                    addBtnPressed = new DelegateCommand(AddEquipmentType);
                }
                return addBtnPressed;
            }
        }

        /// <summary>
        /// Creates and saves a new record without touching EquipmentTypeList; a row for it appears
        /// only when On_EquipmentType_Event handles a Create notice for its ID, or on the next
        /// LoadData.
        /// </summary>
        public void AddEquipmentType()
        {
            EquipmentType equipmentType = new EquipmentType(gls.UserDBInfo);
            // The current UTC tick count gives later additions larger SortOrder values while the
            // clock moves forward; one second is 10,000,000 ticks, so two adds one second apart
            // differ by that amount.
            equipmentType.SortOrder = DateTime.UtcNow.Ticks;
            equipmentType.Save();
        }

        #region ButtonIsEnabled

        public bool ButtonIsEnabled
        {
            get { return buttonIsEnabled; }
            set
            {
                buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }

        public void RefreshButtonIsEnabled()
        {
            // True when at least one row is selected: three rows with only the second selected
            // gives true, and none selected gives false.
            ButtonIsEnabled = EquipmentTypeList.Any(p => p.IsSelected);
        }
        #endregion

        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    deleteCommand = new DelegateCommand(DeleteCheckViewModel);
                }
                return deleteCommand;
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the record behind every selected row and rebuilds
        /// the list; choosing No leaves everything unchanged.
        /// </summary>
        private void DeleteCheckViewModel()
        {
            #region Delete the entries that user wants to delete
            //A viewModel commonly is defined as just the the frontend of the class
            //A model acts as the backend of a class. It's the model of the data in the class

            MessageBoxResult result = System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation",
                                                                    MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes)
            {

                #region Delete all the records that were selected
                #region Populate a list with all the records that were selected
                // The selected rows are copied out first because the LoadData call at the end
                // discards these row objects.
                List<EquipmentTypesView_Row_ViewModel> selectedViewModelList = new List<EquipmentTypesView_Row_ViewModel>();

                foreach (EquipmentTypesView_Row_ViewModel viewModel in EquipmentTypeList)
                {
                    if (viewModel.IsSelected)
                    {
                        selectedViewModelList.Add(viewModel);
                    }
                }
                #endregion

                foreach (EquipmentTypesView_Row_ViewModel viewModel in selectedViewModelList)
                {
                    // The record list is fetched again for each selected row and matched by ID, so
                    // a selected row whose record no longer appears in Common.EquipmentTypes is
                    // skipped without error.
                    foreach (EquipmentType equipmentType in Common.EquipmentTypes(gls.UserDBInfo))
                    {
                        if (viewModel.EquipmentTypeID == equipmentType.EquipmentTypeID)
                        {
                            equipmentType.Delete();
                            // The search stops at the first matching ID, so at most one record is
                            // deleted per selected row.
                            break;
                        }
                    }
                }
                #endregion
                // This runs even when no row was selected, and it clears every selection and
                // ButtonIsEnabled along with the rows.
                LoadData();
            }
            #endregion
        }

        #region Event and notification event handlers

        /// <summary>
        /// The SubscribedToEvents check keeps the handler from being added twice; WeakEventManager
        /// lets the notification source hold the handler without keeping this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, EquipmentType_EventArgs>.AddHandler
                                            (App.crNotificationSource, "EquipmentType_Event", On_EquipmentType_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // The handler is removed only when the flag shows it was added, mirroring
            // SubscribeEvents.
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, EquipmentType_EventArgs>.RemoveHandler
                                             (App.crNotificationSource, "EquipmentType_Event", On_EquipmentType_Event);

            }
            base.UnsubscribeEvents();

        }
        public void On_EquipmentType_Event(Object Source, EquipmentType_EventArgs args)
        {
            // Notices are ignored while the data context has no UserDBInfo, because every branch
            // needs it to load records.
            if (gls.UserDBInfo != null)
            {
                #region Create a new record and add it to the viewmodel
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The New object is ready for loading
                    EquipmentType equipmentTypeRecord = new EquipmentType(gls.UserDBInfo, args.EquipmentTypeID);
                    // Obsolete records get no row. There is no check for an existing row with this
                    // ID, so a repeated Create for the same ID adds a second row.
                    if (equipmentTypeRecord.Obsolete == false)
                    {
                        EquipmentTypesView_Row_ViewModel newViewModel = new EquipmentTypesView_Row_ViewModel();
                        newViewModel.EquipmentTypeLoadData(equipmentTypeRecord, this);
                        EquipmentTypeList.Add(newViewModel);
                    }
                }
                #endregion
                #region Update or delete a record and load the viewmodel
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // The Update object is ready for loading
                    EquipmentType equipmentTypeRecord = new EquipmentType(gls.UserDBInfo, args.EquipmentTypeID);
                    // Matching rows are reloaded in place, so a selected row stays selected; a
                    // notice for an ID that has no row changes nothing.
                    foreach (EquipmentTypesView_Row_ViewModel viewModel in EquipmentTypeList)
                    {
                        if (viewModel.EquipmentTypeID == args.EquipmentTypeID)
                        {
                            viewModel.EquipmentTypeLoadData(equipmentTypeRecord, this);
                        }
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // A destroy notice rebuilds the whole list, which also clears all selections.
                    LoadData();
                }
                #endregion
            }
        }
        #endregion


        #region Dispose

        /// <summary>
        /// Passes the row list to ViewModelBase_Manager.ClearBindingList before the base class
        /// disposes.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(EquipmentTypeList);
            base.Dispose();
        }

        #endregion

    }
}
