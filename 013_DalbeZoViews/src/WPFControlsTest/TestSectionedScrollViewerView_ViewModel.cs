/*
 * View model paired through WPFViewType with the sectioned scroll viewer test view. It only sets a
 * tab header and stores the app passed to SetApp.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.WPFControlsTest
{
    public class TestSectionedScrollViewerView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(TestSectionedScrollViewerView);
        }

        public TestSectionedScrollViewerView_ViewModel()
        {
            HeaderText = "Test Sectioned Scroll Viewer";
        }
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
