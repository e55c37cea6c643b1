/*
 * Shows the dialog for saving a variable rate layer default as a template. It opens as a WPF
 * window through the injected CropRecordsApp instead of as a tab. The caller's layer default data
 * is handed to a container-resolved view model before the window is shown with a new view.
 */
using DalbeZo.Views.VariableRate.VariableRateLayerDefaultSaveTemplateDialogWPF;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRateLayerDefaultSaveTemplate_TabTavigator
    {
        private CropRecordsApp app;
        private IServiceProvider serviceProvider;

        public VariableRateLayerDefaultSaveTemplate_TabTavigator(CropRecordsApp app, IServiceProvider serviceProvider)
        {
            this.app = app;
            this.serviceProvider = serviceProvider;
        }
        
        public void DisplayVariableRateLayerDefaultSaveTemplate_View(IVariableRateLayerDefault_Data newVariableRateLayerDefaultData)
        {
            VariableRateLayerDefaultSaveTemplate_ViewModel viewModel = this.serviceProvider.GetRequiredService<VariableRateLayerDefaultSaveTemplate_ViewModel>();

            // The data object is passed on as given; this method does not check it for null.
            viewModel.SetData(newVariableRateLayerDefaultData);

            this.app.DisplayWPFWindow(null, true, "Save Variable Rate Layer Default", ResizeMode.CanResizeWithGrip, new VariableRateLayerDefaultSaveTemplate_View(), viewModel, 650, 426);
        }

    }
}
