/*
 * Code-behind for the print options flyout control: it loads its XAML content, makes sure the
 * accent colour is initialized, and then applies the current application theme to the control.
 */
using CropRecordsWPF.Helper;
#nullable enable
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using NLog;
using ReactiveUI;
using System.Windows;
using System.Windows.Controls;
using ApplicationThemeManager = Wpf.Ui.Appearance.ApplicationThemeManager;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF
{
/// <summary>
/// Interaction logic for VariableRateMapReport_PrintOptionsFlyout_View.xaml
/// </summary>
public partial class VariableRateMapReport_PrintOptionsFlyout_View : UserControl
	{
public VariableRateMapReport_PrintOptionsFlyout_View()
			{
				this.InitializeComponent();
				InterfaceColourHelper.EnsureAccentColorInitialized();
				ApplicationThemeManager.Apply(this);
			}
	}
}
