using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.FieldNoteTypes
{
	/// <summary>
	/// Interaction logic for FieldNoteTypesView.xaml
	/// </summary>
	public partial class FieldNoteTypesView : UserControl
	{
		/// <summary>
		/// The view for the field note category list.
		/// </summary>
		public FieldNoteTypesView()
		{
			this.InitializeComponent();
		}
	}
}
