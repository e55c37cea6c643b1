/*
 * Code-behind for the permission editor. It only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public partial class FarmSharing_EditCompanyFarmPermission_WPF : UserControl
    {
        public FarmSharing_EditCompanyFarmPermission_WPF()
        {
            InitializeComponent();
        }
    }
}
