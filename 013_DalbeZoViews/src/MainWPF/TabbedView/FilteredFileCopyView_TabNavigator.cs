/*
 * Opens the filtered file copy tool in a new tab on every call. The view model is built directly
 * and wired to the tabbed view and its app. It is added with a null key, so no tab is reused.
 */
using CropRecordsPCL;
using DalbeZo.Views.Tools;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FilteredFileCopyView_TabNavigator
    {
        public void DisplayFilteredFileCopyView(TabbedView_ViewModel tabbedView, bool showAcceptLicenseButtons)
        {
            var screen = new FilteredFileCopy_View_ViewModel();
            screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App);
            tabbedView.AddDocument(screen, null);

        }
    }
}
