/*
 * Code-behind for the polygon-record user control; the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_Viewer
{
    /// <summary>
    /// Interaction logic for ShapeFile_Viewer_Polygon_View.xaml
    /// </summary>
    public partial class ShapeFile_Viewer_Polygon_View : UserControl
    {
        public ShapeFile_Viewer_Polygon_View()
        {
            InitializeComponent();
        }
    }
}
