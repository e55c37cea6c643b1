/*
 * Opens the SWAT map selection tab for a field, registered as a singleton. Administrators always
 * pass the role check. Other users must be consultants both in their company contact role and in
 * their company's permission on the farm; otherwise the method returns without doing anything.
 * Each field gets one tab, keyed by its field ID. A second request focuses the existing tab
 * instead of opening another one.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsPCL;

#nullable enable

namespace DalbeZo.Views.FieldMapsBlazor3D.SetSelectedSwatMap;

[SRDISingleton]
public class SetSelectedSwatMapView_TabNavigator
{
    IServiceProvider serviceProvider;
    ClientDeviceUser clientDeviceUser;

    public SetSelectedSwatMapView_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
    {
        this.serviceProvider = serviceProvider;
        this.clientDeviceUser = clientDeviceUser;
    }

    public async Task DisplaySetSelectedSwatMapView(TabbedView_ViewModel tabbedView,
                                                    IFarm farm,
                                                    IField field,
                                                    ICommand callbackCommand)
    {
        if (!clientDeviceUser.IsAdministrator)
        {
            // The farm is cast to Farm_Desktop here, so for a non-administrator any other IFarm
            // implementation throws InvalidCastException.
            if (!Contact_Manager.CompanyContactRole(clientDeviceUser.Contact, clientDeviceUser.Contact.Company).IsConsultant ||
                !Company_Manager.CompanyFarmPermission(clientDeviceUser.Contact.Company, (Farm_Desktop)farm).IsConsultant) return;
        }

        // For example, a field whose FieldID is 42 gets the key "SetSelectedSwatMap 42".
        string key = $"SetSelectedSwatMap {field.FieldID}";

        if (tabbedView.ScreenAlreadyExists(key))
        {
            tabbedView.FocusTab(key);
            return;
        }

        // The view model is resolved per call and added as a tab before Initialize runs, so the
        // tab appears first and then fills in once its files have loaded.
        SetSelectedSwatMap_ViewModel viewModel = serviceProvider.GetRequiredService<SetSelectedSwatMap_ViewModel>();
        viewModel.TabbedView = tabbedView;

        tabbedView.AddDocument(viewModel, key);

        await viewModel.Initialize(farm, field, callbackCommand);
    }
}
