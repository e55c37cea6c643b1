/*
 * Code-behind for the farm equipment view; it only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmEquipmentWPF
{
    /// <summary>
    /// Interaction logic for FarmEquipmentWPF_View.xaml
    /// </summary>
    public partial class FarmEquipmentWPF_View : UserControl
    {
        public FarmEquipmentWPF_View()
        {
            InitializeComponent();
        }
    }
}
