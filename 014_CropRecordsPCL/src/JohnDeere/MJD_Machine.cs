/*
 * Bindable record of one machine's identity and description, filled by
 * MJD_Organization.RefreshMachines. Every public property wraps a private backing field. Each
 * setter stores the value and then calls RaisePropertyChanged from ViewModelBase_Lite with the
 * property's name, so listeners learn of the change. Setters do not compare old and new values, so
 * assigning the same value again still raises a notification. Backing fields start as empty
 * strings, or Guid.Empty for MachineGuid, so getters return non-null values until someone assigns
 * a null.
 */
namespace CropRecordsPCL.JohnDeere
{
    public class MJD_Machine : ViewModelBase_Lite
    {
        private JDConnectionInfo connectionInfo;

        private string JDOrgID = "";

        public string MachineID
        {
            get
            {
                return machineID;
            }
            set
            {
                machineID = value;
                // The name passed here must match the property name exactly. If the property is
                // renamed without updating this string, listeners will be notified under a name
                // they are not bound to.
                RaisePropertyChanged("MachineID");
            }
        }

        public string VIN
        {
            get
            {
                return vin;
            }
            set
            {
                vin = value;
                RaisePropertyChanged("VIN");
            }
        }

        public string MachineName
        {
            get
            {
                return machineName;
            }
            set
            {
                machineName = value;
                RaisePropertyChanged("MachineName");
            }
        }

        public string ModelYear
        {
            get
            {
                return modelYear;
            }
            set
            {
                modelYear = value;
                RaisePropertyChanged("ModelYear");
            }
        }

        /// <summary>
        /// A Guid rather than a string, so its empty default is Guid.Empty, not "".
        /// </summary>
        public Guid MachineGuid
        {
            get
            {
                return machineGuid;
            }
            set
            {
                machineGuid = value;
                RaisePropertyChanged("MachineGuid");
            }
        }

        public string VisualizationCategory
        {
            get
            {
                return visualizationCategory;
            }
            set
            {
                visualizationCategory = value;
                RaisePropertyChanged("VisualizationCategory");
            }
        }

        public string EngineSerialNumber
        {
            get
            {
                return engineSerialNumber;
            }
            set
            {
                engineSerialNumber = value;
                RaisePropertyChanged("EngineSerialNumber");
            }
        }

        public string ProductKey
        {
            get
            {
                return productKey;
            }
            set
            {
                productKey = value;
                RaisePropertyChanged("ProductKey");
            }
        }

        public string TelematicsState
        {
            get
            {
                return telematicsState;
            }
            set
            {
                telematicsState = value;
                RaisePropertyChanged("TelematicsState");
            }
        }

        public string MachineCategory
        {
            get
            {
                return machineCategory;
            }
            set
            {
                machineCategory = value;
                RaisePropertyChanged("MachineCategory");
            }
        }

        public string MachineMake
        {
            get
            {
                return machineMake;
            }
            set
            {
                machineMake = value;
                RaisePropertyChanged("MachineMake");
            }
        }

        public string MachineModel
        {
            get
            {
                return machineModel;
            }
            set
            {
                machineModel = value;
                RaisePropertyChanged("MachineModel");
            }
        }

        /// <summary>
        /// Backing fields for the properties above. Writing them directly skips the change
        /// notification, so code outside the setters should go through the properties.
        /// </summary>
        string machineID = "";
        string vin = "";
        string machineName = "";
        string modelYear = "";
        Guid machineGuid = Guid.Empty;
        string visualizationCategory = "";
        string engineSerialNumber = "";
        string productKey = "";
        string telematicsState = "";
        string machineCategory = "";
        string machineMake = "";
        string machineModel = "";

        /// <summary>
        /// Only stores its arguments. All descriptive values are set afterwards through the
        /// properties, and each set raises its own notification.
        /// </summary>
        public MJD_Machine(JDConnectionInfo connectionInfo, string jdOrgID)
        {
            this.connectionInfo = connectionInfo;
            JDOrgID = jdOrgID;
        }
    }
}
