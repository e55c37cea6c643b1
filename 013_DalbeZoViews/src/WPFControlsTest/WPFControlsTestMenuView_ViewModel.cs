/*
 * Menu view model that opens each of three control test views as a tab. The three tab navigators
 * arrive through the constructor and are kept for the object's lifetime. Each command is created
 * on the first read and cached. Each one calls a single navigator's Display method with this view
 * model's TabbedView, so TabbedView must be set before any command runs.
 */
using CropRecordsPCL;
using CropRecordsClientDB;
using System;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.WPFControlsTest
{
    [BRAMETORTransient]
    public class WPFControlsTestMenuView_ViewModel : ViewModelBase
    {
        private readonly TestCR0to255TextBoxView_TabNavigator _testCR0to255TextBoxViewTabNavigator;
        private readonly TestScrollViewerWithHeaderView_TabNavigator _testScrollViewerWithHeaderViewTabNavigator;
        private readonly TestSectionedScrollViewerView_TabNavigator _testSectionedScrollViewerViewTabNavigator;

        /// <summary>
        /// Tells the framework which view type to build for this view model; here it is the menu
        /// view.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(WPFControlsTestMenuView);
        }

        /// <summary>
        /// One navigator per test view; the Action methods below fix which command uses which
        /// navigator.
        /// </summary>
        public WPFControlsTestMenuView_ViewModel(
            TestCR0to255TextBoxView_TabNavigator testCR0to255TextBoxViewTabNavigator,
            TestScrollViewerWithHeaderView_TabNavigator testScrollViewerWithHeaderViewTabNavigator,
            TestSectionedScrollViewerView_TabNavigator testSectionedScrollViewerViewTabNavigator)
        {
            _testCR0to255TextBoxViewTabNavigator = testCR0to255TextBoxViewTabNavigator;
            _testScrollViewerWithHeaderViewTabNavigator = testScrollViewerWithHeaderViewTabNavigator;
            _testSectionedScrollViewerViewTabNavigator = testSectionedScrollViewerViewTabNavigator;

            HeaderText = "Test Menu";
        }
        /// <summary>
        /// Only stores the app, since the navigators already came in through the constructor.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
        }


        #region Test0to255TextBoxCommand
        private System.Windows.Input.ICommand test0to255TextBoxCommand;
        public System.Windows.Input.ICommand Test0to255TextBoxCommand
        {
            get
            {
                // The null-check cache returns the same DelegateCommand on every binding read.
                if (test0to255TextBoxCommand == null)
                    test0to255TextBoxCommand = new CropRecordsWPF.DelegateCommand(Test0to255TextBoxAction);
                return test0to255TextBoxCommand;
            }
        }

        public void Test0to255TextBoxAction()
        {
            // Passes the TabbedView inherited from ViewModelBase, so the test view opens as a tab
            // in the tabbed view this menu refers to.
            this._testCR0to255TextBoxViewTabNavigator.DisplayTestCR0to255TextBoxView(this.TabbedView);
        }
        #endregion

        #region TestSectionedScrollViewerCommand
        private System.Windows.Input.ICommand testSectionedScrollViewerCommand;
        public System.Windows.Input.ICommand TestSectionedScrollViewerCommand
        {
            get
            {
                // Uses the same lazy-cache pattern as Test0to255TextBoxCommand.
                if (testSectionedScrollViewerCommand == null)
                    testSectionedScrollViewerCommand = new CropRecordsWPF.DelegateCommand(TestSectionedScrollViewerAction);
                return testSectionedScrollViewerCommand;
            }
        }

        public void TestSectionedScrollViewerAction()
        {
            this._testSectionedScrollViewerViewTabNavigator.DisplayTestSectionedScrollViewerView(this.TabbedView);
        }
        #endregion

        #region TestScrollViewerWithHeaderCommand
        private System.Windows.Input.ICommand testScrollViewerWithHeaderCommand;
        public System.Windows.Input.ICommand TestScrollViewerWithHeaderCommand
        {
            get
            {
                if (testScrollViewerWithHeaderCommand == null)
                    testScrollViewerWithHeaderCommand = new CropRecordsWPF.DelegateCommand(TestScrollViewerWithHeaderAction);
                return testScrollViewerWithHeaderCommand;
            }
        }

        public void TestScrollViewerWithHeaderAction()
        {
            this._testScrollViewerWithHeaderViewTabNavigator.DisplayTestScrollViewerWithHeaderView(this.TabbedView);
        }
        #endregion

        /// <summary>
        /// This class holds no resources of its own, so disposal is left to the base class.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
