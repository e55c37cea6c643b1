/*
 * Code-behind for a map generation control that only loads its XAML layout and adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Views.ElnoRex.UserElnoRexs
{
    public partial class UserElnoRexs_MapGeneration_View : UserControl
    {
        public UserElnoRexs_MapGeneration_View()
        {
            InitializeComponent();
        }
    }
}
