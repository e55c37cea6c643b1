/*
 * Code-behind for the lorbebex list view; it only builds the XAML component.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.UserLorbeBexes
{
    /// <summary>
    /// Interaction logic for UserLorbeBexes_View.xaml
    /// </summary>
    public partial class UserLorbeBexes_View : UserControl
    {
        public UserLorbeBexes_View()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
