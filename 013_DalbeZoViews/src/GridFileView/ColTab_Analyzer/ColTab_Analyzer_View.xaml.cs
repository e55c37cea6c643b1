/*
 * Code-behind that only loads the COL_TAB analyzer's XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.GridFileView.ColTab_Analyzer {
    public partial class ColTab_Analyzer_View : UserControl {
        public ColTab_Analyzer_View() {
            InitializeComponent();
        }
    }
}
