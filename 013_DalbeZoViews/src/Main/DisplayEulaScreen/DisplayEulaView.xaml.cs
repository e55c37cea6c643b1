using System.Windows.Controls;

namespace DalbeZo.Views.Main.DisplayEulaScreen
{
    /// <summary>
    /// Interaction logic for DisplayEulaView.xaml
    /// </summary>
    public partial class DisplayEulaView : UserControl
    {
        public DisplayEulaView()
        {
            // Code-behind only loads the XAML; the text comes from DisplayEulaView_ViewModel.
            InitializeComponent();
        }
    }
}
