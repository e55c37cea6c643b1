/*
 * Drives the equipment manufacturer list. The class is marked SRDITransient and receives a data
 * context, whose UserDBInfo is used for every query. SetApp sets the header and calls LoadData,
 * which rebuilds one row view model per manufacturer and recomputes whether the delete button is
 * enabled. Adding a manufacturer only saves it. The list is also kept current by the
 * EquipmentManufacturer event handler registered in SubscribeEvents: a Create event appends a row,
 * an Update event reloads the matching rows, and a Destroy event rebuilds the whole list. Dispose
 * clears the rows through ViewModelBase_Manager before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.EquipmentManufacturers
{
    [SRDITransient]
    public class EquipmentManufacturersView_ViewModel : ViewModelBase
    {
        CRDataContext glt;

        public EquipmentManufacturersView_ViewModel(CRDataContext dataContext)
        {
            this.glt = dataContext;
            this.EquipmentManufacturerList = new BindingList<EquipmentManufacturersView_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(EquipmentManufacturersView);
        }

        public BindingList<EquipmentManufacturersView_Row_ViewModel> EquipmentManufacturerList { get; set; }

        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
            HeaderText = "Equipment Manufacturers";
            LoadData();
        }

        /// <summary>
        /// Clears the list first, so repeated calls from SetApp, from a delete or from a Destroy
        /// event do not duplicate rows. Each row receives this view model as well as its
        /// manufacturer.
        /// </summary>
        public void LoadData()
        {
            EquipmentManufacturerList.Clear();
            foreach (var ET in Common.EquipmentManufacturers(glt.UserDBInfo))
            {
                var ET_RowVM = new EquipmentManufacturersView_Row_ViewModel();
                ET_RowVM.EquipmentManufacturerLoadData(ET, this);
                EquipmentManufacturerList.Add(ET_RowVM);
            }
            // Recomputed here because every row has just been replaced.
            RefreshButtonIsEnabled();
        }

        private ICommand addBtnPressed;
        public ICommand AddBtnPressed => addBtnPressed ?? (addBtnPressed = new DelegateCommand(AddEquipmentType));

        public void AddEquipmentType()
        {
            EquipmentManufacturer newManu = new EquipmentManufacturer(glt.UserDBInfo);
            // The current UTC tick count is a very large, increasing number. A manufacturer added
            // this way therefore gets a SortOrder above any earlier one added the same way.
            newManu.SortOrder = DateTime.UtcNow.Ticks;
            // Nothing here adds a row. The list gains the new manufacturer only through a Create
            // event or the next LoadData.
            newManu.Save();
        }

        private bool buttonIsEnabled;

        public bool ButtonIsEnabled
        {
            get { return buttonIsEnabled; }
            set
            {
                buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }

        /// <summary>
        /// Enables the button when at least one row is selected. An empty list gives false.
        /// </summary>
        public void RefreshButtonIsEnabled()
        {
            ButtonIsEnabled = EquipmentManufacturerList.Any(p => p.IsSelected == true);
        }

        public ICommand deleteCommand;
        public ICommand DeleteCommand => deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteCheckViewModel));

        private void DeleteCheckViewModel()
        {
            // Nothing is deleted unless the user answers Yes.
            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // The selected rows are copied out first, so anything that clears or refills
                // EquipmentManufacturerList during the deletes cannot disturb the loop over it.
                List<EquipmentManufacturersView_Row_ViewModel> listcheckitems = new List<EquipmentManufacturersView_Row_ViewModel>();

                foreach (EquipmentManufacturersView_Row_ViewModel item in EquipmentManufacturerList)
                {
                    if (item.IsSelected)
                    {
                        listcheckitems.Add(item);
                    }
                }

                foreach (var item in listcheckitems)
                {
                    // Queries the manufacturers again for each selected row and matches them by
                    // ID, stopping at the first match. For example, three selected rows mean three
                    // calls to Common.EquipmentManufacturers. A selected ID that is no longer
                    // found is skipped.
                    foreach (var CT in Common.EquipmentManufacturers(glt.UserDBInfo))
                    {
                        if (item.EquipmentManufacturerID == CT.EquipmentManufacturerID)
                        {
                            CT.Delete();
                            break;
                        }
                    }
                }

                // Rebuilds the rows, which also recomputes ButtonIsEnabled after the deletions.
                LoadData();
            }
        }

        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                // The SubscribedToEvents check keeps the handler from being registered twice.
                // WeakEventManager holds the handler weakly, so the event source does not keep
                // this view model alive.
                WeakEventManager<CREventSource, EquipmentManufacturer_EventArgs>.AddHandler(this.App.crNotificationSource, "EquipmentManufacturer_Event", On_EquipmentManufacturer_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                // Removes the handler only when it was registered, which mirrors SubscribeEvents.
                WeakEventManager<CREventSource, EquipmentManufacturer_EventArgs>.RemoveHandler(this.App.crNotificationSource, "EquipmentManufacturer_Event", On_EquipmentManufacturer_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_EquipmentManufacturer_Event(Object Source, EquipmentManufacturer_EventArgs args)
        {
            // Events are ignored while the context has no user database info.
            if (glt.UserDBInfo != null)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    var CR = new EquipmentManufacturer(glt.UserDBInfo, args.EquipmentManufacturerID);
                    // Obsolete manufacturers are not shown.
                    if (!CR.Obsolete)
                    {
                        EquipmentManufacturersView_Row_ViewModel row = new EquipmentManufacturersView_Row_ViewModel();
                        row.EquipmentManufacturerLoadData(CR, this);
                        EquipmentManufacturerList.Add(row);
                    }
                }

                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // The record is loaded once and applied to every row with that ID. No row is
                    // added when none matches.
                    var CR = new EquipmentManufacturer(glt.UserDBInfo, args.EquipmentManufacturerID);
                    foreach (var row in EquipmentManufacturerList)
                    {
                        if (row.EquipmentManufacturerID == args.EquipmentManufacturerID)
                        {
                            row.EquipmentManufacturerLoadData(CR, this);
                        }
                    }
                }

                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // Rebuilds the whole list instead of removing a single row. Event verbs other
                    // than Create, Update and Destroy are ignored.
                    LoadData();
                }
            }
        }

        public override void Dispose()
        {
            // The rows are cleared before base.Dispose runs.
            ViewModelBase_Manager.ClearBindingList(EquipmentManufacturerList);
            base.Dispose();
        }
    }
}
