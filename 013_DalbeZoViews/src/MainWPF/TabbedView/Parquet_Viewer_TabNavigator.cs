using DalbeZo.Views.ParquetView.Parquet_Viewer;

namespace DalbeZo.Views.MainWPF.TabbedView;

/// <summary>
/// Adds a new Parquet viewer tab on every call. Because the screen ID is null and there is no
/// existing-screen check, repeated calls add more tabs.
/// </summary>
public static class Parquet_Viewer_TabNavigator
{
    public static void Display_ParquetViewer(this TabbedView_ViewModel tabbedView)
    {
        var viewModel = new Parquet_Viewer_ViewModel();

        viewModel.TabbedView = tabbedView;

        tabbedView.AddDocument(viewModel, null);
    }
}
