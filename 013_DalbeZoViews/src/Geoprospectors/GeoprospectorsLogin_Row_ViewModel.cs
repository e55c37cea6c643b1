/*
 * Holds one Geoprospectors login for display in a row. The constructor that takes a
 * GeoprospectorsUserDto copies its user name, serial number, description, login ID, password and
 * token timestamps, and SetApp attaches the application object. User name, password, serial
 * number, description and the connection flags raise change notifications for binding. The login
 * ID, token times and access token are plain stored values, and the view is not told when they
 * change.
 */
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser;
using CropRecordsPCL.ServerConnection.Geoprospectors;
using CropRecordsWPF;
using System;
using System.Net.Http.Headers;
using System.Net.Http;
using GeoLibrary.Model;
using System.Windows;
using Wpf.Ui.Controls;

namespace DalbeZo.Views.Geoprospectors
{
    public class GeoprospectorsLogin_Row_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing values are private auto-properties, defaulting to empty strings, Guid.Empty and
        /// DateTime.MinValue until a DTO or caller sets them.
        /// </summary>
        private bool _connectionFailed { get; set; }
        private bool _connectionIsValid { get; set; }
        private string _username { get; set; } = string.Empty;
        private string _password { get; set; } = string.Empty;
        private string _serialNumber { get; set; } = string.Empty;
        private string _description { get; set; } = string.Empty;
        private DateTime _tokenCreation { get; set; } = DateTime.MinValue;
        private DateTime _tokenExpiration { get; set; } = DateTime.MinValue;
        private string _accessToken { get; set; } = string.Empty;
        private Guid _loginId { get; set; } = Guid.Empty;
        public string UserName
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
                RaisePropertyChanged("UserName");
            }
        }
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                RaisePropertyChanged("Password");
            }
        }
        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
                RaisePropertyChanged("SerialNumber");
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Setting LoginId, the token times or AccessToken raises no PropertyChanged, so bound
        /// controls keep the old value until something else refreshes them.
        /// </summary>
        public Guid LoginId
        {
            get { return _loginId; }
            set { _loginId = value; }
        }
        public DateTime TokenCreation
        {
            get { return _tokenCreation; }
            set { _tokenCreation = value; }
        }
        public DateTime TokenExpiration
        {
            get { return _tokenExpiration; }
            set { _tokenExpiration = value; }
        }
        public string AccessToken
        {
            get { return _accessToken; }
            set { _accessToken = value; }
        }
        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public bool ConnectionIsValid
        {
            get
            {
                return _connectionIsValid;
            }
            set
            {
                _connectionIsValid = value;
                RaisePropertyChanged("ConnectionIsValid");
            }
        }
        public bool ConnectionFailed
        {
            get
            {
                return _connectionFailed;
            }
            set
            {
                _connectionFailed = !_connectionIsValid;

                RaisePropertyChanged("ConnectionFailed");
            }
        }

        /// <summary>
        /// Leaves every value at its default.
        /// </summary>
        public GeoprospectorsLogin_Row_ViewModel()
        {

        }

        /// <summary>
        /// Assigns through the public properties, so the notifying ones raise PropertyChanged
        /// during construction; AccessToken is not copied and keeps its empty default.
        /// </summary>
        public GeoprospectorsLogin_Row_ViewModel(GeoprospectorsUserDto user)
        {
            UserName = user.GeoprospectorsUserName;
            SerialNumber = user.SerialNumber;
            Description = user.Description;
            LoginId = user.GeoprospectorsLoginId;
            Password = user.GeoprospectorsPassword;
            TokenCreation = user.AccessTokenCreation;
            TokenExpiration = user.AccessTokenExpiration;
        }
        /// <summary>
        /// Stores the application object on the base view model.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            this.App = app;
            RaisePropertyChanged("SetApp");
        }
    }
}
