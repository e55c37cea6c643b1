/*
 * Code-behind for the farm section of the logistics Rx report. It only loads its XAML;
 * CompanyLogisticsRxReport_Farm_ViewModel names this type as its view.
 */
using CropRecordsApp = DalbeZo.Views.CropRecordsApp;
using DalbeZo.WPF;
using CropRecordsClientDB;
using System.Windows.Controls;
using DalbeZo.Views.RxandReportsLogistics;
using NLog;

namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
	/// <summary>
	/// Interaction logic for CompanyLogisticsRxReport_Farm_View.xaml
	/// </summary>
	public partial class CompanyLogisticsRxReport_Farm_View : UserControl
	{
		public CompanyLogisticsRxReport_Farm_View()
		{
			InitializeComponent();
		}
	}
}
