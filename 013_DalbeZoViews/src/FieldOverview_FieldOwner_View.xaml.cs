/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public partial class FieldOverview_FieldOwner_View : UserControl
    {
        public FieldOverview_FieldOwner_View()
        {
            InitializeComponent();
        }
    }
}
