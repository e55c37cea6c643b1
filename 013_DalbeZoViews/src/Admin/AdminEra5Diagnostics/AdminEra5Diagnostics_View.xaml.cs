/*
 * Code-behind for the ERA5 diagnostics user control; it only builds the component tree defined in
 * XAML.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using Microsoft.Extensions.DependencyInjection;
using Xceed.Wpf.Toolkit;
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminEra5Diagnostics
{
    public partial class AdminEra5Diagnostics_View : UserControl
    {
        public AdminEra5Diagnostics_View()
        {
            InitializeComponent();
        }
    }
}
