using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.FarmNoteTypes
{
	/// <summary>
	/// Interaction logic for FarmNoteTypesView.xaml
	/// </summary>
	public partial class FarmNoteTypesView : UserControl
    {
        /// <summary>
        /// Holds the farm note types screen; its layout lives in the matching XAML.
        /// </summary>
        public FarmNoteTypesView()
        {
            InitializeComponent();
        }
    }
}
