/*
 * Code-behind for a single field operation type row control; its constructor does nothing but load
 * the control's markup via InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.FieldOperationTypes
{
	/// <summary>
	/// Interaction logic for FieldOperationTypesView_Row.xaml
	/// </summary>
	public partial class FieldOperationTypesView_Row : UserControl
	{
		public FieldOperationTypesView_Row()
		{
			this.InitializeComponent();
		}
	}
}
