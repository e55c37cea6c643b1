/*
 * Code-behind for the inoculants editor; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.InoculantsEditor;

public partial class Inoculants_Editor_View : UserControl
{
	public Inoculants_Editor_View()
	{
		InitializeComponent();
	}
}
