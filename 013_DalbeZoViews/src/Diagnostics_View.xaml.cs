using System.Windows.Controls;

namespace DalbeZo.Views
{
    /// <summary>
    /// Interaction logic for Diagnostics_View.xaml
    /// </summary>
    public partial class Diagnostics_View : UserControl
    {
        /// <summary>
        /// WPF view for Diagnostics_ViewModel, as returned by its WPFViewType.
        /// </summary>
        public Diagnostics_View()
        {
            InitializeComponent();
        }
    }
}
