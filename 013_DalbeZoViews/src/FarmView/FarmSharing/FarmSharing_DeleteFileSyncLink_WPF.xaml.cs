/*
 * Code-behind for the delete view. It only runs InitializeComponent on its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public partial class FarmSharing_DeleteFileSyncLink_WPF : UserControl
    {
        public FarmSharing_DeleteFileSyncLink_WPF()
        {
            InitializeComponent();
        }
    }
}
