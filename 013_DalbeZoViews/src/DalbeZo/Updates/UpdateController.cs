/*
 * Checks a server for a newer Windows 64-bit build of the running application. GetUpdates picks a
 * server name, builds the HTTP wrapper and server client, sends the entry assembly's version, and
 * stores whether an update is available or required and where its setup file can be downloaded.
 * The version is read once and cached. HttpWebRequestState narrows the base request state to HTTP
 * request and response types. The download progress properties are plain settable flags with no
 * logic in this class.
 */
using DalbeZo.Views;
using CropRecordsClientDB;
using CropRecordsClientDB.Files;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using NLog;
using System;
using System.IO.Pipes;
using System.Net;
using System.Reflection;

namespace DalbeZo.Updates
{
    /// <summary>
    /// Both setters cast, so only an HttpWebRequest or HttpWebResponse (or null) can be assigned;
    /// any other WebRequest or WebResponse type throws InvalidCastException.
    /// </summary>
    public class HttpWebRequestState : WebRequestState
    {
        HttpWebRequest _request;
        HttpWebResponse _response;

        public override WebRequest request
        {
            get
            {
                return _request;
            }
            set
            {
                _request = (HttpWebRequest)value;
            }
        }

        public override WebResponse response
        {
            get
            {
                return _response;
            }
            set
            {
                _response = (HttpWebResponse)value;
            }
        }

        /// <summary>
        /// The buffer size goes straight to the base state.
        /// </summary>
        public HttpWebRequestState(int buffSize) : base(buffSize) { }
    }

    public class UpdateController
    {
        private Version _currentVersion = null;
        object _thisLock = new object();
        public string SetupFileDownloadPath { get; private set; } = "";
        private string _setupFileName = "";
        string _destinationFileName = "";

        public UpdateController()
        {
        }

        public bool UpdatesAvailable { get; private set; }
        public bool UpdatesRequired { get; private set; }
        public bool Errors { get; set; }
        public bool DownloadInProgress { get; set; }
        public bool DownloadComplete { get; set; }
        public double PercentComplete { get; set; }
        public bool DownloadError { get; set; }
        public string DestinationFileName
        {
            get
            {
                return _destinationFileName;
            }
            set
            {
                lock (_thisLock)
                {
                    _destinationFileName = value;
                }
            }
        }

        /// <summary>
        /// Returns Errors, so true means the check failed and false means it succeeded; read
        /// UpdatesAvailable for the actual answer.
        /// </summary>
        public bool GetUpdates(DalbeZo.Views.CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            UpdatesAvailable = false;
            SetupFileDownloadPath = "";
            Errors = true; //set this to false if we successfully check for updates


            // A null user or an empty ServerName falls back to the server name in
            // app.DatabaseSettings.
            string serverName = clientDeviceUser?.ServerName ?? "";
            if (serverName == "")
            {
                serverName = app.DatabaseSettings.ServerName;
            }
            ServerInfo serverInfo = new ServerInfo(serverName);

            
            CRIO crio = new CRIO();

            CRHttpWrapper crHttpWrapper = new CRHttpWrapper(NLogILoggerFactory.GetILogger<CRHttpWrapper>(), crio);

            CropRecordsServer cropRecordsServer = new CropRecordsServer(NLogILoggerFactory.GetILogger<CropRecordsServer>(), crHttpWrapper, serverInfo, crio, null);                        
            string appVersionBit = "Windows64";
            string currentVersion = CurrentVersion().ToString();
            // Sends the fixed Windows64 label and the cached entry assembly version, with the
            // first three arguments left as empty strings.
            CheckForUpdatesResult result = cropRecordsServer.CheckForUpdates("", "", "", appVersionBit, currentVersion);
            
            if (result.Errors == false)
            {
                Errors = false;
                UpdatesAvailable = result.UpdatesAvailable;

                // UpdatesRequired and the setup file name are only assigned on this branch, so
                // when no update is found they keep whatever an earlier call left in them.
                if (result.UpdatesAvailable == true)
                {
                    SetupFileDownloadPath = cropRecordsServer.GenerateSetupFileDownloadPath(result.FileName);
                    _setupFileName = result.FileName;
                    UpdatesRequired = result.UpdateRequired;
                }
            }
            else
            {
                Errors = true;
            }

            return Errors;
        }

        /// <summary>
        /// The first call reads the entry assembly version and caches it; later calls return the
        /// cached object.
        /// </summary>
        public Version CurrentVersion()
        {
            if (_currentVersion != null)
                return _currentVersion;
            
            Assembly asm = Assembly.GetEntryAssembly();

            _currentVersion = asm.GetName().Version;
            return _currentVersion;
        }
    }
}
