/*
 * Code-behind for the link request view. It only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public partial class FarmSharing_RequestFileSyncLink_WPF : UserControl
    {
        public FarmSharing_RequestFileSyncLink_WPF()
        {
            InitializeComponent();
        }
    }
}
