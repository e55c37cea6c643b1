/*
 * Code-behind for a WPF user control that only loads its XAML layout through InitializeComponent
 * and holds no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views
{
    /// <summary>
    /// Interaction logic for AddSprayToMultiple_Results_Row_Product_View.xaml
    /// </summary>
    public partial class AddSprayToMultiple_Results_Row_Product_View : UserControl
    {
        public AddSprayToMultiple_Results_Row_Product_View()
        {
            InitializeComponent();
        }
    }
}
