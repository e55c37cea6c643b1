/*
 * Forwards list box selections to the stations view model so it loads the chosen station's tabs.
 */
using System.Windows.Controls;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations;

public partial class QualeVexWeatherStationsView
{
    public QualeVexWeatherStationsView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// This is async void because it is an event handler. Only the first added item is used, and an
    /// item of another type becomes null through the as cast, which SelectionChangedAsync ignores.
    /// </summary>
    private async void ListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.AddedItems.Count <= 0 || DataContext is not QualeVexWeatherStationsViewModel viewModel)
        {
            return;
        }

        await viewModel.SelectionChangedAsync(e.AddedItems[0] as QualeVexIOTWeatherStationOverviewDto);
    }
}
