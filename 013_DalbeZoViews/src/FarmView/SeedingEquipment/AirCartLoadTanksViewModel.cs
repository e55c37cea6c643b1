/*
 * Holds an air cart's details for display: its manufacturer, model, description, machine
 * controller and five tanks. Each tank carries a size, operation, product, percentage and
 * fertilizer placement, all kept as strings. LoadTankResult fills every property from the given
 * AirCart and the records AirCart_Manager returns for it. LoadControllerResults updates only the
 * controller. Each property setter stores its value and raises OnPropertyChanged with its own
 * name, so bound views refresh after every assignment.
 */
using CropRecordsClientDB;
using System.ComponentModel;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class AirCartLoadTanksViewModel : ViewModelBase
    {
      
        #region Private backing variables

        /// <summary>
        /// Cart identity copied straight from the AirCart record.
        /// </summary>
        private string manufacturer;
        private string model;
        private string description;
        /// <summary>
        /// Description of the machine controller, set by either load method.
        /// </summary>
        private string controller;
        /// <summary>
        /// Tank sizes, converted to text from the configuration's TankSizes array. tank1 to tank5
        /// map to indices 0 to 4.
        /// </summary>
        private string tank1;
        private string tank2;
        private string tank3;
        private string tank4;
        private string tank5;
        /// <summary>
        /// Per-tank operations, taken from TankOperations in the same index order as the sizes.
        /// </summary>
        private string tank1operation;
        private string tank2operation;
        private string tank3operation;
        private string tank4operation;
        private string tank5operation;
        /// <summary>
        /// Per-tank products, taken from TankProducts in the same index order.
        /// </summary>
        private string tank1product;
        private string tank2product;
        private string tank3product;
        private string tank4product;
        private string tank5product;
        /// <summary>
        /// Per-tank percentages, converted to text from TankPcts.
        /// </summary>
        private string tank1pct;
        private string tank2pct;
        private string tank3pct;
        private string tank4pct;
        private string tank5pct;
        /// <summary>
        /// Per-tank fertilizer placements, taken from TankFertPlacements.
        /// </summary>
        private string tank1fertplacement;
        private string tank2fertplacement;
        private string tank3fertplacement;
        private string tank4fertplacement;
        private string tank5fertplacement;

        #endregion

        #region Public view properties
        /// <summary>
        /// Every setter in this class has no equality check, so assigning the same value still
        /// raises change. The name passed to OnPropertyChanged is a literal and must be kept equal
        /// to the property name.
        /// </summary>
        public string Manufacturer
        {
            get
            {

                return manufacturer;

            }
            set
            {
                manufacturer = value;

                OnPropertyChanged("Manufacturer");
            }
        }

        public string Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;

                OnPropertyChanged("Model");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;

                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Written by both load methods. The later of the two calls decides what is shown.
        /// </summary>
        public string Controller
        {
            get
            {
                return controller;
            }
            set
            {
                controller = value;

                OnPropertyChanged("Controller");
            }
        }

        /// <summary>
        /// Tank1 to Tank5 show the sizes held as text. They are plain passthroughs and do no
        /// parsing or validation.
        /// </summary>
        public string Tank1
        {
            get
            {
                return tank1;
            }
            set
            {
                tank1 = value;

                OnPropertyChanged("Tank1");
            }
        }

        public string Tank2
        {
            get
            {
                return tank2;
            }
            set
            {
                tank2 = value;

                OnPropertyChanged("Tank2");
            }
        }

        public string Tank3
        {
            get
            {
                return tank3;
            }
            set
            {
                tank3 = value;

                OnPropertyChanged("Tank3");
            }
        }

        public string Tank4
        {
            get
            {
                return tank4;
            }
            set
            {
                tank4 = value;

                OnPropertyChanged("Tank4");
            }
        }

        public string Tank5
        {
            get
            {
                return tank5;
            }
            set
            {
                tank5 = value;

                OnPropertyChanged("Tank5");
            }
        }

        /// <summary>
        /// The operation assigned to each tank, held exactly as in the configuration record.
        /// </summary>
        public string Tank1Operation
        {
            get
            {
                return tank1operation;
            }
            set
            {
                tank1operation = value;

                OnPropertyChanged("Tank1Operation");
            }
        }

        public string Tank2Operation
        {
            get
            {
                return tank2operation;
            }
            set
            {
                tank2operation = value;

                OnPropertyChanged("Tank2Operation");
            }
        }

        public string Tank3Operation
        {
            get
            {
                return tank3operation;
            }
            set
            {
                tank3operation = value;

                OnPropertyChanged("Tank3Operation");
            }
        }

        public string Tank4Operation
        {
            get
            {
                return tank4operation;
            }
            set
            {
                tank4operation = value;

                OnPropertyChanged("Tank4Operation");
            }
        }

        public string Tank5Operation
        {
            get
            {
                return tank5operation;
            }
            set
            {
                tank5operation = value;

                OnPropertyChanged("Tank5Operation");
            }
        }

        /// <summary>
        /// The product loaded in each tank, held exactly as in the configuration record.
        /// </summary>
        public string Tank1Product
        {
            get
            {
                return tank1product;
            }
            set
            {
                tank1product = value;

                OnPropertyChanged("Tank1Product");
            }
        }

        public string Tank2Product
        {
            get
            {
                return tank2product;
            }
            set
            {
                tank2product = value;

                OnPropertyChanged("Tank2Product");
            }
        }

        public string Tank3Product
        {
            get
            {
                return tank3product;
            }
            set
            {
                tank3product = value;

                OnPropertyChanged("Tank3Product");
            }
        }

        public string Tank4Product
        {
            get
            {
                return tank4product;
            }
            set
            {
                tank4product = value;

                OnPropertyChanged("Tank4Product");
            }
        }

        public string Tank5Product
        {
            get
            {
                return tank5product;
            }
            set
            {
                tank5product = value;

                OnPropertyChanged("Tank5Product");
            }
        }

        /// <summary>
        /// Tank percentage as text. Its format is whatever ToString gives for the stored value.
        /// </summary>
        public string Tank1Pct
        {
            get
            {
                return tank1pct;
            }
            set
            {
                tank1pct = value;

                OnPropertyChanged("Tank1Pct");
            }
        }

        public string Tank2Pct
        {
            get
            {
                return tank2pct;
            }
            set
            {
                tank2pct = value;

                OnPropertyChanged("Tank2Pct");
            }
        }

        public string Tank3Pct
        {
            get
            {
                return tank3pct;
            }
            set
            {
                tank3pct = value;

                OnPropertyChanged("Tank3Pct");
            }
        }

        public string Tank4Pct
        {
            get
            {
                return tank4pct;
            }
            set
            {
                tank4pct = value;

                OnPropertyChanged("Tank4Pct");
            }
        }

        public string Tank5Pct
        {
            get
            {
                return tank5pct;
            }
            set
            {
                tank5pct = value;

                OnPropertyChanged("Tank5Pct");
            }
        }

        /// <summary>
        /// Fertilizer placement for each tank, held exactly as in the configuration record.
        /// </summary>
        public string Tank1FertPlacement
        {
            get
            {
                return tank1fertplacement;
            }
            set
            {
                tank1fertplacement = value;

                OnPropertyChanged("Tank1FertPlacement");
            }
        }

        public string Tank2FertPlacement
        {
            get
            {
                return tank2fertplacement;
            }
            set
            {
                tank2fertplacement = value;
                OnPropertyChanged("Tank2FertPlacement");
            }
        }

        public string Tank3FertPlacement
        {
            get
            {
                return tank3fertplacement;
            }
            set
            {
                tank3fertplacement = value;

                OnPropertyChanged("Tank3FertPlacement");
            }
        }

        public string Tank4FertPlacement
        {
            get
            {
                return tank4fertplacement;
            }
            set
            {
                tank4fertplacement = value;

                OnPropertyChanged("Tank4FertPlacement");
            }
        }

        public string Tank5FertPlacement
        {
            get
            {
                return tank5fertplacement;
            }
            set
            {
                tank5fertplacement = value;

                OnPropertyChanged("Tank5FertPlacement");
            }
        }

        #endregion


        /// <summary>
        /// Fills every property from the cart and the records AirCart_Manager returns for it.
        /// Manufacturer, model and description come straight from aircart.
        /// </summary>
        public void LoadTankResult(CropRecordsApp _App, AirCartTankConfiguration aircarttankconfiguration, SeedingEquipmentAddAirCartInfoViewModel seedingEquipmentAddAirCartInfoViewModel, AirCart aircart)
        {
            Manufacturer = aircart.Manufacturer;
            Model = aircart.Model;
            Description = aircart.Description;

            // Each controller returned overwrites Controller, so the last one wins. If none are
            // returned, Controller keeps its previous value.
            foreach (var controllers in AirCart_Manager.AirCartMachineControllers(aircart, false))
            {
                Controller = controllers.Description;
            }


            // Each tank configuration overwrites all 25 tank properties, so only the last
            // configuration returned is shown. With none, the tank properties stay as they were.
            foreach (var equipmentinfo in AirCart_Manager.AirCartTankConfigurations(aircart))
            {
                // Each array is read at indices 0 to 4, so every configuration must carry at least
                // five entries per array, or indexing throws.
                Tank1 = equipmentinfo.TankSizes[0].ToString();
                Tank2 = equipmentinfo.TankSizes[1].ToString();
                Tank3 = equipmentinfo.TankSizes[2].ToString();
                Tank4 = equipmentinfo.TankSizes[3].ToString();
                Tank5 = equipmentinfo.TankSizes[4].ToString();

                Tank1Operation = equipmentinfo.TankOperations[0];
                Tank2Operation = equipmentinfo.TankOperations[1];
                Tank3Operation = equipmentinfo.TankOperations[2];
                Tank4Operation = equipmentinfo.TankOperations[3];
                Tank5Operation = equipmentinfo.TankOperations[4];

                Tank1Product = equipmentinfo.TankProducts[0];
                Tank2Product = equipmentinfo.TankProducts[1];
                Tank3Product = equipmentinfo.TankProducts[2];
                Tank4Product = equipmentinfo.TankProducts[3];
                Tank5Product = equipmentinfo.TankProducts[4];

                // Percentages are converted with ToString, the same way as the sizes above.
                Tank1Pct = equipmentinfo.TankPcts[0].ToString();
                Tank2Pct = equipmentinfo.TankPcts[1].ToString();
                Tank3Pct = equipmentinfo.TankPcts[2].ToString();
                Tank4Pct = equipmentinfo.TankPcts[3].ToString();
                Tank5Pct = equipmentinfo.TankPcts[4].ToString();

                Tank1FertPlacement = equipmentinfo.TankFertPlacements[0];
                Tank2FertPlacement = equipmentinfo.TankFertPlacements[1];
                Tank3FertPlacement = equipmentinfo.TankFertPlacements[2];
                Tank4FertPlacement = equipmentinfo.TankFertPlacements[3];
                Tank5FertPlacement = equipmentinfo.TankFertPlacements[4];
            }

        }

        /// <summary>
        /// Refreshes only the controller description, for example after a controller is chosen, and
        /// leaves the tank data as it is.
        /// </summary>
        public void LoadControllerResults(CropRecordsApp _App, AirCartMachineController aircantmachinecontroller, SeedingEquipmentAddAirCartInfoViewModel seedingEquipmentAddAirCartInfoViewModel, AirCart aircart)
        {
            Controller = aircantmachinecontroller.Description;
        }

    }

}
