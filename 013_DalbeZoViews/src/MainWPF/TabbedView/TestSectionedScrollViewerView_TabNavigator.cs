/*
 * Adds a test tab for a sectioned scroll viewer, built directly, linked to the tabbed view and its
 * App, and added with a null key.
 */
using DalbeZo.Views.WPFControlsTest;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TestSectionedScrollViewerView_TabNavigator
    {

        public void DisplayTestSectionedScrollViewerView(TabbedView_ViewModel tabbedView)
        {
            var screenView_ViewModel = new TestSectionedScrollViewerView_ViewModel();
            screenView_ViewModel.TabbedView = tabbedView;
            screenView_ViewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(screenView_ViewModel, null);
        }
    }
}
