/*
 * Backs a screen that runs a file sync speed test on demand and shows the results gathered so far.
 * The constructor stores the user, server connection, S3 client and HTTP wrapper. Each run of
 * StartTestsCommand builds a fresh FileSyncSpeedTester from them, awaits its result and appends
 * it, after a separator line, to SpeedTestResult. SpeedTestRunning marks that a test is under way.
 * SetApp sets the app, the database info and the header.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.FileSync.FileSyncSpeedTest;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.S3;
using CropRecordsWPF;
using Environment = System.Environment;
using NLog;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    [SRDITransient]
    public class User_FileSync_SpeedTest_View_ViewModel : ViewModelBase
    {
        #region Private Fields

        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _srServerConnection;
        private CRHttpWrapper _crHttpWrapper;
        private ICRS3 _crS3;
        private DBInfo? dbinfo;
        /// <summary>
        /// Starts as an empty string and only grows, because each run appends to it and earlier
        /// results stay visible.
        /// </summary>
        private string? _speedTestResult;
        private bool _speedTestRunning;

        #endregion

        #region Public Properties

        public string? SpeedTestResult
        {
            get => _speedTestResult;
            set
            {
                _speedTestResult = value;
                RaisePropertyChanged("SpeedTestResult");
            }
        }

        public bool SpeedTestRunning
        {
            get => _speedTestRunning;
            set
            {
                _speedTestRunning = value;
                RaisePropertyChanged("SpeedTestRunning");
            }
        }

        #endregion

        #region Constructors

        public User_FileSync_SpeedTest_View_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, CRHttpWrapper crHttpWrapper, ICRS3 crS3)
        {
            _clientDeviceUser = clientDeviceUser;
            _srServerConnection = serverConnection;
            _crHttpWrapper = crHttpWrapper;
            _crS3 = crS3;
            _speedTestResult = "";
        }

        #endregion

        #region Overrides

        public override Type WPFViewType() => typeof(User_FileSync_SpeedTest_View);

        #endregion

        #region Public Methods

        /// <summary>
        /// The company is read from the user's contact to get its database info.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            Company? company = _clientDeviceUser.Contact.Company;
            dbinfo = company.DBInfo;
            HeaderText = $"File Sync Speed Test";
        }

        public ICommand StartTestsCommand
        {
            get
            {
                // A new command object is built each time the property is read.
                return new DelegateCommand(async () =>
                {
                    // Set before the test and cleared after it, also when the tester throws.
                    SpeedTestRunning = true;
                    try
                    {
                        var speedTester = new FileSyncSpeedTester(_clientDeviceUser, _srServerConnection, _crS3, _crHttpWrapper);
                        var results = await speedTester.RunSpeedTest();

                        // Each result is preceded by a separator, so after three runs the text
                        // holds three separator lines, each followed by that run's result.
                        SpeedTestResult += "------------------------------------------------------------------\n";
                        SpeedTestResult += results.ResultText;
                    }
                    finally
                    {
                        SpeedTestRunning = false;
                    }
                });
            }
        }   

        #endregion
    }
}
