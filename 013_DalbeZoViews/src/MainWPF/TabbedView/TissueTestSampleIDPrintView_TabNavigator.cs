/*
 * Opens the tissue test sample ID print screen in a new tab on every call. It resolves the view
 * model, sets it up with no arguments, and adds it with a null key.
 */
using CropRecordsPCL;
using DalbeZo.Views.TissueTests.TissueTestSampleIDPrintWPF;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TissueTestSampleIDPrintView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        public TissueTestSampleIDPrintView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayTissueTestSampleIDPrintView(TabbedView_ViewModel tabbedView)
        {
            try
            {
				var screen = _serviceProvider.GetRequiredService<TissueTestSampleIDPrint_ViewModel>();
				screen.TabbedView = tabbedView;
				screen.SetApp();
                tabbedView.AddDocument(screen, null);
            }
            catch (Exception)
            {
                // The bare throw rethrows the caught exception with its stack trace, so callers
                // see it as if there were no try block.
                throw;
                
            }

		}
    }
}
