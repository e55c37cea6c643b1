/*
 * Code-behind for the note attachment item view; its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Notes
{
    /// <summary>
    /// Interaction logic for NoteEditor_Attachment_View.xaml
    /// </summary>
    public partial class NoteEditor_Attachment_View : UserControl
    {
        public NoteEditor_Attachment_View()
        {
            InitializeComponent();
        }
    }
}
