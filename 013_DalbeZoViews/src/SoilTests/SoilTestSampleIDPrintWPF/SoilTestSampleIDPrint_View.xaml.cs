using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestSampleIDPrintWPF
{
	/// <summary>
	/// Interaction logic for SoilTestSampleIDPrint_View.xaml
	/// </summary>
	public partial class SoilTestSampleIDPrint_View : UserControl
	{
		/// <summary>
		/// View for picking fields to print. Its DataContext is FarmRow and FieldRow items.
		/// </summary>
		public SoilTestSampleIDPrint_View()
		{
			InitializeComponent();
		}
	}
}
