/*
 * Opens the tissue tests editor for a farm and field, given by ID, in a new tab on every call. The
 * resolved view model receives the app and both IDs before being added with a null key.
 */
using CropRecordsPCL;
using DalbeZo.Views.TissueTests.TissueTestsEditorWPF;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TissueTestsEditorView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        public TissueTestsEditorView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayTissueTestsEditorView(TabbedView_ViewModel tabbedView, Guid farmID, Guid fieldID)
        {
            var screen = _serviceProvider.GetRequiredService<TissueTestsEditor_ViewModel>();
			screen.TabbedView = tabbedView;

			screen.SetField(tabbedView.App, farmID, fieldID);
            tabbedView.AddDocument(screen, null);

        }
    }
}
