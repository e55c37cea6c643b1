/*
 * Code-behind for the observation-picker view, which only builds its XAML-defined content in the
 * constructor.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingAddObservationToReport
{
	/// <summary>
	/// Interaction logic for FieldScoutingAddObservationToReportView.xaml
	/// </summary>
	public partial class FieldScoutingAddObservationToReportView : UserControl
	{
		public FieldScoutingAddObservationToReportView()
		{
			InitializeComponent();
		}
	}
}
