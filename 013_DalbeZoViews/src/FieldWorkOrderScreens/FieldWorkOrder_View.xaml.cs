using System.Windows;
using System.Windows.Controls;
using WinForms = System.Windows.Forms;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldWorkOrderScreens;

public partial class FieldWorkOrder_View : UserControl
{
	/// <summary>
	/// Carries no logic; the XAML shows the work order or field operation view model it is given
	/// in a named ScrollViewer.
	/// </summary>
	public FieldWorkOrder_View()
	{
		InitializeComponent();
	}
	private void MenuItem_Click(object sender, RoutedEventArgs e)
	{

	}
}
