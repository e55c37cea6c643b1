/*
 * Lets the user pick a .shp or .dbf file through a standard open-file dialog and hands the chosen
 * path to the matching tab navigator, which opens a viewer in the hosting tabbed view. Both
 * navigators arrive through the constructor, and each command is created on first access and then
 * reused. A file is opened only when the dialog returns true and TabbedView is set; otherwise the
 * choice is dropped without notice. SetApp only sets the header text.
 */
using System.Windows.Input;
using Microsoft.Win32;
using CropRecordsPCL;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Settings;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_Analyzer;

[SRDITransient]
public class ShapeFile_Analyzer_ViewModel : ViewModelBase
{
    SharpeFile_DBF_Viewer_View_TabNavigator _sharpeFileDBFViewerViewTabNavigator;
    SharpeFile_Viewer_View_TabNavigator _sharpeFileViewerViewTabNavigator;

    public ShapeFile_Analyzer_ViewModel(
        SharpeFile_DBF_Viewer_View_TabNavigator sharpeFileDBFViewerViewTabNavigator,
        SharpeFile_Viewer_View_TabNavigator sharpeFileViewerViewTabNavigator)
    {
        _sharpeFileDBFViewerViewTabNavigator = sharpeFileDBFViewerViewTabNavigator;
        _sharpeFileViewerViewTabNavigator = sharpeFileViewerViewTabNavigator;

        _shpFileName = "";
    }
    public override Type WPFViewType()  { return typeof(ShapeFile_Analyzer_View); }

    private string _shpFileName;
    public string SHPFileName
    {
        get
        {
            return _shpFileName;
        }
        set
        {
            _shpFileName = value;
            RaisePropertyChanged("SHPFileName");
        }
    }
    public void SetApp(CropRecordsApp app)
    {
        HeaderText = "Shp File Analyzer";
    }

    private ICommand _viewShpCommand;
    public ICommand ViewShpCommand
    {
        // Created on first read and cached, so every binding gets the same command instance.
        get { return _viewShpCommand ?? (_viewShpCommand = new DelegateCommand(ViewShpAction)); }
    }

    void ViewShpAction()
    {
        OpenFileDialog openFileDialog = new OpenFileDialog();
        openFileDialog.Filter = "SHP file|*.shp";
        Nullable<bool> result = openFileDialog.ShowDialog();

        // ShowDialog returns false or null when the user cancels; only true goes on to open a
        // viewer.
        if (result == true)
        {
            var selectedFileName = openFileDialog.FileName;
            // Without a TabbedView the selected file is ignored and no viewer tab opens.
            if (TabbedView != null)
                _sharpeFileViewerViewTabNavigator.Display_SHP_Viewer(TabbedView, selectedFileName);
        }
    }

    private ICommand _viewDbfCommand;
    public ICommand ViewDBFCommand
    {
        get
        {
            return _viewDbfCommand ?? (_viewDbfCommand = new DelegateCommand(ViewDBFAction));
        }
    }

    private void ViewDBFAction()
    {
        OpenFileDialog openFileDialog = new OpenFileDialog();
        openFileDialog.Filter = "DBF file|*.dbf";
        Nullable<bool> result = openFileDialog.ShowDialog();

        // As with the SHP action, only a confirmed selection reaches the DBF navigator, and only
        // when TabbedView is set.
        if (result == true)
        {
            var selectedFileName = openFileDialog.FileName;
            if (TabbedView != null)
                _sharpeFileDBFViewerViewTabNavigator.Display_DBF_Viewer(TabbedView, selectedFileName);
        }
    }

    public override void Dispose()
    {
        base.Dispose();

    }
}
