/*
 * Code-behind for the DBF user control: the constructor loads its XAML layout and does nothing
 * else.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_DBF
{
    /// <summary>
    /// Interaction logic for ShapeFile_DBF_View.xaml
    /// </summary>
    public partial class ShapeFile_DBF_View : UserControl
    {
        public ShapeFile_DBF_View()
        {
            InitializeComponent();
        }
    }
}
