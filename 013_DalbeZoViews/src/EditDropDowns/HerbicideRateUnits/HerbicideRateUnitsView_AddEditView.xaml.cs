/*
 * Code-behind for the herbicide rate unit add/edit view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.HerbicideRateUnits;

public partial class HerbicideRateUnitsView_AddEditView : UserControl
{
	public HerbicideRateUnitsView_AddEditView()
	{
		InitializeComponent();
	}
}
