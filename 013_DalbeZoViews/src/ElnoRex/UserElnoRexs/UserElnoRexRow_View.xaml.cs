/*
 * Code-behind for a row control that loads its XAML and then applies the application theme to it.
 */
using System.Windows;
using System.Windows.Controls;
using FontAwesome.WPF;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.UserElnoRexs
{
    public partial class UserElnoRexRow_View : UserControl
    {
        public UserElnoRexRow_View()
        {
            InitializeComponent();

            ApplicationThemeManager.Apply(this);
        }
    }
}
