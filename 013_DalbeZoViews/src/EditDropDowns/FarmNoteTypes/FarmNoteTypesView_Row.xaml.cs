/*
 * Code-behind whose constructor only calls InitializeComponent to build the control defined in its
 * XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.FarmNoteTypes
{
	/// <summary>
	/// Interaction logic for FarmNoteTypesView_Row.xaml
	/// </summary>
	public partial class FarmNoteTypesView_Row : UserControl
    {
        public FarmNoteTypesView_Row()
        {
            InitializeComponent();
        }
    }

}
