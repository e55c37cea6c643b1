/*
 * Code-behind for a WPF user control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public partial class FieldOwners_View : UserControl
    {
        public FieldOwners_View()
        {
            InitializeComponent();
        }
    }
}
