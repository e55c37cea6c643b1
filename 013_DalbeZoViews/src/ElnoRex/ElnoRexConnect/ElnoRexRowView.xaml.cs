/*
 * Code-behind for the row view: it builds the XAML content, then applies the current Wpf.Ui
 * application theme.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
    /// <summary>
    /// Interaction logic for ElnoRexRowView.xaml
    /// </summary>
    public partial class ElnoRexRowView : UserControl
    {
        public ElnoRexRowView()
        {
            InitializeComponent();
            ApplicationThemeManager.Apply(this);
        }
    }
}
