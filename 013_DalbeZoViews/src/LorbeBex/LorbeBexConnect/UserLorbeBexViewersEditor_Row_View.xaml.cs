/*
 * Code-behind for the checkbox row view of the user viewer editor; its constructor only loads the
 * XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    /// <summary>
    /// Interaction logic for UserLorbeBexViewersEditor_Row_View.xaml
    /// </summary>
    public partial class UserLorbeBexViewersEditor_Row_View : UserControl
    {
        public UserLorbeBexViewersEditor_Row_View()
        {
            InitializeComponent();
        }
    }
}
