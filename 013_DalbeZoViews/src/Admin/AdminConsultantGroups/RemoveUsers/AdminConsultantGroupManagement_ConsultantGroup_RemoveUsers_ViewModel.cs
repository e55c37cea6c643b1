/*
 * Lists the users of one consultant group for removal, split by whether the user name contains an
 * entry of JALMEDOR_DOMAINS. SetApp starts a server request that stores the group's full user
 * list. UpdateRemovableUsers rebuilds the displayed list from that stored list, and it runs again
 * on every assignment to ShowJalmeDorDomains. Removal messages take a user off the displayed list;
 * the handlers are registered in the constructor and unregistered in Dispose.
 */
using DalbeZo.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DalbeZo.Views.UserView.AdminUserManagement;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Admin.AdminConsultantGroups.RemoveUsers;

[SRDITransient]
public class AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_ViewModel : ViewModelBase, IMessageHandler<AdminUserManagement_UserChangedMessage>, IMessageHandler<AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage>
{
    private static readonly string[] JALMEDOR_DOMAINS = new[] { "company-one.example", "company-two.example" };
    public BindingList<AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_User_ViewModel> RemovableUsers { get; } = new();
    private readonly MELLAREXServerConnection _srServerConnection;
    /// <summary>
    /// Full list from the server, kept so the displayed list can be rebuilt after a filter change
    /// without another request.
    /// </summary>
    private List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_User_V1> _userList;
    private bool _hasLoadedUsers;
    private readonly IMessageDispatcher _messageDispatcher;
    private bool _showJalmeDorDomains;
    private readonly IServiceProvider _serviceProvider;

    public AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_ViewModel(MELLAREXServerConnection srServerConnection, IMessageDispatcher messageDispatcher, IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _srServerConnection = srServerConnection;
        _messageDispatcher = messageDispatcher;
        _messageDispatcher.RegisterMessageHandler<AdminUserManagement_UserChangedMessage>(this);
        _messageDispatcher.RegisterMessageHandler<AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage>(this);

        HeaderText = "Remove Consultant Group Users";
    }

    public override Type WPFViewType() => typeof(AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_WPF);

    public bool HasLoadedUsers
    {
        get => _hasLoadedUsers;
        set => SetProperty(ref _hasLoadedUsers, value);
    }

    public bool ShowJalmeDorDomains
    {
        get => _showJalmeDorDomains;
        set
        {
            SetProperty(ref _showJalmeDorDomains, value);
            // Runs even when the value is unchanged, so the list is rebuilt on every assignment.
            UpdateRemovableUsers();
        }
    }

    public void SetApp(CropRecordsApp app, Guid companyId)
    {
        App = app;
        GetRemovableUsersFromServer(companyId);
    }

    /// <summary>
    /// This is async void, so callers cannot await it. On a null result, or one flagged with
    /// errors, it returns without touching the list, and HasLoadedUsers stays false.
    /// </summary>
    private async void GetRemovableUsersFromServer(Guid companyId)
    {
        var result = await ConsultantGroupManagementGetConsultantGroupRequest.ConsultantGroupManagementGetConsultantGroup(_srServerConnection, companyId);
        if (result == null || result.Errors)
        {
            return;
        }
        _userList = result.UserList;
        
        UpdateRemovableUsers();
    }

    private void UpdateRemovableUsers()
    {
        RemovableUsers.Clear();
        // HasLoadedUsers is false while the list is rebuilt and becomes true once the new users
        // have been added.
        HasLoadedUsers = false;
        // The two branches are complementary: with the flag off, only users whose name contains
        // none of the entries are shown; with it on, only users whose name contains at least one.
        // Users marked deleted are excluded either way, and matching uses case-sensitive substring
        // checks.
        var removableUsers = _userList
            .Where(user => user.DeletionStatus != "deleted")
            .Where(user =>
            {
                // If not showing JalmeDor domains, exclude users with those domains
                if (!_showJalmeDorDomains)
                {
                    return !JALMEDOR_DOMAINS.Any(domain => user.UserName.Contains(domain));
                }
                else
                {
                    return JALMEDOR_DOMAINS.Any(domain => user.UserName.Contains(domain));
                }
            })
            .Select(ToUserViewModel);
        RemovableUsers.AddRange(removableUsers);
        HasLoadedUsers = true; // Done loading
    }

    private AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_User_ViewModel ToUserViewModel(ServerSync_ConsultantGroupManagement_GetConsultantGroup_User_V1 user)
    {
        // Each user view model is resolved from the service provider and then filled in, passing
        // the tabbed view's parent window.
        var viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_User_ViewModel>();
        viewModel.SetUserData(TabbedView.ParentWindow, user.UserId, user.UserName, user.FirstName, user.LastName, user.DeletionStatus);
        return viewModel;
    }

    public void HandleMessage(AdminUserManagement_UserChangedMessage message)
    {
    }

    public void HandleMessage(AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage message)
    {
        // Only users currently displayed are matched by UserId; a message about any other user is
        // ignored.
        var removedUser = RemovableUsers.FirstOrDefault(u => u.UserId == message.UserId);
        if (removedUser == null)
        {
            return;
        }

        // The user view model is marked deleted and then removed from the displayed list.
        removedUser.DeletionStatus = "deleted";
        RemovableUsers.Remove(removedUser);
    }

    public override void Dispose()
    {
        // Unregisters the same two message types that the constructor registered, before base
        // disposal.
        _messageDispatcher.UnregisterMessageHandler<AdminUserManagement_UserChangedMessage>(this);
        _messageDispatcher.UnregisterMessageHandler<AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage>(this);

        base.Dispose();
    }
}

/// <summary>
/// Carries the user to remove. Its UserId selects the displayed user in the handler above, and
/// UserName is not read by that handler.
/// </summary>
public class AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage
{
    public Guid UserId { get; init; }
    public string UserName { get; init; }
}
