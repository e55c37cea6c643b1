/*
 * Code-behind for the herbicide rate units view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.HerbicideRateUnits;

public partial class HerbicideRateUnitsView : UserControl
{
	public HerbicideRateUnitsView()
	{
		InitializeComponent();
	}
}
