/*
 * Code-behind for the GDW analyzer control; it only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.GridFileView.GDW_Analyzer {
    /// <summary>
    /// Interaction logic for GDW_Analyzer_View.xaml
    /// </summary>
    public partial class GDW_Analyzer_View : UserControl {
        public GDW_Analyzer_View() {
            InitializeComponent();
        }
    }
}
