/*
 * Opens the file name extractor tool in a new tab on every call. The view model is built with new
 * rather than resolved, and the null key means no open tab is looked up or reused.
 */
using CropRecordsPCL;
using DalbeZo.Views.Tools;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FileNameExtractorView_TabNavigator
    {
        public void DisplayFileNameExtractorView(TabbedView_ViewModel tabbedView)
        {
            var screen = new FileNameExtractor_View_ViewModel();
            screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App);
            tabbedView.AddDocument(screen, null);

        }
    }
}
