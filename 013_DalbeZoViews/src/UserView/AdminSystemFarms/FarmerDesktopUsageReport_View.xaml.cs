/*
 * Code-behind that only loads the usage report control's XAML layout.
 */
namespace DalbeZo.Views.UserView.AdminSystemFarms;

public partial class FarmerDesktopUsageReport_View : System.Windows.Controls.UserControl
{
    public FarmerDesktopUsageReport_View()
    {
        InitializeComponent();
    }
}
