/*
 * Code-behind for a WPF user control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public partial class FieldOverview_View : UserControl
    {
        public FieldOverview_View()
        {
            InitializeComponent();
        }
    }
}
