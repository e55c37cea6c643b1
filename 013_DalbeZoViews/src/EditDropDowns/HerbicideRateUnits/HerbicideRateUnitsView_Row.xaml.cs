/*
 * Code-behind for one herbicide rate unit row; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.HerbicideRateUnits;

public partial class HerbicideRateUnitsView_Row : UserControl
{
	public HerbicideRateUnitsView_Row()
	{
		InitializeComponent();
	}
}
