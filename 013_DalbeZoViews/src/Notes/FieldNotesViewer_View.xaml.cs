/*
 * Code-behind for the field notes list view; its constructor only loads the XAML layout.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Notes
{
    /// <summary>
    /// Interaction logic for FieldNotesViewer_View.xaml
    /// </summary>
    public partial class FieldNotesViewer_View : UserControl
    {
        public FieldNotesViewer_View()
        {
            InitializeComponent();
        }



    }
}
