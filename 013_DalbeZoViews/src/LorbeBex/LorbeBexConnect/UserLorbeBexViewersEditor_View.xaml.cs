/*
 * Code-behind for the user viewer editor view; its constructor only loads the layout defined in
 * XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    /// <summary>
    /// Interaction logic for UserLorbeBexViewersEditor_View.xaml
    /// </summary>
    public partial class UserLorbeBexViewersEditor_View : UserControl
    {
        public UserLorbeBexViewersEditor_View()
        {
            InitializeComponent();
        }
    }
}
