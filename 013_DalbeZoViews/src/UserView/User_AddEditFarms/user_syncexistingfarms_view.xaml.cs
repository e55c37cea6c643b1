/*
 * Code-behind for the sync-existing-farms view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_AddEditFarms
{
    public partial class User_SyncExistingFarms_View : UserControl
    {
        public User_SyncExistingFarms_View()
        {
            InitializeComponent();
        }
    }
}
