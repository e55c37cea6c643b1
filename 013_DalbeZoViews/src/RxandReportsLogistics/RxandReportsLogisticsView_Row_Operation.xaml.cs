/*
 * Code-behind that only loads this operation control's XAML layout when it is constructed.
 */
namespace DalbeZo.Views.RxandReportsLogistics;

public partial class RxandReportsLogisticsView_Row_Operation : System.Windows.Controls.UserControl
{
    public RxandReportsLogisticsView_Row_Operation()
    {
        InitializeComponent();
    }
}
