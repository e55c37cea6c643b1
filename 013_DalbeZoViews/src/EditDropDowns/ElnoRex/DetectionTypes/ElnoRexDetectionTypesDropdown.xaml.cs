/*
 * Code-behind for a drop-down editing control whose constructor only builds the interface defined
 * in its XAML, with no other logic.
 */
using System.Windows.Controls;


namespace DalbeZo.Views.EditDropDowns.ElnoRex.DetectionTypes
{
    /// <summary>
    /// Interaction logic for ElnoRexDetectionTypesDropdownView.xaml
    /// </summary>
    public partial class ElnoRexDetectionTypesDropdownView : UserControl
    {
        public ElnoRexDetectionTypesDropdownView()
        {
            InitializeComponent();
        }
    }
}
