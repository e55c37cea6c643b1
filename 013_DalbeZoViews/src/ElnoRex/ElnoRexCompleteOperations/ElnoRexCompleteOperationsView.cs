/*
 * WPF user control for the completed-operations screen; its constructor builds the XAML layout,
 * then applies the current application theme.
 */
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexCompleteOperations
{
    /// <summary>
    /// Interaction logic for ElnoRexCompleteOperations_View.xaml
    /// </summary>
    public partial class ElnoRexCompleteOperationsView : UserControl
    {
        public ElnoRexCompleteOperationsView()
        {
            InitializeComponent();
            
            // Runs after InitializeComponent so the theme reaches the controls the XAML has just
            // created.
            ApplicationThemeManager.Apply(this);
        }        
    }

}
