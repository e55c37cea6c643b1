/*
 * Code-behind for the window where observations are added to a swat map report; it only builds the
 * XAML-defined control.
 */
using System.Windows.Controls;
namespace DalbeZo.Views.FarmView.SwatMaps.SwatMapAddingNewReport;

/// <summary>
/// Interaction logic for SwatMapAddSwatMapObservationToReportView.xaml
/// </summary>
public partial class SwatMapAddSwatMapObservationToReportView : UserControl
{
	public SwatMapAddSwatMapObservationToReportView()
	{
		InitializeComponent();
	}
}
