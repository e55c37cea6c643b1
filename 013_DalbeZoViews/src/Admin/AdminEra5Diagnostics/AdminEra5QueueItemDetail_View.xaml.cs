/*
 * Code-behind for the queue item detail user control; it only builds its XAML-defined content.
 */
using DalbeZo.Views.MainWPF.TabbedView;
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
