/*
 * Opens the variable rate defaults editor for one field in a tab, with one tab per field ID. An
 * existing tab with the field's screen ID is focused instead of opening another. Otherwise a
 * resolved view model receives the farm, the field, the generation flag and the optional reload
 * callback, and is added under the ID.
 */
using DalbeZo.Views.VariableRate.FieldVRDefaults;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Tab zone for field VR defaults
    /// </summary>
    [CropRecordsPCL.SRDISingleton()]
    public class FieldVRDefaultsView_TabNavigator
    {
        private IServiceProvider serviceProvider;

        public FieldVRDefaultsView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void DisplayFieldVRDefaultsView(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field, bool runDefaultsGeneration, Func<Task> reloadCallback = null)
        {
            // Only FieldID is in the ID, so when the tab already exists, the farm,
            // runDefaultsGeneration and reloadCallback of this call are ignored.
            string screenID = $"FieldVRDefaults {field.FieldID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            FieldVRDefaultsView_ViewModel viewModel = this.serviceProvider.GetRequiredService<FieldVRDefaultsView_ViewModel>();
            viewModel.TabbedView = tabbedView;

            viewModel.SetField(farm, field, runDefaultsGeneration, reloadCallback);
            
            tabbedView.AddDocument(viewModel, screenID);
        }

    }
}
