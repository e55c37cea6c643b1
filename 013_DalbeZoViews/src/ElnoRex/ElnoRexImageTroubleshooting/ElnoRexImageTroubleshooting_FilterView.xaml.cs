/*
 * Code-behind for a WPF user control: the constructor builds the XAML-defined content first, then
 * applies the Wpf.Ui application theme to that built control.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageTroubleshooting
{
    /// <summary>
    /// Interaction logic for ElnoRexImageTroubleshooting_FilterView.xaml
    /// </summary>
    public partial class ElnoRexImageTroubleshooting_FilterView : UserControl
    {
        public ElnoRexImageTroubleshooting_FilterView()
        {
            InitializeComponent();
            ApplicationThemeManager.Apply(this);
        }
    }
}
