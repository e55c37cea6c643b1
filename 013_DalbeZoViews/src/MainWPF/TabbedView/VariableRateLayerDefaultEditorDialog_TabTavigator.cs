/*
 * Shows the variable rate layer default editor as a WPF window through the injected
 * CropRecordsApp, not as a tab. The view model is resolved from the container and prepared with
 * SetData before the window is created. The method takes no arguments and involves no tabbed view
 * or screen ID.
 */
using DalbeZo.Views.VariableRate.VariableRateLayerDefaultEditorDialogWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRateLayerDefaultEditorDialog_TabTavigator
    {
        private CropRecordsApp app;
        private IServiceProvider serviceProvider;

        public VariableRateLayerDefaultEditorDialog_TabTavigator(CropRecordsApp app, IServiceProvider serviceProvider)
        {
            this.app = app;
            this.serviceProvider = serviceProvider;
        }

        public void DisplayVariableRateLayerDefaultEditorDialog()
        {
            VariableRateLayerDefaultEditorDialog_ViewModel viewModel = this.serviceProvider.GetRequiredService<VariableRateLayerDefaultEditorDialog_ViewModel>();
            viewModel.SetData();

            // A new view instance is created on each call and paired here with the prepared view
            // model.
            app.DisplayWPFWindow(null, true, "Edit Variable Rate Layer Defaults", ResizeMode.CanResizeWithGrip, new VariableRateLayerDefaultEditorDialog_View(),viewModel, 800, 600);


        }
    }
}
