/*
 * Builds the device tab for one user in admin user management. SetApp takes the user data returned
 * from the server, copies the name fields and header text, and turns each client device entry into
 * a row view model. Rows are resolved from the service provider, filled, given the app and
 * collected in a separate list. They are then sorted with the most recent access first before
 * being added to the bindable ClientDevices list. WPFViewType names the control that displays this
 * view model.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using GeoLibrary.Model;
using SkiaSharp;

namespace DalbeZo.Views.UserView.AdminUserManagement;

[CropRecordsPCL.SRDITransient]
public class AdminUserManagement_ClientDevices_ViewModel : ViewModelBase
{
    private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
    private readonly IServiceProvider _serviceProvider;

    public AdminUserManagement_ClientDevices_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider) : base()
    {
        _serviceProvider = serviceProvider;
        this._clientDeviceUser = clientDeviceUser;
    }

    private string _userName1 = "";
    public string UserName1
    {
        get { return _userName1; }
        set { _userName1 = value; RaisePropertyChanged("UserName1"); }
    }

    private string _fullName = "";
    public string FullName
    {
        get { return _fullName; }
        set { _fullName = value; RaisePropertyChanged("FullName"); }
    }

    private string _firstName = "";
    public string FirstName
    {
        get { return _firstName; }
        set { _firstName = value; RaisePropertyChanged("FirstName"); }
    }

    /// <summary>
    /// One list instance for the life of the view model; SetApp clears it and refills it in sorted
    /// order.
    /// </summary>
    private BindingList<AdminUserManagement_ClientDevices_ClientDevice_ViewModel> _ClientDevices = new BindingList<AdminUserManagement_ClientDevices_ClientDevice_ViewModel>();
    public System.ComponentModel.BindingList<AdminUserManagement_ClientDevices_ClientDevice_ViewModel> ClientDevices
    {
        get
        {
            return _ClientDevices;
        }
    }

    /// <summary>
    /// Returns the control type used to display this view model.
    /// </summary>
    public override Type? WPFViewType()
    {
        return typeof(AdminUserManagement_ClientDevices_View);
    }

    public void SetApp(CropRecordsApp app, UserManagementGetUserDataResultDTO? userdata)
    {
        this.App = app;
        // With no user data, only the app is stored, and the names, header and device list keep
        // their earlier values.
        if(userdata==null) return;

        // First name and user name are written to their backing fields directly, and their
        // notifications are raised explicitly after FullName is set.
        _firstName = userdata.FirstName;
        _userName1 = userdata.UserName;
        // Joins first and last name with a single space between them.
        this.FullName = userdata.FirstName + " " + userdata.LastName;
        this.RaisePropertyChanged("FirstName");
        this.RaisePropertyChanged("UserName1");
        // For example, a user name of abc gives the header Devices-abc.
        HeaderText = "Devices-" + _userName1;

        // Cleared before rebuilding, so a repeated call does not duplicate devices.
        this.ClientDevices.Clear();
        // Rows are gathered in a List first because BindingList has no Sort method, and adding
        // them already sorted gives the view its order.
        List<AdminUserManagement_ClientDevices_ClientDevice_ViewModel> clientDevices = new List<AdminUserManagement_ClientDevices_ClientDevice_ViewModel>();
        foreach (var item in userdata.ClientDevices)
        {
            AdminUserManagement_ClientDevices_ClientDevice_ViewModel newitem = _serviceProvider.GetRequiredService<AdminUserManagement_ClientDevices_ClientDevice_ViewModel>();

            newitem.Decommissioned = item.Decommissioned;
            newitem.DeviceDescription = item.DeviceDescription;
            newitem.Initialized = item.Initialized;
            newitem.LastAccessPlatform = item.LastAccessPlatform;
            newitem.LastAccessTimeStamp = item.LastAccessTimeStamp;
            newitem.LastAccessVersion = item.LastAccessVersion;
            newitem.SyncAll = item.SyncAll;
            newitem.SyncAllFarms = item.SyncAllFarms;
            newitem.ClientDeviceID = item.ClientDeviceID;

            // Each row needs the app, or its log commands return without opening anything.
            newitem.SetApp(this.App);
            clientDevices.Add(newitem);
        }
        // List.Sort uses the rows' CompareTo, which puts larger LastAccessTimeStamp values first.
        // The sort is not stable, so rows with equal timestamps may come out in any order.
        clientDevices.Sort();
        foreach (var item in clientDevices)
        {
            this.ClientDevices.Add(item);
        }
    }
}
