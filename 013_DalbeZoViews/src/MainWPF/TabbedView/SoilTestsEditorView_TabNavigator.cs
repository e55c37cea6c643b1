/*
 * Opens or refocuses the soil tests editor, one tab for each device user, farm and field. A new
 * view model is linked to the tabbed view and given the farm and field through SetField before it
 * is added under the key.
 */
using System;
using DalbeZo.Views.SoilTests.SoilTestsEditorWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SoilTestsEditorView_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        readonly CropRecordsClientDB.ClientDeviceUser clientDeviceUser;

        public SoilTestsEditorView_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }

        public void DisplaySoilTestsEditorView(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field)
        {
            // For example, user U, farm A and field F give "SoilTestsEditor U A F". A change to
            // any of the three opens another tab.
            var screenID = "SoilTestsEditor " + clientDeviceUser.ClientDeviceUserID + " " + farm.FarmID + " " + field.FieldID;

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                var viewModel = serviceProvider.GetRequiredService<SoilTestsEditor_ViewModel>();
                viewModel.TabbedView = tabbedView;
                // Only SetField prepares this view model; tabbedView.App is not passed to it here.
                viewModel.SetField(farm, field);

                tabbedView.AddDocument(viewModel, screenID);
            }
        }


    }
}
