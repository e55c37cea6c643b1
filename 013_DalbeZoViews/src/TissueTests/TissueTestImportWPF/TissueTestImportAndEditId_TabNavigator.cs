/*
 * Opens a tab that combines a tissue-test import with sample-ID editing. It resolves an import
 * view model and an editing view model from the service provider, sets the import one up with the
 * tabbed view's app, and passes it, the app and the farm to the editor before adding the editor as
 * a tab document.
 */
using System;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDEditorWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.TissueTests.TissueTestImportWPF;

[SRDISingleton]
public class TissueTestImportAndEditId_TabNavigator
{
    private IServiceProvider eca;

    public TissueTestImportAndEditId_TabNavigator(IServiceProvider serviceProvider)
    {
        eca = serviceProvider;
    }

    public void DisplayTissueTestImportAndEditIdView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
    {
        var importvm = eca.GetRequiredService<TissueTestImport_ViewModel>();
        importvm.SetApp(tabbedView.App);
        var editIdvm = eca.GetRequiredService<TissueTestImportAndEditSampleIdViewModel>();
        editIdvm.TabbedView = tabbedView;
        // The import view model is not added as a tab here; it lives inside the editor, which
        // copies its header text and keeps it as ImportViewModel.
        editIdvm.SetApp(tabbedView.App, importvm, farm);
        tabbedView.AddDocument(editIdvm, null);
    }
}
