// Stand-in for WPF-UI's Wpf.Ui.Controls.DataGrid: a plain WPF data grid.
namespace Wpf.Ui.Controls
{
    public class DataGrid : System.Windows.Controls.DataGrid
    {
    }
}
