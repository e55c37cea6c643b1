/*
 * Code-behind for the company logistics Rx report screen. It only loads its XAML;
 * CompanyLogisticsRxReport_View_ViewModel names this type as its view.
 */
using System.Windows.Controls;
using DalbeZo.WPF;
using CropRecordsApp = DalbeZo.Views.CropRecordsApp;
using CropRecordsClientDB;
using CropRecordsWPF;
using DalbeZo.Views.RxandReportsLogistics;

namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
	/// <summary>
	/// Interaction logic for CompanyLogisticsRxReport_View.xaml
	/// </summary>
	public partial class CompanyLogisticsRxReport_View : UserControl
	{
		public CompanyLogisticsRxReport_View()
		{
			InitializeComponent();
		}
	}
}
