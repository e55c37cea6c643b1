/*
 * Opens an analyzer tab for a single ColTab file. It resolves the view model from the service
 * provider, gives it the tab host and the file path, then adds it as a document.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.GridFileView.ColTab_Analyzer;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class ColTabAnalyzer_Viewer_View_TabNavigator(IServiceProvider serviceProvider)
{
    public void Display_ColTab_Viewer(TabbedView_ViewModel tabbedView, string filePath)
    {
        // GetRequiredService throws if this view model type is not registered. No screen ID is
        // used, so every call adds another tab, even for a file that is already open.
        var viewModelToShow = serviceProvider.GetRequiredService<ColTab_Analyzer_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetColTabFile(filePath);

        tabbedView.AddDocument(viewModelToShow);
    }
}
