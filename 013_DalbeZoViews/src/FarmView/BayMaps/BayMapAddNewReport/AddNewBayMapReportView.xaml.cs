/*
 * Code-behind that only loads this user control's XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.BayMaps.BayMapAddNewReport
{
	public partial class AddNewBayMapReportView : UserControl
	{
		public AddNewBayMapReportView()
		{
			InitializeComponent();
		}
    }
}
