/*
 * Code-behind for a report-row user control that only loads its XAML-defined content and holds no
 * state or logic of its own.
 */
#nullable enable
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;
using ApplicationThemeManager = Wpf.Ui.Appearance.ApplicationThemeManager;


namespace DalbeZo.Views.Reports.VariableRateMapReportWPF
{
/// <summary>
/// Interaction logic for VariableRateMapReportMainView_ReportRow.xaml
/// </summary>
	public partial class VariableRateMapReportMainView_ReportRow : UserControl
	{
		public VariableRateMapReportMainView_ReportRow()
		{
			InitializeComponent();
		}
	}
}
