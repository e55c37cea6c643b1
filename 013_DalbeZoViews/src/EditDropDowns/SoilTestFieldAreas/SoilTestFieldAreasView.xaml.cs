/*
 * Code-behind for the soil test field areas view; it only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.SoilTestFieldAreas
{
	public partial class SoilTestFieldAreasView : UserControl
	{
		public SoilTestFieldAreasView()
		{
			InitializeComponent();
		}
	}
}
