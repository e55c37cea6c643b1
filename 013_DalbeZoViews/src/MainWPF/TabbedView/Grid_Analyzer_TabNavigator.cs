/*
 * Opens a grid analyzer tab whose view model gets only the tab host, with no file or App. Each
 * call adds another tab.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.GridFileView.Grid_Analyzer;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class Grid_Analyzer_TabNavigator(IServiceProvider serviceProvider)
{
    public void Display_GridAnalyzer(TabbedView_ViewModel tabbedView)
    {
        var viewModelToShow = serviceProvider.GetRequiredService<Grid_Analyzer_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;

        tabbedView.AddDocument(viewModelToShow);
    }
}
