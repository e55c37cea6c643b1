/*
 * Backs the mobile database import screen. It holds bindable text for the user name, password,
 * client device ID, server, database path and import results, plus a flag that enables the submit
 * control. PickFileCommand opens a file dialog and writes the chosen path into DatabasePath, where
 * the bound view shows it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DalbeZo.Views.Main;

namespace DalbeZo.Views.About
{
    /// <summary>
    /// Mobile DB Importer View 
    /// </summary>
    public partial class MobileDBImporterView : UserControl
    {
        public MobileDBImporterView()
        {
            InitializeComponent();
        }
    }

    public class MobileDBImporterView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts false, so the submit control stays disabled until something sets
        /// SubmitButtonEnabled.
        /// </summary>
        private bool submitButtonEnabled = false;

        public override Type WPFViewType() => typeof(MobileDBImporterView);

        private string userName = "";
        private string password = "";
        private string clientDeviceID = "";
        private string server = "";
        private string databasePath = "";
        private string importResults = "";

        public MobileDBImporterView_ViewModel() : base()
        {
            HeaderText = "Import Mobile DB";
        }

        /// <summary>
        /// Stores the application object in the base class's App property.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
        }

        public string UserName
        {
            get => userName;
            // These setters raise PropertyChanged on every assignment, even when the new value
            // equals the old one.
            set
            {
                userName = value;
                this.RaisePropertyChanged("UserName");
            }
        }

        public string Password
        {
            get => password;
            set
            {
                password = value;
                this.RaisePropertyChanged("Password");
            }
        }

        public string ClientDeviceID
        {
            get => clientDeviceID;
            set
            {
                clientDeviceID = value;
                this.RaisePropertyChanged("ClientDeviceID");
            }
        }

        public string Server
        {
            get => server;
            set
            {
                server = value;
                this.RaisePropertyChanged("Server");
            }
        }

        public string DatabasePath
        {
            get => databasePath;
            set
            {
                databasePath = value;
                this.RaisePropertyChanged("DatabasePath");
            }
        }

        public string ImportResults
        {
            get => importResults;
            set
            {
                importResults = value;
                this.RaisePropertyChanged("ImportResults");
            }
        }

        public bool SubmitButtonEnabled
        {
            get
            {
                return submitButtonEnabled;
            }
            set
            {
                submitButtonEnabled = value;
                this.RaisePropertyChanged("SubmitButtonEnabled");
            }
        }

        /// <summary>
        /// A new DelegateCommand is created each time this property is read. ShowDialog returns
        /// bool?, so only an explicit true, meaning a file was chosen, updates DatabasePath;
        /// cancelling keeps the previous path.
        /// </summary>
        public ICommand PickFileCommand => new CropRecordsWPF.DelegateCommand(async () =>
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();

            if (dlg.ShowDialog() == true)
            {
                DatabasePath = dlg.FileName;
            }
        });

        public ICommand AnalyzeCommand => new CropRecordsWPF.DelegateCommand(async () =>
        {
        });

        public ICommand SubmitCommand => new CropRecordsWPF.DelegateCommand(async () =>
        {
        });

        /// <summary>
        /// Adds no cleanup beyond the base class.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
