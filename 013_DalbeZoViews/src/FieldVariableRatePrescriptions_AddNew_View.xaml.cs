/*
 * Code-behind for the add-new prescriptions user control; its constructor only calls
 * InitializeComponent to build the content defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;


namespace DalbeZo.Views
{
    /// <summary>
    /// Interaction logic for FieldVariableRatePrescriptions_AddNew_View.xaml
    /// </summary>
    public partial class FieldVariableRatePrescriptions_AddNew_View : UserControl
    {
        public FieldVariableRatePrescriptions_AddNew_View()
        {

            InitializeComponent();
        }


    }
}
