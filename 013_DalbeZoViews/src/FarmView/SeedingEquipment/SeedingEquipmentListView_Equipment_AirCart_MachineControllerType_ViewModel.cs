/*
 * Exposes one machine controller type's manufacturer, name, id and description as bindable
 * properties. Each setter raises a change notification under its own property name, so bound views
 * refresh. SetMachineControllerType copies all four values from a MachineControllerType record.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentListView_Equipment_AirCart_MachineControllerType_ViewModel : ViewModelBase
    {
        private string manufacturer;
        private string machineControllerName;
        /// <summary>
        /// Holds Guid.Empty until a controller type is copied in.
        /// </summary>
        private Guid machineControllerTypeID;
        private string description;

        public string Manufacturer
        {
            get { return manufacturer; }
            set { manufacturer = value; OnPropertyChanged("Manufacturer"); }
        }

        public string MachineControllerName
        {
            get { return machineControllerName; }
            set { machineControllerName = value; OnPropertyChanged("MachineControllerName"); }
        }

        public Guid MachineControllerTypeID
        {
            get { return machineControllerTypeID; }
            set { machineControllerTypeID = value; OnPropertyChanged("MachineControllerTypeID"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; OnPropertyChanged("Description"); }
        }

        /// <summary>
        /// Default constructor for <see cref="SeedingEquipmentListView_Equipment_AirCart_MachineControllerType_ViewModel"/>.
        /// </summary>
        public SeedingEquipmentListView_Equipment_AirCart_MachineControllerType_ViewModel() { }

        /// <summary>
        /// Sets all datafield on the view model with data from a specific <see cref="MachineControllerType"/>.
        /// </summary>
        /// <param name="machineControllerType"><see cref="MachineControllerType"/> to select properties from.</param>
        public void SetMachineControllerType(MachineControllerType machineControllerType)
        {
            // Each assignment goes through its setter, so a copy raises four notifications in this
            // order. A null argument throws NullReferenceException at this first read, before any
            // field changes.
            Description = machineControllerType.Description;
            MachineControllerName = machineControllerType.MachineControllerName;
            Manufacturer = machineControllerType.Manufacturer;
            MachineControllerTypeID = machineControllerType.MachineControllerTypeID;
        }
    }
}
