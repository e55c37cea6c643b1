/*
 * Entry page of the grid file analyzer. Each of its three commands lets the user pick a COL_TAB,
 * GDW or GRD file and passes the path to the matching tab navigator, which opens a viewer tab for
 * that file inside TabbedView. The navigators come from the constructor. TabbedView must be set
 * before a command runs, or the chosen file is dropped without notice.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Win32;
using System.IO;
using System.Windows.Input;

namespace DalbeZo.Views.GridFileView.Grid_Analyzer {
    [SRDITransient]
    public class Grid_Analyzer_ViewModel : ViewModelBase {
        public override Type WPFViewType() {
            return typeof(Grid_Analyzer_View);
        }

        public string GridFileName {
            get => _gridFileName;
            set {
                _gridFileName = value;
                RaisePropertyChanged("GridFileName");
            }
        }

        private string _gridFileName = "";


        /// <summary>
        /// Sets App from the injected instance and gives the page its header.
        /// </summary>
        public Grid_Analyzer_ViewModel(
            IClientDeviceUser clientDeviceUser,
            CropRecordsApp app,
            ColTabAnalyzer_Viewer_View_TabNavigator colTabAnalyzerViewerViewTabNavigator,
            GDWAnalyzer_Viewer_View_TabNavigator gdwAnalyzerViewerViewTabNavigator,
            GRDAnalyzer_Viewer_View_TabNavigator grdAnalyzerViewerViewTabNavigator
        ) {
            _colTabAnalyzerViewerViewTabNavigator = colTabAnalyzerViewerViewTabNavigator;
            _gdwAnalyzerViewerViewTabNavigator = gdwAnalyzerViewerViewTabNavigator;
            _grdAnalyzerViewerViewTabNavigator = grdAnalyzerViewerViewTabNavigator;
            App = app;
            _clientDeviceUser = clientDeviceUser;
            HeaderText = "Grid File Analyzer";
        }

        /// <summary>
        /// Each read builds a new command. ShowDialog returns a nullable bool, so only an explicit
        /// false, a cancelled dialog, returns early.
        /// </summary>
        public ICommand ViewColTabCommand => new DelegateCommand(async () => {
            OpenFileDialog fileDialog = new OpenFileDialog();
            // The text before the bar is the label the dialog shows; the pattern after it lists
            // only files ending in .COL_TAB.
            fileDialog.Filter = "COL_TAB|*.COL_TAB";
            if (fileDialog.ShowDialog() == false) {
                return;
            }
            string selectedFilePath = fileDialog.FileName;
            // This check comes after the dialog, so with no TabbedView the user can pick a file
            // and nothing opens.
            if (TabbedView == null) {
                return;
            }
            _colTabAnalyzerViewerViewTabNavigator.Display_ColTab_Viewer(TabbedView, selectedFilePath);
        });

        /// <summary>
        /// Same steps as ViewColTabCommand, for .gdw files, sent to the GDW navigator.
        /// </summary>
        public ICommand ViewGDWCommand => new DelegateCommand(async () => {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "GDW|*.gdw";
            if (fileDialog.ShowDialog() == false) {
                return;
            }
            string selectedFilePath = fileDialog.FileName;
            if (TabbedView == null) {
                return;
            }
            _gdwAnalyzerViewerViewTabNavigator.Display_GDW_Viewer(TabbedView, selectedFilePath);
        });

        /// <summary>
        /// Same steps for .grd files, sent to the GRD navigator.
        /// </summary>
        public ICommand ViewGRDCommand => new DelegateCommand(async () => {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "GRD|*.grd";
            if (fileDialog.ShowDialog() == false) {
                return;
            }
            string selectedFilePath = fileDialog.FileName;
            if (TabbedView == null) {
                return;
            }
            _grdAnalyzerViewerViewTabNavigator.Display_GRD_Viewer(TabbedView, selectedFilePath);
        });

        private readonly ColTabAnalyzer_Viewer_View_TabNavigator _colTabAnalyzerViewerViewTabNavigator;
        private readonly GDWAnalyzer_Viewer_View_TabNavigator _gdwAnalyzerViewerViewTabNavigator;
        private readonly GRDAnalyzer_Viewer_View_TabNavigator _grdAnalyzerViewerViewTabNavigator;
        private readonly IClientDeviceUser _clientDeviceUser;
    }
}
