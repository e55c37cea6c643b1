/*
 * Represents one user row in the admin screen for removing users from a consultant group, and
 * performs the removal. The owner constructs it, calls SetUserData to fill in the row, then binds
 * the view. RemoveUserCommand asks for confirmation, sends the user's deletion status to the
 * server and, on success, publishes a user-removed message through the dispatcher. The
 * RemovalInProgress flag drives both the busy state and the button caption.
 */
using DalbeZo.Messaging;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminConsultantGroups.RemoveUsers
{
    [SRDITransient]
    public class AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_User_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly IMessageDispatcher _messageDispatcher;

        private Guid _userId;
        private string _userName;
        private string _firstName;
        private string _lastName;
        private string _deletionStatus;
        private bool _removalInProgress;

        public AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_User_ViewModel(
            ClientDeviceUser clientDeviceUser, 
            MELLAREXServerConnection serverConnection,
            IMessageDispatcher messageDispatcher)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _messageDispatcher = messageDispatcher;
        }

        /// <summary>
        /// Writes the backing fields directly, so no property-change notifications are raised here.
        /// ParentWindow becomes the owner of the confirmation box. Until this runs, UserName is
        /// null and RemoveUser does nothing.
        /// </summary>
        public void SetUserData(Window parentWindow, Guid userId, string userName, string firstName, string lastName, string deletionStatus)
        {
            ParentWindow = parentWindow;
            _userId = userId;
            _userName = userName;
            _firstName = firstName;
            _lastName = lastName;
            _deletionStatus = deletionStatus;
        }

        public Guid UserId => _userId;
        public string UserName => _userName;

        public string FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }
        
        public string LastName
        {
            get => _lastName;
            set => SetProperty(ref _lastName, value);
        }
        
        public string DeletionStatus
        {
            get => _deletionStatus;
            set => SetProperty(ref _deletionStatus, value);
        }

        /// <summary>
        /// Built from the current names, e.g. "Ann" and "Lee" give "Ann Lee"; a null part becomes
        /// empty and leaves a lone space at one end.
        /// </summary>
        public string FullName => $"{FirstName} {LastName}";

        public bool RemovalInProgress => _removalInProgress;

        public string RemoveUserCommandText => _removalInProgress ? "Removing..." : "Remove";

        /// <summary>
        /// Unchanged values are skipped so bindings see no redundant events. Both properties are
        /// raised because the caption comes from the same flag and switches between "Remove" and
        /// "Removing...".
        /// </summary>
        private void SetRemovalInProgress(bool inProgress)
        {
            if (inProgress == _removalInProgress) return;
            _removalInProgress = inProgress;
            OnPropertyChanged(nameof(RemovalInProgress));
            OnPropertyChanged(nameof(RemoveUserCommandText));
        }

        public ICommand RemoveUserCommand => new DelegateCommand(RemoveUser);

        private async void RemoveUser()
        {
            // Non-administrators, and rows that never received SetUserData, leave before any
            // dialog appears.
            if (!_clientDeviceUser.IsAdministrator || UserName == null) return;
            
            var result = MessageBox.Show(ParentWindow, 
                "Are you sure you want to remove this user?", 
                "Confirm Removal", 
                MessageBoxButton.YesNo);

            // Any answer but Yes, including closing the box, cancels before a server call is made.
            if (result != MessageBoxResult.Yes) return;

            SetRemovalInProgress(true);
                // The server is told to mark this user's status as "deleted". On failure the busy
                // flag is cleared and nothing is published.
                var serverResult = await UpdateDeletionStatusForUser.UpdateDeletionStatus_ForUser(_serverConnection, UserId, "deleted");
                if (!serverResult.Success)
                {
                    SetRemovalInProgress(false);
                    return;
                }

                // Listeners receive the removed user's id and name, and only after the server has
                // reported success.
                var dispatched = new AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage
                {
                    UserId = UserId, UserName = UserName
                };
            _messageDispatcher.SendMessage(dispatched);
            SetRemovalInProgress(false);
        }
    }
}
