/*
 * Code-behind for the sentinel imagery diagnostics view; its constructor only loads the layout
 * defined in XAML.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminSentinelImageryService
{
    public partial class AdminSentinelImageryService_View : UserControl
    {
        public AdminSentinelImageryService_View()
        {
            InitializeComponent();
        }
    }
}
