/*
 * Holds the manufacturer, model and description typed for a new air cart, plus two bindable row
 * lists: one filled from an air cart's tank configurations and one from its machine controllers.
 * Callers must first pass in the app, window and farm through SetSeedingEquipmentAirCartAddData,
 * because the load, save and cancel paths read those fields. SaveDataAirCart writes a chain of
 * linked records with fixed literal values rather than the typed properties. Each record is keyed
 * by an id taken from a record saved before it. Dispose releases the tanks view model made in the
 * constructor before the base cleanup runs.
 */
using CropRecordsClientDB;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentAddAirCartInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned only by SetSeedingEquipmentAirCartAddData. LoadTanks, LoadControllers and
        /// SaveDataAirCart dereference it, so calling any of them before that setup throws a
        /// NullReferenceException.
        /// </summary>
        CropRecordsApp _App;
        Window window;
        /// <summary>
        /// Holds the cart passed most recently to LoadTanks or LoadControllers.
        /// </summary>
        AirCart aircart;
        /// <summary>
        /// Owned by this view model: it is created in the constructor and disposed in Dispose.
        /// </summary>
        SeedingEquipmentAddTanksViewModel addtankViewModel;

        private Farm_Desktop farm1;

        /// <summary>
        /// Holds one row per tank configuration, filled by LoadTanks. A BindingList raises
        /// list-change events on Add and Clear, so bound views refresh without further calls.
        /// </summary>
        public BindingList<AirCartLoadTanksViewModel> ItemLists1 { get; set; }
        /// <summary>
        /// Holds one row per machine controller, rebuilt from scratch by LoadControllers.
        /// </summary>
        public BindingList<AirCartLoadTanksViewModel> ItemLists2 { get; set; }

        private string _Manufacturer;
        private string _Model;
        private string _Description;
        /// <summary>
        /// These three setters raise no change notification, so a bound view does not refresh when
        /// code sets them, as the reset to empty strings does. The tanks view model reads them when
        /// it builds a new cart.
        /// </summary>
        public string Manufacturer
        {
            get { return _Manufacturer; }
            set { _Manufacturer = value; }
        }
        public string Model
        {
            get { return _Model; }
            set { _Model = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Both lists are created here, so bindings and the Add calls in the load methods never
        /// meet null.
        /// </summary>
        public SeedingEquipmentAddAirCartInfoViewModel()
        {
            ItemLists1 = new BindingList<AirCartLoadTanksViewModel>();
            ItemLists2 = new BindingList<AirCartLoadTanksViewModel>();
            addtankViewModel = new SeedingEquipmentAddTanksViewModel();
        }


        /// <summary>
        /// Must run before loading, saving or cancelling. It resets the three text fields to empty
        /// strings rather than null.
        /// </summary>
        public void SetSeedingEquipmentAirCartAddData(CropRecordsApp _App, Window window, Farm_Desktop farm1)
        {
            this._App = _App;
            this.window = window;
            this.farm1 = farm1;
            this.Manufacturer = "";
            this.Model = "";
            this.Description = "";
        }

        /// <summary>
        /// Unlike LoadControllers, this method does not clear ItemLists1 first. Each call appends
        /// one row per configuration to the rows already there.
        /// </summary>
        public void LoadTanks(AirCart aircart)
        {
            this.aircart = aircart;

            foreach (AirCartTankConfiguration item in AirCart_Manager.AirCartTankConfigurations(aircart))
            {
                AirCartLoadTanksViewModel tank = new AirCartLoadTanksViewModel();
                // Each row gets the app, its configuration, this parent and the cart, so the row
                // can call back into this view model.
                tank.LoadTankResult(_App, item, this, aircart);
                ItemLists1.Add(tank);
            }
        }

        public void LoadControllers(AirCart aircart)
        {
            this.aircart = aircart;

            ItemLists2.Clear();
            foreach (AirCartMachineController item in AirCart_Manager.AirCartMachineControllers(aircart, false))
            {
                AirCartLoadTanksViewModel controller = new AirCartLoadTanksViewModel();
                controller.LoadControllerResults(_App, item, this, aircart);
                ItemLists2.Add(controller);
            }
        }


        /// <summary>
        /// Created lazily on the first get and cached by the ?? assignment, so the binding always
        /// gets the same command instance.
        /// </summary>
        private ICommand okCommand;
        public ICommand OkButton
        {
            get
            {
                return okCommand ?? (okCommand =
                new CropRecordsWPF.DelegateCommand(
                    new Action(OkButtonCommand)));
            }
        }
        private void OkButtonCommand()
        {
            MessageBox.Show("Hello");
        }

        /// <summary>
        /// The order of the Save calls matters. The FarmEquipment and Equipment records share one
        /// new EquipmentID. AirCartID, AirCartMachineControllerID and AirDrillID are read from
        /// records after their Save calls and passed to the next record.
        /// </summary>
        public void SaveDataAirCart()
        {
            DBInfo db = _App.NavigationState.dbinfo;

            // This single new Guid ties the farm link to the equipment record: both get it as
            // EquipmentID.
            Guid equipmentid = Guid.NewGuid();

            FarmEquipment farmequip = new FarmEquipment(db);
            farmequip.FarmID = farm1.FarmID;
            farmequip.EquipmentID = equipmentid;
            farmequip.Save();

            Equipment equip_data = new Equipment(db);
            equip_data.EquipmentID = farmequip.EquipmentID;
            equip_data.EquipmentName = "Seeding Unit 1";
            equip_data.EquipmentType = "Air Seeder";
            equip_data.Save();

            AirCart seedequipment = new AirCart(db);
            seedequipment.EquipmentID = equip_data.EquipmentID;
            seedequipment.Manufacturer = "man1";
            seedequipment.Model = "model1";
            seedequipment.Description = "desc1";
            seedequipment.FilePrefix = "fileprefix1";
            seedequipment.Save();

            AirCartMachineController seedequipmentmc = new AirCartMachineController(db);
            seedequipmentmc.AirCartID = seedequipment.AirCartID;
            seedequipmentmc.Description = "x 20";
            seedequipmentmc.Save();

            AirCartTankConfiguration seedingtankconfig = new AirCartTankConfiguration(db)
            {
                AirCartID = seedequipment.AirCartID,
                AirCartMachineControllerID = seedequipmentmc.AirCartMachineControllerID,
                Description = "description1",
            };
            // Each configuration fills five tank slots, indexed 0 to 4, in parallel across sizes,
            // operations, products, percentages and placements. Slot 2 in each collection
            // describes the same tank.
            seedingtankconfig.TankSizes[0] = 1.1;
            seedingtankconfig.TankSizes[1] = 1.2;
            seedingtankconfig.TankSizes[2] = 1.3;
            seedingtankconfig.TankSizes[3] = 1.4;
            seedingtankconfig.TankSizes[4] = 1.5;
            seedingtankconfig.TankSizeUnits = "Bushel";
            seedingtankconfig.ConfigurationType = "Canola";
            seedingtankconfig.TankOperations[0] = "Fert";
            seedingtankconfig.TankOperations[1] = "Seed";
            seedingtankconfig.TankOperations[2] = "Fert";
            seedingtankconfig.TankOperations[3] = "Seed Fert or Blank";
            seedingtankconfig.TankOperations[4] = "NH3";
            seedingtankconfig.TankProducts[0] = "product11";
            seedingtankconfig.TankProducts[1] = "product12";
            seedingtankconfig.TankProducts[2] = "product13";
            seedingtankconfig.TankProducts[3] = "product14";
            seedingtankconfig.TankProducts[4] = "product15";
            seedingtankconfig.TankPcts[0] = 1.1;
            seedingtankconfig.TankPcts[1] = 1.2;
            seedingtankconfig.TankPcts[2] = 1.3;
            seedingtankconfig.TankPcts[3] = 1.4;
            seedingtankconfig.TankPcts[4] = 1.5;
            seedingtankconfig.TankFertPlacements[0] = "fertplacement11";
            seedingtankconfig.TankFertPlacements[1] = "fertplacement12";
            seedingtankconfig.TankFertPlacements[2] = "fertplacement13";
            seedingtankconfig.TankFertPlacements[3] = "fertplacement14";
            seedingtankconfig.TankFertPlacements[4] = "fertplacement15";
            seedingtankconfig.Save();

            // Unlike the first configuration, this one sets no AirCartMachineControllerID, so that
            // field keeps the record type's default.
            AirCartTankConfiguration seedingtankconfig2 = new AirCartTankConfiguration(db)
            {
                AirCartID = seedequipment.AirCartID,
                Description = "description2",
            };
            seedingtankconfig2.TankSizes[0] = 2.1;
            seedingtankconfig2.TankSizes[1] = 2.2;
            seedingtankconfig2.TankSizes[2] = 2.3;
            seedingtankconfig2.TankSizes[3] = 2.4;
            seedingtankconfig2.TankSizes[4] = 2.5;
            seedingtankconfig2.TankSizeUnits = "Bushel";
            seedingtankconfig2.ConfigurationType = "Cereal";
            seedingtankconfig2.TankOperations[0] = "Seed";
            seedingtankconfig2.TankOperations[1] = "Blank";
            seedingtankconfig2.TankOperations[2] = "Seed Fert or Blank";
            seedingtankconfig2.TankOperations[3] = "Fert";
            seedingtankconfig2.TankOperations[4] = "NH3 or Liquid";
            seedingtankconfig2.TankProducts[0] = "product21";
            seedingtankconfig2.TankProducts[1] = "product22";
            seedingtankconfig2.TankProducts[2] = "product23";
            seedingtankconfig2.TankProducts[3] = "product24";
            seedingtankconfig2.TankProducts[4] = "product25";
            seedingtankconfig2.TankPcts[0] = 100;
            seedingtankconfig2.TankPcts[1] = 120;
            seedingtankconfig2.TankPcts[2] = 130;
            seedingtankconfig2.TankPcts[3] = 80;
            seedingtankconfig2.TankPcts[4] = 90;
            seedingtankconfig2.TankFertPlacements[0] = "fertplacement21";
            seedingtankconfig2.TankFertPlacements[1] = "fertplacement22";
            seedingtankconfig2.TankFertPlacements[2] = "fertplacement23";
            seedingtankconfig2.TankFertPlacements[3] = "fertplacement24";
            seedingtankconfig2.TankFertPlacements[4] = "fertplacement25";
            seedingtankconfig2.Save();

            // The drill shares the cart's EquipmentID, so one equipment record has both a cart and
            // a drill under it.
            AirDrill airdrill = new AirDrill(db);
            airdrill.EquipmentID = equip_data.EquipmentID;
            airdrill.Manufacturer = "man1";
            airdrill.Model = "model1";
            airdrill.DrillType = "drilltype1";
            airdrill.Description = "desc1";
            airdrill.AirDrillWidth = "drillwidth1";
            airdrill.RowSpacing = 1.1;
            airdrill.RowSpacingUnit = "Feet";
            airdrill.Save();

            // Linked to its drill by the AirDrillID read after airdrill.Save().
            AirDrillConfig airDrill_config = new AirDrillConfig(db)
            {
                AirDrillID = airdrill.AirDrillID,
                OpenerType = "opener1",
                OpenerWidth = 1.2,
                OpenerWidthUnit = "Feet",
                FertPlacement = "fertilizer1",
                Packer = "packer1",
                Description = "desc1",
            };
            airDrill_config.Save();

        }


        /// <summary>
        /// Cached the same way as OkButton. Closing uses the window stored by
        /// SetSeedingEquipmentAirCartAddData, so it throws if that setup never ran.
        /// </summary>
        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand =
                new CropRecordsWPF.DelegateCommand(
                    new Action(CancelButtonCommand)));
            }
        }
        private void CancelButtonCommand()
        {
            window.Close();
        }

        /// <summary>
        /// Disposes the owned tanks view model before the base cleanup. The null check guards
        /// against a failed construction path.
        /// </summary>
        public override void Dispose()
        {
            if (addtankViewModel != null)
            {
                addtankViewModel.Dispose();
            }

            base.Dispose();
        }

    }
}
