using System.Windows.Controls;

namespace DalbeZo.Views.ReleaseNotes
{
    /// <summary>
    /// Interaction logic for ReleaseNotes_View.xaml
    /// </summary>
    public partial class ReleaseNotes_View : UserControl
    {
        /// <summary>
        /// Code-behind for the release notes view; its data comes from ReleaseNotes_View_ViewModel.
        /// </summary>
        public ReleaseNotes_View()
        {
            InitializeComponent();
        }
    }
}
