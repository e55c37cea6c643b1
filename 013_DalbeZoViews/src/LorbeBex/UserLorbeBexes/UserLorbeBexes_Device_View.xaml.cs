/*
 * Code-behind for the view of one lorbebex row; it only builds the XAML component.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.UserLorbeBexes
{
    /// <summary>
    /// Interaction logic for UserLorbeBexes_Device_View.xaml
    /// </summary>
    public partial class UserLorbeBexes_Device_View : UserControl
    {
        public UserLorbeBexes_Device_View()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {

        }
    }
}
