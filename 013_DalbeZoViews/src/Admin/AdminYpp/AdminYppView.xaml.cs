using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminYpp;

/// <summary>
/// The yield export screen; its lists and command come from AdminYppViewModel.
/// </summary>
public partial class AdminYppView : UserControl
{
	public AdminYppView()
	{
		InitializeComponent();
	}
}
