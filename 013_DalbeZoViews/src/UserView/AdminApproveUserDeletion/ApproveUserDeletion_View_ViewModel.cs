/*
 * Drives the administrator screen that lists users waiting for deletion approval. SetApp sets the
 * app, the header and the administrator flag, and GetDeletionStatuses replaces the rows with the
 * server's current list. ApproveDeletionCommand sends an "admin approved" status for one row's
 * user. On success it reloads the list; on failure it stores the server's message on that row and
 * logs it. The server connection and logger come in through the constructor, and every call in
 * this class uses them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsCore;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using Sentry;
using CropRecordsPCL;

namespace DalbeZo.Views.UserView.AdminApproveUserDeletion
{
    [SRDITransient]
    public class ApproveUserDeletion_View_ViewModel : ViewModelBase
    {
        ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly ILogger<ApproveUserDeletion_View_ViewModel> _logger;
        /// <summary>
        /// This is copied once in SetApp for binding, but the approve command reads
        /// _clientDeviceUser.IsAdministrator again at the moment it runs.
        /// </summary>
        public bool IsAdministrator { get; set; }

        public BindingList<ApproveUserDeletion_Row_View_ViewModel> UserRowViewModels { get;set; } = new BindingList<ApproveUserDeletion_Row_View_ViewModel>();
        /// <summary>
        /// Holds the user list from the last load; it is null when the server result carried no
        /// Users.
        /// </summary>
        List<UserDeletionApproval_DataObj> users = new List<UserDeletionApproval_DataObj>();

        public ApproveUserDeletion_View_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, ILogger<ApproveUserDeletion_View_ViewModel> logger)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _logger = logger;
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;

            base.HeaderText = "User Deletion Approval";

            IsAdministrator = _clientDeviceUser.IsAdministrator;
        }

        public async Task GetDeletionStatuses()
        {
            var result = await GetDeletionStatusforUsers.GetDeletionStatus_ForUsers(_serverConnection);

            users = result.Users;

            // The old rows are cleared first, so each load replaces the list instead of adding to
            // it; a null user list leaves the screen empty.
            ViewModelBase_Manager.ClearBindingList(UserRowViewModels);
            
            if (users != null)
            {
                foreach (UserDeletionApproval_DataObj user in users)
                {
                    UserRowViewModels.Add(new ApproveUserDeletion_Row_View_ViewModel(user));
                }
            }
            
        }

        /// <summary>
        /// Each read builds a new command. It does nothing when the current user is not an
        /// administrator or when the row parameter is null.
        /// </summary>
        public RelayCommand<ApproveUserDeletion_Row_View_ViewModel> ApproveDeletionCommand
        {
            get
            {
                return new RelayCommand<ApproveUserDeletion_Row_View_ViewModel>(async viewModel =>
                {
                    if(_clientDeviceUser.IsAdministrator && viewModel != null)
                    {
                        var result = await UpdateDeletionStatusForUser.UpdateDeletionStatus_ForUser(_serverConnection, viewModel.UserForDeletion.UserID, "admin approved");

                        if (!result.Success)
                        {
                            viewModel.ErrorMsg = result.ErrorMessage;
                            _logger?.LogError(result.ErrorMessage);
                        }
                        else
                        {
                            // The reload is started without being awaited, so the command returns
                            // before the refreshed rows appear.
                            GetDeletionStatuses();
                        }
                    }
                });
            }
        }

        public override Type WPFViewType() { return typeof(ApproveUserDeletion_View); }
    }
}
