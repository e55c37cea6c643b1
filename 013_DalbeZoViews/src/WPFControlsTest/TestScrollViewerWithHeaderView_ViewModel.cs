/*
 * View model paired through WPFViewType with the scroll-viewer-with-header test view. It sets a
 * tab header and stores the app passed to SetApp, and holds no other state.
 */
using CropRecordsClientDB;
using System;
using System.Windows;

namespace DalbeZo.Views.WPFControlsTest
{
    public class TestScrollViewerWithHeaderView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(TestScrollViewerWithHeaderView);
        }

        public TestScrollViewerWithHeaderView_ViewModel()
        {
            HeaderText = "Test Scroll Viewer With Header";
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
