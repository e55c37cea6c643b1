/*
 * Code-behind that only loads this row control's XAML layout when it is constructed.
 */
namespace DalbeZo.Views.RxandReportsLogistics;

public partial class RxandReportsLogisticsView_Row : System.Windows.Controls.UserControl
{
    public RxandReportsLogisticsView_Row()
    {
        InitializeComponent();
    }
}
