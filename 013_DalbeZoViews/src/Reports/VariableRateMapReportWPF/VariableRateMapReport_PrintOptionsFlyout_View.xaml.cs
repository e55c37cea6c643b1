#nullable enable

using score.Helpers.Maui;
using CropRecordsClientDB;
using CropRecordsClientDB.QT_DB_Tables.TableManager_Code.QBTable_Manager_Code.QBTableViaSQLQuery_Manager_Code;
using CropRecordsClientDB.WPF_DataModel;
using CropRecordsClientDB.WPF_DataModel.QT_DB_Table_DataContext_Code.QBTable_DataContext_Code;
using CropRecordsClient.Helper;
using CropRecordsClient.Views.FileSync;
using CropRecordsClient.Views.MainWPF;
using CropRecordsClient.Views.MainWPF.NavigationHelpers;
using CropRecordsClient.Views.MVVM_Helpers;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using CropRecordsWPF.Helper;
using NLog;
using ReactiveUI;
using JalmeDor.Core.Helpers;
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
/// <summary>
/// The accent colour is set up before the theme is applied so that the theme can use it.
/// </summary>
public VariableRateMapReport_PrintOptionsFlyout_View()
			{
				this.InitializeComponent();
				InterfaceColourHelper.EnsureAccentColorInitialized();
				ApplicationThemeManager.Apply(this);
			}
	}
}
