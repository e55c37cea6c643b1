using System.Windows.Controls;

namespace DalbeZo.Views
{
    /// <summary>
    /// Interaction logic for DiagnosticsFileLocks
    /// </summary>
    public partial class DiagnosticsFileLocks_View : UserControl
    {
        /// <summary>
        /// WPF view for DiagnosticsFileLocks_ViewModel, as returned by its WPFViewType.
        /// </summary>
        public DiagnosticsFileLocks_View()
        {
            InitializeComponent();
        }
    }
}
