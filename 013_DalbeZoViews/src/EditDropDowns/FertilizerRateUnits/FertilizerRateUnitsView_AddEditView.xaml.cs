/*
 * Code-behind for the add and edit form of a fertilizer rate unit; it only initializes the XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.FertilizerRateUnits;

/// <summary>
/// Interaction logic for FertilizerRateUnitsView_AddEditView.xaml
/// </summary>
public partial class FertilizerRateUnitsView_AddEditView : UserControl
{
	public FertilizerRateUnitsView_AddEditView()
	{
		this.InitializeComponent();
	}
}
