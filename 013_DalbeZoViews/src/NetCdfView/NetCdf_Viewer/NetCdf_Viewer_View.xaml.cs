/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in XAML
 * through InitializeComponent and holds no other logic.
 */
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.NetCdfView.NetCdf_Viewer
{
    /// <summary>
    /// Interaction logic for NetCdf_Viewer_View.xaml
    /// </summary>
    public partial class NetCdf_Viewer_View : UserControl
    {
        public NetCdf_Viewer_View()
        {
            InitializeComponent();
        }
    }
}
