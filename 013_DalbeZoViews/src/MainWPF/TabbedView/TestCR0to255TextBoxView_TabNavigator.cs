/*
 * Adds a test tab for a text box view with a directly built view model, linked to the tabbed view
 * and its App, with a null key.
 */
using DalbeZo.Views.WPFControlsTest;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TestCR0to255TextBoxView_TabNavigator
    {
        public void DisplayTestCR0to255TextBoxView(TabbedView_ViewModel tabbedView)
        {
            var view_ViewModel = new TestCR0to255TextBoxView_ViewModel();
            view_ViewModel.TabbedView = tabbedView;
            view_ViewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(view_ViewModel, null);
        }
    }
}
