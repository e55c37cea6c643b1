/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;
namespace DalbeZo.Views.Reports.VariableRateMapReportWPF
{
	public partial class VariableRateMapReport_View : UserControl
	{
		public VariableRateMapReport_View()
		{
			InitializeComponent();
		}
	}
}
