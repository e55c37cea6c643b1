/*
 * Code-behind for the point-record user control; the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_Viewer
{
    /// <summary>
    /// Interaction logic for ShapeFile_Viewer_Point_View.xaml
    /// </summary>
    public partial class ShapeFile_Viewer_Point_View : UserControl
    {
        public ShapeFile_Viewer_Point_View()
        {
            InitializeComponent();
        }
    }
}
