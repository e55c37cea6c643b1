/*
 * Opens the tissue test sample ID editor for a field in a new tab on every call. The view model is
 * resolved, given the tabbed view, its app and the field, then added with a null key.
 */
using CropRecordsPCL;
using DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDEditorWPF;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TissueTestSampleIDEditorView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        public TissueTestSampleIDEditorView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayTissueTestSampleIDEditorView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Field field)
        {

			var screen = _serviceProvider.GetRequiredService<TissueTestSampleIDEditor_ViewModel>();
			screen.TabbedView = tabbedView;
			screen.SetField(tabbedView.App, field);
            tabbedView.AddDocument(screen, null);

		}
    }
}
