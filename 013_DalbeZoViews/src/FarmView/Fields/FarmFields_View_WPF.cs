/*
 * A WPF user control whose constructor only loads its XAML layout, and whose Dispose does nothing.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.Fields
{
    public partial class FarmFields_View_WPF : UserControl
    {
        public FarmFields_View_WPF()
        {
            InitializeComponent();
        }
        public void Dispose()
        {
        }
    }
}
