/*
 * Code-behind for one soil test field area row; it only loads the XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.SoilTestFieldAreas
{
	public partial class SoilTestFieldAreasView_Row : UserControl
	{
		public SoilTestFieldAreasView_Row()
		{
			InitializeComponent();
		}
	}
}
