/*
 * Code-behind for the ERA5 queue item detail view; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminEra5Diagnostics
{
    public partial class AdminEra5QueueItemDetail_View : UserControl
    {
        public AdminEra5QueueItemDetail_View()
        {
            InitializeComponent();
        }
    }
}
