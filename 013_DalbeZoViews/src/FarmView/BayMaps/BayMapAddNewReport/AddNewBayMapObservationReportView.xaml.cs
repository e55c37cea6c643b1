/*
 * Code-behind for a user control whose constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.BayMaps.BayMapAddNewReport
{
	public partial class AddNewBayMapObservationReportView : UserControl
	{
		public AddNewBayMapObservationReportView()
		{
			InitializeComponent();
		}
	}
}
