/*
 * Wraps one piece of equipment as a selectable row for prescription generation. setEquipment
 * copies display values and the ID from an Equipment entity and keeps the entity, and Reload
 * re-reads it through the same path. Toggling EquipmentSelected tells the parent view model passed
 * to the constructor to recompute its columns. Manufacturer also writes through to an air cart
 * record when one is attached.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    public class VariableRatePrescriptionGenerationView_Equipment_ViewModel : ViewModelBase
    {
        private string equipmentName = "";
        private string description = "";
        private string operation = "";
        private string manufacturer = "";
        private string model = "";
        private Guid equipmentID = Guid.Empty;
        private CropRecordsClientDB.Equipment equipment;

        /// <summary>
        /// While this is null, AirCartID returns Guid.Empty and Manufacturer changes are not
        /// written anywhere else.
        /// </summary>
        private CropRecordsClientDB.AirCart airCart = null;
        private bool equipmentSelected = false;
        private VariableRatePrescriptionGenerationView_ViewModel parentViewModel;

        public CropRecordsClientDB.Equipment Equipment
        {
            get { return equipment; }
            set { equipment = value; }
        }

        public string EquipmentName
        {
            get { return equipmentName; }
            set
            {
                equipmentName = value;
                this.OnPropertyChanged("EquipmentName");
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                this.OnPropertyChanged("Description");
            }
        }
        public string Operation
        {
            get { return operation; }
            set
            {
                operation = value;
                this.OnPropertyChanged("Operation");
            }
        }
        public string Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                this.OnPropertyChanged("Manufacturer");
                if(airCart != null)
                {
                    // The record is saved only when the value differs, so setting the same
                    // manufacturer again causes no save.
                    if(airCart.Manufacturer != manufacturer)
                    {
                        airCart.Manufacturer = manufacturer; // update the data in the aircart table
                        airCart.Save();
                    }
                }
            }
        }

        public string Model
        {
            get { return model; }
            set
            {
                model = value;
                this.OnPropertyChanged("Model");
            }
        }
        public Guid EquipmentID
        {
            get { return equipmentID; }
        }

        public Guid AirCartID
        {
            get
            {
                if(airCart == null)
                { return Guid.Empty; }
                return airCart.AirCartID;
            }
        }

        public bool EquipmentSelected
        {
            get { return equipmentSelected; }
            set
            {
                equipmentSelected = value;
                RaisePropertyChanged("EquipmentSelected"); // this is needed if we select the all checkbox, the individual ones need to be updated
                // This runs on every set, even when the value is unchanged, and needs the parent
                // passed to the constructor to be non-null.
                parentViewModel.PopulateColumnsChanged();
            }
        }


        public VariableRatePrescriptionGenerationView_Equipment_ViewModel(VariableRatePrescriptionGenerationView_ViewModel parentViewModel)
            : base()
        {
            this.parentViewModel = parentViewModel;
        }

        public void setEquipment(CropRecordsApp app, CropRecordsClientDB.Equipment equipment)
        {
            App = app;

            // An empty name is shown as "<Unnamed>".
            EquipmentName = (equipment.EquipmentName != "") ? equipment.EquipmentName : "<Unnamed>";
            Description = equipment.Description;
            // These fields are written directly, so Manufacturer, Model and Operation raise no
            // change notice here and the air cart write in the Manufacturer setter is skipped;
            // only EquipmentName and Description notify.
            manufacturer = equipment.Manufacturer;
            model = equipment.Model;
            operation = equipment.EquipmentType;
            equipmentID = equipment.EquipmentID;
            this.equipment = equipment;
        }
        /// <summary>
        /// Needs an earlier setEquipment call, since it reloads the stored entity and re-applies
        /// it.
        /// </summary>
        public void Reload()
        {
            equipment.Reload();
            setEquipment(this.App, equipment);
        }


    }
}
