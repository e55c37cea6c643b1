/*
 * Code-behind for the equipment row control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using FontAwesome.WPF;


namespace DalbeZo.Views.FarmView.FarmEquipmentWPF
{
	public partial class FarmEquipmentWPF_EquipmentRow_View : UserControl
	{
		public FarmEquipmentWPF_EquipmentRow_View()
		{
			InitializeComponent();
		}
	}
}
