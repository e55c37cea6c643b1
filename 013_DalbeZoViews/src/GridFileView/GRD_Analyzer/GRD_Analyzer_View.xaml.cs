/*
 * Code-behind for the GRD analyzer control; it only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.GridFileView.GRD_Analyzer {
    /// <summary>
    /// Interaction logic for GRD_Analyzer_View.xaml
    /// </summary>
    public partial class GRD_Analyzer_View : UserControl {
        public GRD_Analyzer_View() {
            InitializeComponent();
        }
    }
}
