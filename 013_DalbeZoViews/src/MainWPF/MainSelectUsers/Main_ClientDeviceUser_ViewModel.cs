/*
 * Wraps one stored device user for the main form's user picker, exposing its name, description,
 * server and ID as bindable properties while keeping the wrapped ClientDeviceUser so that a
 * selection can hand it back.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.MainWPF.MainSelectUsers
{
    /// <summary>
    /// A Data Context object to store a ClientDeviceUser name
    /// </summary>
    public class Main_ClientDeviceUser_ViewModel : ViewModelBase
    {
        public ClientDeviceUser ClientDeviceUser { get; set; }

        private string userName = ""; public string UserName { get { return userName; } set { userName = value; RaisePropertyChanged("UserName"); } }
        private string userDescription = ""; public string UserDescription { get { return userDescription; } set { userDescription = value; RaisePropertyChanged("UserDescription"); } }
        private string serverName = ""; public string ServerName { get { return serverName; } set { serverName = value; RaisePropertyChanged("ServerName"); } }
        private Guid clientDeviceUserID = Guid.Empty; public Guid ClientDeviceUserID { get { return clientDeviceUserID; } set { clientDeviceUserID = value; RaisePropertyChanged("ClientDeviceUserID"); } }

        public Main_ClientDeviceUser_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            // Backing fields are set directly, so construction raises no change notifications, and
            // the values are copied once rather than kept in step with later changes on the
            // wrapped user. A null user throws on the next line.
            ClientDeviceUser = clientDeviceUser;

            userName = clientDeviceUser.UserName;
            userDescription = clientDeviceUser.UserDescription;
            serverName = clientDeviceUser.ServerName;
            clientDeviceUserID = clientDeviceUser.ClientDeviceUserID;
        }
    }
}
