using System.Windows.Controls;

namespace DalbeZo.Views.PopupNoteEditor
{
	/// <summary>
	/// Interaction logic for PopupNoteEditorView.xaml
	/// </summary>
	public partial class MappingLogistics_View_NotesPopup_View : UserControl
	{
		/// <summary>
		/// Only loads the XAML for the notes popup.
		/// </summary>
		public MappingLogistics_View_NotesPopup_View()
		{
			InitializeComponent();
		}
	}
}
