/*
 * Code-behind for the field operation types list control; its constructor only loads its markup
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;

namespace DalbeZo.Views.EditDropDowns.FieldOperationTypes
{
	/// <summary>
	/// Interaction logic for FieldOperationTypesView.xaml
	/// </summary>
	public partial class FieldOperationTypesView : UserControl
	{
		public FieldOperationTypesView()
		{
			this.InitializeComponent();
		}
	}
}
