/*
 * Backs the popup that names an air seeder equipment entry, in one of two modes. LoadEquiment
 * prepares editing: it keeps the existing Equipment and the list row showing it. SetEquipment
 * prepares creation: it keeps the farm and the parent list view model. The OK command checks that
 * a name was entered, then saves through SaveNewRecord and closes. Edit mode renames the record,
 * while create mode writes a chain of linked records and reloads the parent list. Both modes need
 * the app set, because SaveNewRecord reads the database info from it.
 */
using System;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class PopupWindowViewModel : ViewModelBase
    {
        
        /// <summary>
        /// Source of the database info that SaveNewRecord reads.
        /// </summary>
        private CropRecordsApp _App;
        /// <summary>
        /// The farm that receives new equipment. It is used only in create mode.
        /// </summary>
        private Farm_Desktop farm1;
        private SeedingEquipmentListView_ViewModel parentListViewModel;
        /// <summary>
        /// The list row refreshed with the new name in edit mode.
        /// </summary>
        private SeedingEquipmentListView_Equipment_ViewModel seedingEquipmentLoadEquipmentData;
        /// <summary>
        /// When not null, SaveNewRecord renames this record instead of creating new ones.
        /// </summary>
        private Equipment equipment1;

        #region Private backing variables

        private string equipmentname;

        #endregion

        #region Public view properties
        /// <summary>
        /// The name typed in the popup. Each assignment raises change.
        /// </summary>
        public string EquipmentName
        {
            get
            {
                
                return equipmentname;

            }
            set
            {
                equipmentname = value;

                OnPropertyChanged("EquipmentName");
            }
        }

        #endregion

        #region Constructors

        public PopupWindowViewModel()
        {

        }

        #endregion

        #region Methods
        /// <summary>
        /// This instance method is to display the record 
        /// to edit when user click the edit row button
        /// </summary>
        public void LoadEquiment(Equipment equipment1, CropRecordsApp _App, SeedingEquipmentListView_Equipment_ViewModel seedingEquipmentLoadEquipmentData)
        {

            this.equipment1 = equipment1;
            this._App = _App;
            this.seedingEquipmentLoadEquipmentData = seedingEquipmentLoadEquipmentData;
            EquipmentName = equipment1.EquipmentName;
        }

        /// <summary>
        /// Enters create mode. equipment1 stays null unless LoadEquiment was called on this same
        /// instance.
        /// </summary>
        public void SetEquipment(CropRecordsApp _App, Farm_Desktop farm1, SeedingEquipmentListView_ViewModel parentListViewModel)
        {

            this._App = _App;
            this.farm1 = farm1;
            this.parentListViewModel = parentListViewModel;
        }

        #endregion

        #region Commands

        /// <summary>
        /// This command is to execute the method save new equipment info
        /// </summary>
        private ICommand okcommand;
        public ICommand OkCommand
        {          
          // The command is created on first read and then reused.
          get { return okcommand ?? (okcommand = new DelegateCommand(SaveNewEquipmentInfo)); }
        }


        /// <summary>
        /// This command is to execute the method cancel command
        /// </summary>
        private ICommand cancelcommand;
        public ICommand CancelCommand
        {
            // Closes without saving anything.
            get { return cancelcommand ?? (cancelcommand = new DelegateCommand(Closewindow)); }
        }

        /// <summary>
        /// Save the new row to database
        /// </summary>
        private void SaveNewEquipmentInfo()
        {

            // A null or empty name shows a warning and leaves the window open. Any other text
            // saves and then closes.
            if (!string.IsNullOrEmpty(EquipmentName))
            {

                SaveNewRecord();
                CloseParentWindow();

            }
            else
            {
                System.Windows.MessageBox.Show("Please insert Equipment", "Warning!!!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
            }

        }

        public void SaveNewRecord()
        {

            // Read before branching, but only the create branch uses it.
            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;
         
            if (equipment1 != null)
            {
                
                // Saves only when the name changed. The row's name is updated either way, and the
                // method returns without creating anything.
                if (equipment1.EquipmentName != EquipmentName)
                {
                    equipment1.EquipmentName = EquipmentName;
                    equipment1.Save();
                }

                seedingEquipmentLoadEquipmentData.EquipmentName = EquipmentName;
                return;

            }

            // The create chain follows. Each record is saved before the next one, which reads its
            // parent's ID: farm link, equipment, cart, controller, tank configuration, drill,
            // drill configuration.
            Guid equipmentid = Guid.NewGuid();

            FarmEquipment farmequipment = new FarmEquipment(dbinfo);
            farmequipment.FarmID = farm1.FarmID;
            farmequipment.EquipmentID = equipmentid;
            farmequipment.Save();

            Equipment equipment = new Equipment(dbinfo);
            equipment.EquipmentID = farmequipment.EquipmentID;
            equipment.EquipmentName = EquipmentName;

            // New entries are always of type "Air Seeder".
            equipment.EquipmentType = "Air Seeder";
            equipment.Save();

            AirCart aircart = new AirCart(dbinfo);
            aircart.EquipmentID = equipment.EquipmentID;
            aircart.Manufacturer = "";
            aircart.Save();

            AirCartMachineController aircartmachinecontroller = new AirCartMachineController(dbinfo);
            aircartmachinecontroller.AirCartID = aircart.AirCartID;
            aircartmachinecontroller.Description = "";
            aircartmachinecontroller.Save();

            // Links the tank configuration to both the cart and the controller created just above.
            AirCartTankConfiguration aircarttankconfiguration = new AirCartTankConfiguration(dbinfo)
            {
                AirCartID = aircart.AirCartID,
                AirCartMachineControllerID = aircartmachinecontroller.AirCartMachineControllerID,
            };
            aircarttankconfiguration.TankSizes[0] = 0;
            aircarttankconfiguration.Save();

           
            // The air drill and its configuration hang off the same equipment ID as the cart.
            AirDrill airdrill = new AirDrill(dbinfo);
            airdrill.EquipmentID = equipment.EquipmentID;
            airdrill.Manufacturer = "";
            airdrill.Save();
           
            AirDrillConfig airdrillconfiguration = new AirDrillConfig(dbinfo)
            {
                AirDrillID = airdrill.AirDrillID,
                OpenerWidth = 0,
                 
            };
            airdrillconfiguration.Save();
                               
            // Reloads the parent list so the new entry appears. The edit branch returns before
            // this point, so it does not reload.
            parentListViewModel.LoadData();
        }
    
        public void Closewindow()
        {
            CloseParentWindow();
        }
    }

    #endregion
}
