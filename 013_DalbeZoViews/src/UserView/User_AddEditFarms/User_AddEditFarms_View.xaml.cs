/*
 * Code-behind for the WPF control that lists farms; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_AddEditFarms
{
    /// <summary>
    /// Interaction logic for User_AddEditFarms_View.xaml
    /// </summary>
    public partial class User_AddEditFarms_View : UserControl
    {
        public User_AddEditFarms_View()
        {
            InitializeComponent();
        }
    }
}
