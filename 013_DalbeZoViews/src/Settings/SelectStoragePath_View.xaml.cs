/*
 * Dialog window for choosing a file storage path. Setup must run before the window loads, because
 * the view model is built only then from the values Setup stored. FileStoragePath reads back the
 * view model's current value and is empty until the view model exists.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using Application = System.Windows.Application;

namespace DalbeZo.Views.Settings;

/// <summary>
/// Interaction logic for SelectStoragePath_View.xaml
/// </summary>
public partial class SelectStoragePath_View: Window
{
    private CropRecordsApp app;

    private SelectStoragePath_ViewModel SelectStoragePath_ViewModel { get; set; }
    public string FileStoragePath => SelectStoragePath_ViewModel?.FileStoragePath ?? "";

    private string _startingFilePath = "";

    public SelectStoragePath_View()
    {
        InitializeComponent();
    }

    public void Setup(CropRecordsApp app, string startingFilePath)
    {
        this.app = app;
        _startingFilePath = startingFilePath;
    }

    void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // Seeds the new view model with the starting path and makes it the DataContext so XAML
        // bindings resolve against it.
        SelectStoragePath_ViewModel = new SelectStoragePath_ViewModel(this);
        SelectStoragePath_ViewModel.SetApp(app);
        SelectStoragePath_ViewModel.FileStoragePath = _startingFilePath;

        this.DataContext = SelectStoragePath_ViewModel;
   }
}
