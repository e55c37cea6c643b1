/*
 * Code-behind for the note editor view; its constructor only loads the XAML layout.
 */
using System.Net.Mime;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Notes
{
    /// <summary>
    /// Interaction logic for NoteEditor_View.xaml
    /// </summary>
    public partial class NoteEditor_View : UserControl
    {
        public NoteEditor_View()
        {
            InitializeComponent();
        }


    }
}
