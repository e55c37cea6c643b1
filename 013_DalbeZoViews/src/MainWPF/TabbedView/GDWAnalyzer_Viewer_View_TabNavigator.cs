/*
 * Opens an analyzer tab for one GDW file. The view model is resolved, given the tab host and the
 * file path, and added without a screen ID, so the same file can open repeatedly.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.GridFileView.GDW_Analyzer;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class GDWAnalyzer_Viewer_View_TabNavigator(IServiceProvider serviceProvider)
{
    public void Display_GDW_Viewer(TabbedView_ViewModel tabbedView, string filePath)
    {
        var viewModelToShow = serviceProvider.GetRequiredService<GDW_Analyzer_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetGDWFile(filePath);

        tabbedView.AddDocument(viewModelToShow);
    }
}
