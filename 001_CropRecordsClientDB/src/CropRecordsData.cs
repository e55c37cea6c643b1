/*
 * Holds one lazily built DeviceSettingsDB and LoginDB for a client session, plus the chosen device
 * user. DeviceSettingsDB comes from the optional data path. LoginDB takes the settings'
 * SolutionFolder at its first access, so Initialize should run before LoginDB is read for that
 * folder to be loaded.
 */
using System.Collections.Generic;
using CropRecordsClientDB.Models;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsClientDB
{
    public class CropRecordsData
    {
        private DeviceSettingsDB _deviceSettingsDb;
        private LoginDB _loginDb;
        private CREventSource _crEventSource;
        private ClientDeviceUser _selectedClientDeviceUser;
        /// <summary>
        /// Empty means no path was given, and the DeviceSettingsDB getter then uses the
        /// parameterless constructor.
        /// </summary>
        private string _LocalApplicationDataPath = "";

        public CropRecordsData(CREventSource crEventSource)
        {
            _crEventSource = crEventSource;
        }

        public CropRecordsData(CREventSource crEventSource,string localApplicationDataPath)
        {
            _crEventSource = crEventSource;
            _LocalApplicationDataPath = localApplicationDataPath;
        }

        public DeviceSettingsDB DeviceSettingsDB
        {
            get
            {
                if (_deviceSettingsDb != null)
                {
                    return _deviceSettingsDb;
                }

                _deviceSettingsDb = _LocalApplicationDataPath == "" ? new DeviceSettingsDB() : new DeviceSettingsDB(_LocalApplicationDataPath);
                return _deviceSettingsDb;
            }

            // Assigning null makes the next get build a fresh instance.
            set { _deviceSettingsDb = value; }
        }

        public LoginDB LoginDB
        {
            get
            {
                if (_loginDb != null)
                {
                    return _loginDb;
                }

                // SolutionFolder is read only once, here. Later changes to it don't reach this
                // LoginDB, and before DeviceSettingsDB.Load has run it is still the empty default.
                _loginDb = new LoginDB(DeviceSettingsDB.SolutionFolder, _crEventSource);
                return _loginDb;
            }
        }

        public ClientDeviceUser SelectedClientDeviceUser
        {
            get
            {
                return _selectedClientDeviceUser;
            }
            set
            {
                // Null is ignored, so once a user is set the selection can be replaced but never
                // cleared.
                if(value == null)
                    return;

                _selectedClientDeviceUser = value;
            }
        }

        /// <summary>
        /// Call this before the first LoginDB read: Load fills SolutionFolder, which LoginDB
        /// captures when it is built.
        /// </summary>
        public List<ClientDeviceUser> Initialize()
        {
            List<ClientDeviceUser> ret = new List<ClientDeviceUser>();
            // Only an instance built here is loaded; one already built or set through the
            // DeviceSettingsDB property is not loaded by this method. The returned list is always
            // empty.
            if (_deviceSettingsDb == null)
            {
                // The getter builds it from the configured path.
                DeviceSettingsDB.Load();
            }

            return ret;
        }
    }

}
