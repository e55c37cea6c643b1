/*
 * Code-behind for a WPF user control; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmInventory
{
    /// <summary>
    /// Interaction logic for FarmInventory_Row_View.xaml
    /// </summary>
    public partial class FarmInventory_Row_View : UserControl
    {
        public FarmInventory_Row_View()
        {
            InitializeComponent();
        }
    }
}
