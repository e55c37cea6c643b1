/*
 * Opens the results of a variable rate prescription generator in a tab. The view model is resolved
 * from the injected service provider, linked to the tabbed view, and given the App and the
 * generator. It is added with a null screen ID, so there is no lookup of an existing tab and every
 * call adds another.
 */
using DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration;
using CropRecordsClientDB.Models.VariableRate;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// VR Prescription generation results tab navigator
    /// </summary>
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRatePrescriptionGenerationResultView_TabNavigator
    {
        IServiceProvider serviceProvider;

        public VariableRatePrescriptionGenerationResultView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        
        public void DisplayVariableRatePrescriptionGenerationResultView(TabbedView_ViewModel tabbedView, VariableRatePrescriptionGenerator generator)
        {
            VariableRatePrescriptionGenerationResultView_ViewModel viewModel = this.serviceProvider.GetRequiredService<VariableRatePrescriptionGenerationResultView_ViewModel>();

            viewModel.TabbedView = tabbedView;

            // The generator is forwarded as given and is not checked here.
            viewModel.SetApp(tabbedView.App, generator);

            tabbedView.AddDocument(viewModel, null);
        }
    }
}
