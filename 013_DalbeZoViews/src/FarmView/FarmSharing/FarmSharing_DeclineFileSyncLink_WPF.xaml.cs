/*
 * Code-behind for the decline view. It only loads its XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public partial class FarmSharing_DeclineFileSyncLink_WPF : UserControl
    {
        public FarmSharing_DeclineFileSyncLink_WPF()
        {
            InitializeComponent();
        }
    }
}
