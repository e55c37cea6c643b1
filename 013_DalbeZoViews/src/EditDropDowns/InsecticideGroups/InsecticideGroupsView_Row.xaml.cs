/*
 * Code-behind for a WPF row control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.InsecticideGroups;

public partial class InsecticideGroupsView_Row : UserControl
{
	public InsecticideGroupsView_Row ()
	{
		InitializeComponent ();
	}
}
