/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.InsecticideGroups;

public partial class InsecticideGroupsView : UserControl
{
	public InsecticideGroupsView ()
	{
		InitializeComponent ();
	}
}
