/*
 * Bindable organization record that also loads the farms and machines belonging to it. Name, Type,
 * OrgID and Member each store a backing field and raise a change notification on every set.
 * RefreshFarms and RefreshMachines send the company ID and the current OrgID to a static request.
 * On a null or error result they return false without touching the lists; otherwise they clear and
 * refill Farms or Machines. OrgID must therefore be set before either refresh, and each child
 * receives a copy of it.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using CropRecordsPCL.ServerConnection;
using JetBrains.Annotations;

namespace CropRecordsPCL.JohnDeere
{
    public class MJD_Organization : ViewModelBase_Lite
    {
        /// <summary>
        /// Taken from the connection info once in the constructor, while CompanyID is read again on
        /// each refresh.
        /// </summary>
        private readonly MELLAREXServerConnection _serverConnection;

        private string _name = "";
        private string _type = "";
        private string _orgId = "";
        private bool _member = false;

        readonly JDConnectionInfo _connectionInfo;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string Type
        {
            get { return _type; }
            set
            {
                _type = value;
                RaisePropertyChanged("Type");
            }
        }

        public string OrgID
        {
            get { return _orgId; }
            set
            {
                _orgId = value;
                RaisePropertyChanged("OrgID");
            }
        }

        public bool Member
        {
            get { return _member; }
            set
            {
                _member = value;
                RaisePropertyChanged("Member");
            }
        }

        [UsedImplicitly] 
        public BindingList<MJD_Farm> Farms { get; set; } = new();

        [UsedImplicitly]
        public BindingList<MJD_Machine> Machines { get; set; } = new();

        /// <summary>
        /// Only wires up the connection; Name, OrgID and the rest are set afterwards through their
        /// properties.
        /// </summary>
        public MJD_Organization(JDConnectionInfo connectionInfo)
        {
            _connectionInfo = connectionInfo;
            _serverConnection = _connectionInfo.ServerConnection;
        }


        public async Task<bool> RefreshFarms()
        {
            var results = await GetJDFarms2Request.GetJDFarms2(_serverConnection, _connectionInfo.CompanyID, OrgID);

            if (results == null)
            {
                return false;
            }

            if (results.Errors)
            {
                return false;
            }

            Farms.Clear();

            foreach (var item in results.Farms)
            {
                // The farm keeps the OrgID string as it is at this moment; later changes to OrgID
                // do not reach farms that were already built.
                var F = new MJD_Farm(_connectionInfo, OrgID);
                F.JDFarmID = item.JDFarmID;
                F.JDFarmName = item.JDFarmName;


                Farms.Add(F);
            }

            return true;
        }

        public async Task<bool> RefreshMachines()
        {
            var results = await GetJDMachines2Request.GetJDMachines2(_serverConnection, _connectionInfo.CompanyID, OrgID);

            if (results == null)
            {
                return false;
            }

            if (results.Errors)
            {
                return false;
            }

            Machines.Clear();

            foreach (var item in results.Machines)
            {
                // Twelve values are copied. Each property set on the new machine raises a
                // notification before the machine is added to Machines, and the list then raises
                // its own change event.
                var M = new MJD_Machine(_connectionInfo, OrgID);
                M.MachineID = item.MachineID;
                M.VIN = item.VIN;
                M.MachineName = item.MachineName;
                M.ModelYear = item.ModelYear;
                M.MachineGuid = item.MachineGuid;
                M.VisualizationCategory = item.VisualizationCategory;
                M.EngineSerialNumber = item.EngineSerialNumber;
                M.ProductKey = item.ProductKey;
                M.TelematicsState = item.TelematicsState;
                M.MachineCategory = item.MachineCategory;
                M.MachineMake = item.MachineMake;
                M.MachineModel = item.MachineModel;

                Machines.Add(M);
            }

            return true;
        }
    }
}
