/*
 * Manages the equipment list for one farm and the editor for the chosen item. Load stores the farm
 * and builds one row view model per FarmEquipment link, resolving each row from the service
 * provider. Selecting a row disposes any previous editor, marks only that row as selected, and
 * creates a fresh editor for its Equipment. Add and delete commands write to the database, then
 * update the rows. Equipment and farm update events arriving through weak handlers refresh
 * matching rows and the farm name. Dispose releases the editor and clears the rows.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using FontAwesome.WPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;

namespace DalbeZo.Views.FarmView.FarmEquipmentWPF
{
    [SRDITransient]
    public class FarmEquipmentWPF_View_ViewModel : ViewModelBase
    {
        ClientDeviceUser _clientDeviceUser;
        readonly IServiceProvider _serviceProvider;
        Farm_Desktop? _farm;
        /// <summary>
        /// Copied from the farm so that OnFarmEvent can refresh it after a reload.
        /// </summary>
        string? _farmName;
        public override Type WPFViewType() {
            return typeof(FarmEquipmentWPF_View);
        }
        public string? FarmName { get { return _farmName; } }
        private FarmEquipmentWPF_EquipmentEditor_View_ViewModel? _selectedEquipment;
        public FarmEquipmentWPF_EquipmentEditor_View_ViewModel? SelectedEquipment { get { return _selectedEquipment; } 
            set
            {
                _selectedEquipment = value;
                RaisePropertyChanged("SelectedEquipment");
            } }
        /// <summary>
        /// True exactly when an editor is open. The view learns of changes only through the
        /// explicit CanDelete notices raised below.
        /// </summary>
        public bool CanDelete { get { return (SelectedEquipment != null); } }
        public BindingList<FarmEquipmentWPF_EquipmentRow_View_ViewModel> EquipmentRows { get; set; } = new BindingList<FarmEquipmentWPF_EquipmentRow_View_ViewModel>();

        public FarmEquipmentWPF_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider) {

            this.HeaderText = "Farm Equipment";
            this.App = app;

            this._clientDeviceUser = clientDeviceUser;
            this._serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Must be called before the commands are used, because they all read _farm.
        /// </summary>
        public void Load(Farm_Desktop farm) {
            this._farm = farm;
            this._farmName = farm.FarmName;
            this.HeaderText = "Farm Equipment - " + _farmName;
            RaisePropertyChanged("FarmName");

            GetAllFarmEquipment();
        }



        /// <summary>
        /// Disposes and drops the editor as well as the rows, so a rebuild never leaves an editor
        /// for equipment that may no longer be listed.
        /// </summary>
        private void GetAllFarmEquipment() {
            ViewModelBase_Manager.ClearBindingList(EquipmentRows);
            if (this._selectedEquipment != null) {
                _selectedEquipment.Dispose();
                this._selectedEquipment = null;
                RaisePropertyChanged("SelectedEquipment");
            }

            foreach(var farmEquipmentCheckBox in Farm_Manager.FarmEquipment(this._farm)) {
                AddEquipmentRow(farmEquipmentCheckBox);
            }

        }

        /// <summary>
        /// Each call resolves a new row view model from the service provider. That row gets App
        /// from its constructor and its data from Load here.
        /// </summary>
        private FarmEquipmentWPF_EquipmentRow_View_ViewModel AddEquipmentRow(FarmEquipment farmEquipment1) {
            var viewModel = _serviceProvider.GetRequiredService<FarmEquipmentWPF_EquipmentRow_View_ViewModel>();
            viewModel.Load(_farm, farmEquipment1);
            EquipmentRows.Add(viewModel);
            return viewModel;
        }

        private RelayCommand<FarmEquipmentWPF_EquipmentRow_View_ViewModel>? _selectEquipmentCommand;
        /// <summary>
        /// Created once and cached, unlike the add and delete commands, which are rebuilt on each
        /// read.
        /// </summary>
        public RelayCommand<FarmEquipmentWPF_EquipmentRow_View_ViewModel> SelectEquipmentCommand {
            get {
                return _selectEquipmentCommand ?? (_selectEquipmentCommand = new RelayCommand<FarmEquipmentWPF_EquipmentRow_View_ViewModel>(SelectEquipmentAction));
            }
        }
        /// <summary>
        /// Action for <see cref="SelectEquipmentCommand"/>. 
        /// </summary>
        private async Task SelectEquipmentAction(FarmEquipmentWPF_EquipmentRow_View_ViewModel equipmentRowToSelect) {
            // A null argument changes nothing except raising the CanDelete notice at the end.
            if(equipmentRowToSelect != null) {
                // The old editor is disposed before a new one is created, so only one editor
                // exists at a time.
                if(this._selectedEquipment != null) {
                    this._selectedEquipment.Dispose();
                    this._selectedEquipment = null;
                }
                equipmentRowToSelect.IsSelected = true;
                // Keeps selection exclusive: after this loop only equipmentRowToSelect has
                // IsSelected set.
                foreach(FarmEquipmentWPF_EquipmentRow_View_ViewModel equipmentRow in EquipmentRows) {
                    if(equipmentRow != equipmentRowToSelect) {
                        equipmentRow.IsSelected = false;
                    }
                }

                
                    var viewModel = _serviceProvider.GetRequiredService<FarmEquipmentWPF_EquipmentEditor_View_ViewModel>();
                    viewModel.Load(_farm, equipmentRowToSelect.equipment);
                // The editor gets the same TabbedView as this list.
                viewModel.TabbedView = TabbedView;
                    this._selectedEquipment = viewModel;
                RaisePropertyChanged("SelectedEquipment");  
            }
            // Raised on every call because the result depends on whether an editor is now open.
            RaisePropertyChanged("CanDelete");
        }


        /// <summary>
        /// A new FarmEquipment link with a fresh GUID is saved first, and then an Equipment record
        /// with the same ID. Both are stored before the new row reads farmEquipment.Equipment in
        /// its Load. The new row is then selected, so the editor opens on "New Equipment".
        /// </summary>
        public System.Windows.Input.ICommand AddEquipmentCommand {
            get {
                return new CropRecordsWPF.DelegateCommand(async () => {
                    //Create new equipment
                    //Assign Equipment to Farm via a new table
                    CropRecordsClientDB.FarmEquipment farmEquipment = new (this._clientDeviceUser.dbinfo) {
                        FarmID = _farm.FarmID, 
                        EquipmentID = Guid.NewGuid()
                    };
                    farmEquipment.Save();

                    CropRecordsClientDB.Equipment equipment = new(this._clientDeviceUser.dbinfo) { 
                        EquipmentID = farmEquipment.EquipmentID,
                        EquipmentName = "New Equipment"
                    };
                    equipment.Save();

                    //Then add a row for the new equipment
                    FarmEquipmentWPF_EquipmentRow_View_ViewModel viewModel = AddEquipmentRow(farmEquipment);
                    //Switch to the new Equipment
                    await SelectEquipmentAction(viewModel);
                });
            }
        }

        /// <summary>
        /// Acts only while an editor is open and the user answers Yes. It looks up the farm's link
        /// whose EquipmentID matches the editor's and calls Delete on that link. If no link
        /// matches, nothing is deleted and the list is not rebuilt.
        /// </summary>
        public System.Windows.Input.ICommand DeleteEquipmentCommand {
            get {
                return new CropRecordsWPF.DelegateCommand(async () => {
                    if (this.SelectedEquipment != null && CanDelete) {
                        //Warn first:
                        var result = MessageBox.Show("Are you sure you wish to delete this equipment? (" + SelectedEquipment.EquipmentName + ")", "Delete Equipment", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.Yes) {
                            //Delete Equipment
                            var farmEquipmentToDelete = Farm_Manager.FarmEquipment(this._farm).FirstOrDefault(x => x.EquipmentID == this.SelectedEquipment.EquipmentID);
                            if(farmEquipmentToDelete != null) {
                                farmEquipmentToDelete.Delete();
                                

                                //Reload Equipment
                                GetAllFarmEquipment();
                                RaisePropertyChanged("CanDelete");
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Only Update events are handled. Every row whose equipment ID matches re-reads its
        /// record, so a change saved in the editor shows in the list.
        /// </summary>
        private void OnEquipmentEvent(object source, Equipment_EventArgs args) {
            if (args.EventTypeVerb == CREventTypeVerb.Update) {
                foreach(var equipmentRow in EquipmentRows) {
                    if(equipmentRow.equipment.EquipmentID == args.EquipmentID) {
                        equipmentRow.Reload();
                    }
                }
            }
        }
        /// <summary>
        /// Reloads the stored farm on any farm Update event. The handler does not compare farm IDs.
        /// </summary>
        private void OnFarmEvent(object source, Farm_EventArgs args) {
            if(args.EventTypeVerb == CREventTypeVerb.Update) {
                this._farm.Reload();
                _farmName = _farm.FarmName;
                RaisePropertyChanged("FarmName");
            }
        }


        #region IDisposable Support
        /// <summary>
        /// The SubscribedToEvents guard keeps the two handlers from being registered twice.
        /// WeakEventManager holds them weakly, so the notification source does not keep this view
        /// model alive.
        /// </summary>
        public override void SubscribeEvents() {
            if (!SubscribedToEvents) {
                WeakEventManager<CREventSource, Equipment_EventArgs>.AddHandler(App.crNotificationSource, "Equipment_Event", OnEquipmentEvent);
                WeakEventManager<CREventSource, Farm_EventArgs>.AddHandler(App.crNotificationSource, "Farm_Event", OnFarmEvent);
            }
            base.SubscribeEvents();
        }
        /// <summary>
        /// Removes the same two handlers only if they were added, and then lets the base class
        /// finish.
        /// </summary>
        public override void UnsubscribeEvents() {
            if (SubscribedToEvents) {
                WeakEventManager<CREventSource, Equipment_EventArgs>.RemoveHandler(App.crNotificationSource, "Equipment_Event", OnEquipmentEvent);
                WeakEventManager<CREventSource, Farm_EventArgs>.RemoveHandler(App.crNotificationSource, "Farm_Event", OnFarmEvent);
            }
            base.UnsubscribeEvents();
        }

        private bool isPrinting = false;
        public bool IsPrinting { get { return isPrinting; } set { isPrinting = value; RaisePropertyChanged("IsPrinting"); } }

        

        /// <summary>
        /// The editor is disposed here because it is created by this view model and not held in
        /// EquipmentRows.
        /// </summary>
        public override void Dispose() {
            if(this.SelectedEquipment != null) {
                this.SelectedEquipment.Dispose();
            }
            
            ViewModelBase_Manager.ClearBindingList(EquipmentRows);
            base.Dispose();
        }
        #endregion

    }
}
