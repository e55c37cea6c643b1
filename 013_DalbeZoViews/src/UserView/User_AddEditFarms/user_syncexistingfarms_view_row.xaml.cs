/*
 * Code-behind for one row of the sync-existing-farms list; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_AddEditFarms
{
    public partial class User_SyncExistingFarms_View_Row : UserControl
    {
        public User_SyncExistingFarms_View_Row()
        {
            InitializeComponent();
        }
    }
}
