/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public partial class FieldOwners_FieldOwner_View : UserControl
    {
        public FieldOwners_FieldOwner_View()
        {
            InitializeComponent();
        }
    }
}
