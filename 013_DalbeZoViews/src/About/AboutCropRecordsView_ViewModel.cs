using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.About
{
    /// <summary>
    /// View model for displaying information about JalmeDor
    /// </summary>
    [SRDITransient]
    public class AboutCropRecordsView_ViewModel : ViewModelBase
    {
        private readonly DisplayEulaView_TabNavigator _displayEulaViewTabNavigator;
        private readonly DisplayLicenseView_TabNavigator _displayLicenseViewTabNavigator;
        private IEulaStatusService _eulaStatusService;
        private bool _isEulaVisible;
        private string _programVersion = "";
        private string warningText = "Warning: This computer program is protected by copyright law and international treaties.  Unauthorized reproduction or distribution of this program, or any portion of it, may result in severe civil and criminal penalties, and will be prosecuted to the maximum extent possible under the law.";

        /// <summary>
        /// Initializes a new instance of the AboutCropRecordsView_ViewModel class
        /// </summary>
        public AboutCropRecordsView_ViewModel(DisplayEulaView_TabNavigator displayEulaViewTabNavigator, DisplayLicenseView_TabNavigator displayLicenseViewTabNavigator, IEulaStatusService eulaStatusService)
        {
            _displayEulaViewTabNavigator = displayEulaViewTabNavigator;
            _displayLicenseViewTabNavigator = displayLicenseViewTabNavigator;
            _eulaStatusService = eulaStatusService;
            HeaderText = "About JalmeDor";
            // The EULA link starts visible; nothing in this class changes it afterwards.
            IsEulaVisible = true;
        }

        /// <summary>
        /// Gets or sets whether the EULA view is currently visible
        /// </summary>
        public bool IsEulaVisible
        {
            get => _isEulaVisible;
            set
            {
                _isEulaVisible = value;
                RaisePropertyChanged(nameof(IsEulaVisible));
            }
        }

        /// <summary>
        /// Gets the application version
        /// </summary>
        public string ProgramVersion
        {
            get => _programVersion;
            set
            {
                _programVersion = value;
                RaisePropertyChanged(nameof(ProgramVersion));
            }
        }

        public string WarningText
        {
            get => warningText;
            set
            {
                warningText = value;
                RaisePropertyChanged(nameof(WarningText));
            }
        }




        /// <summary>
        /// Command to view the license agreement
        /// </summary>
        public ICommand ViewLicenseCommand => new DelegateCommand(() =>
        {
            // False opens the licence without the accept buttons, since the licence is only being
            // viewed here.
            _displayLicenseViewTabNavigator.DisplayLicenseView(TabbedView, false);
        });

        /// <summary>
        /// Command to view the current EULA
        /// </summary>
        public ICommand ViewCurrentEulaCommand => new DelegateCommand(() =>
        {
            // The status service is passed on so the EULA view can get the current agreement.
            _displayEulaViewTabNavigator.DisplayEulaView(TabbedView, _eulaStatusService);
        });

        /// <summary>
        /// Gets the current EULA status
        /// </summary>
        private Task<EulaStatus> GetEulaStatus()
        {
            // Returns the service task unawaited; callers must await it to get the status.
            return _eulaStatusService.CheckEulaStatus();
        }


        /// <summary>
        /// Gets the WPF view type associated with this view model
        /// </summary>
        /// <returns>The AboutCropRecordsView type</returns>
        public override Type WPFViewType()
        {
            return typeof(AboutCropRecordsView);
        }

        /// <summary>
        /// Gets the current application version
        /// </summary>
        /// <returns>A formatted version string</returns>
        private string getProgramVersion()
        {
            // ProductVersion must parse as a Version; extra suffix text would make the constructor
            // throw.
            var v = new Version(System.Windows.Forms.Application.ProductVersion);
            var Version = $"{v.Major}.{v.Minor}.{v.Build}";
            return Version;
        }

        /// <summary>
        /// Sets the application reference and initializes view properties
        /// </summary>
        /// <param name="app">The CropRecordsApp instance</param>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            // Version is read only here, so it stays empty until SetApp is called.
            ProgramVersion = getProgramVersion();
        }
    }
}
