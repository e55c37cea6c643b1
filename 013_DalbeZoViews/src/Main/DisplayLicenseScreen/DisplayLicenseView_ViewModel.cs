/*
 * Shows the license agreement read from eula.rtf in the program's startup folder and records
 * whether the user continued or cancelled. SetApp must run before either command. It stores the
 * app, whose login database info ContinueAction reads, then stores the caller's flag in
 * ShowAcceptLicense and loads the file. Both actions set AcceptedLicense and then close the parent
 * window.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.IO;
using System.Windows.Input;

namespace DalbeZo.Views.Main.DisplayLicenseScreen
{
    /// <summary>
    /// Displays the license agreement for user to accept.
    /// They must accept before installation proceeds.
    /// </summary>
    public class DisplayLicenseView_ViewModel : ViewModelBase
    {
        private bool _acceptLicenseChecked;

        private ICommand _cancelCommand;

        private ICommand _continueCommand;

        private string _licenseText = "";

        private string _programVersion = "";

        private bool _showAcceptLicense;

        #region Constructors

        public DisplayLicenseView_ViewModel()
        {
            HeaderText = @"JalmeDor License Agreement";
        }

        #endregion

        #region Properties

        public string ProgramVersion
        {
            get { return _programVersion; }
            set
            {
                _programVersion = value;
                RaisePropertyChanged("ProgramVersion");
            }
        }

        public string LicenseText
        {
            get { return _licenseText; }
            set
            {
                _licenseText = value;
                RaisePropertyChanged("LicenseText");
            }
        }

        public bool ShowAcceptLicense
        {
            get { return _showAcceptLicense; }
            set
            {
                _showAcceptLicense = value;
                RaisePropertyChanged("ShowAcceptLicense");
            }
        }

        public bool AcceptLicenseChecked
        {
            get { return _acceptLicenseChecked; }
            set
            {
                _acceptLicenseChecked = value;
                RaisePropertyChanged("AcceptLicenseChecked");
            }
        }
        /// <summary>
        /// The private setter means only ContinueAction and CancelAction change this, each just
        /// before closing the parent window.
        /// </summary>
        public bool AcceptedLicense { get; private set; }

        #endregion

        #region Commands

        /// <summary>
        /// Continue Command
        /// </summary>
        public ICommand ContinueCommand
        {
            // Created on first read and cached, so every read returns the same command instance.
            get { return _continueCommand ?? (_continueCommand = new DelegateCommand(ContinueAction)); }
        }

        /// <summary>
        /// Exit Command
        /// </summary>
        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new DelegateCommand(CancelAction)); }
        }

        #endregion

        public override Type WPFViewType()
        {
            return typeof(DisplayLicenseView);
        }

        /// <summary>
        /// Read In The Contents Of The LICENSE.RTF File
        /// </summary>
        private void LoadEULA()
        {
            // The raw file text, RTF markup included, goes into LicenseText; StartupPath is the
            // executable's folder.
            var eulaFilename = Path.Combine(System.Windows.Forms.Application.StartupPath, @"eula.rtf");
            if (File.Exists(eulaFilename))
            {
                LicenseText = File.ReadAllText(eulaFilename);
            }
            else
            {
                // When the file is missing, LicenseText keeps its empty default and only this
                // message box reports the problem.
                System.Windows.Forms.MessageBox.Show("Error Reading License Agreement", "Installation Error", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        public void SetApp(CropRecordsApp app, bool showAcceptLicenseButtons)
        {
            App = app;
            ShowAcceptLicense = showAcceptLicenseButtons;
            LoadEULA();
        }

        public void ContinueAction()
        {
            // Reads App.NavigationState, so SetApp must have run first.
            var settings = LoginDatabaseSetting_Manager.GetDatabaseSettings(App.NavigationState.logindbinfo);
            // The flag is written and saved only for a settings record that exists and has not yet
            // shown the EULA, so repeated continues cause no further saves.
            if (settings.ExistsInDatabase && !settings.ShowedEULA)
            {
                settings.ShowedEULA = true;
                settings.Save();
            }

            AcceptedLicense = true;
            CloseParentWindow();
        }

        public void CancelAction()
        {
            AcceptedLicense = false;
            CloseParentWindow();
        }
    }
}
