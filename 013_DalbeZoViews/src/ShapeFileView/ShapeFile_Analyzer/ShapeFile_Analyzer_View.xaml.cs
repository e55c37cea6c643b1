/*
 * Code-behind for a WPF user control: the constructor only loads the layout defined in its XAML
 * and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_Analyzer
{
    /// <summary>
    /// Interaction logic for ShapeFile_Analyzer_View.xaml
    /// </summary>
    public partial class ShapeFile_Analyzer_View : UserControl
    {
        public ShapeFile_Analyzer_View()
        {
            InitializeComponent();
        }
    }
}
