/*
 * Opens or refocuses the soil test sample ID editor, one tab for each device user and field. A new
 * view model is linked to the tabbed view. It receives the app and the injected device user
 * through SetAPP, then the field through SetField, and is added under the key last.
 */
using System;
using DalbeZo.Views.SoilTests.SoilTestSampleIDs.SoilTestSampleIDEditorWPF;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SoilTestSampleIDEditorView_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        readonly CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
        public SoilTestSampleIDEditorView_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }


        public void DisplaySoilTestSampleIDEditorView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Field field)
        {
            // For example, user ID U and field ID F give "SoilTestSampleIDEditorView U F". Another
            // field opens its own tab, and the same field focuses the open one.
            var screenID = "SoilTestSampleIDEditorView " + clientDeviceUser.ClientDeviceUserID + " " + field.FieldID;

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {

                var viewModel = serviceProvider.GetRequiredService<SoilTestSampleIDEditor_ViewModel>();
                viewModel.TabbedView = tabbedView;
                // SetAPP runs before SetField, and AddDocument comes only after both, so the tab
                // is added with its field already set.
                viewModel.SetAPP(tabbedView.App, clientDeviceUser);
                viewModel.SetField(field);

                tabbedView.AddDocument(viewModel, screenID);

            }
        }



    }
}
