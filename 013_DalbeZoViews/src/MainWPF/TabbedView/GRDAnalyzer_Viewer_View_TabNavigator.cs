/*
 * Opens an analyzer tab for one GRD file. The view model gets the tab host and the path, and is
 * added with no screen ID, so every call adds a new tab.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.GridFileView.GRD_Analyzer;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class GRDAnalyzer_Viewer_View_TabNavigator(IServiceProvider serviceProvider)
{
    public void Display_GRD_Viewer(TabbedView_ViewModel tabbedView, string filePath)
    {
        var viewModelToShow = serviceProvider.GetRequiredService<GRD_Analyzer_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetGRDFile(filePath);

        tabbedView.AddDocument(viewModelToShow);
    }
}
