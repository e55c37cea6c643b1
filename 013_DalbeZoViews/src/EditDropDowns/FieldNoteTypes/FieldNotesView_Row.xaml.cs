/*
 * Code-behind for one note category row control; its constructor only loads the markup-defined
 * content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.FieldNoteTypes
{
	/// <summary>
	/// Interaction logic for FieldNoteTypesView_Row.xaml
	/// </summary>
	public partial class FieldNoteTypesView_Row : UserControl
	{
		public FieldNoteTypesView_Row()
		{
			this.InitializeComponent();
		}
	}
}
