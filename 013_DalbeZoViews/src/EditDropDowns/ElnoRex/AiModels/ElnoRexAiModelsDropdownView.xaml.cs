/*
 * Code-behind for a WPF user control that loads its XAML, then applies the current application
 * theme to the control.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.EditDropDowns.ElnoRex.AiModels;

public partial class ElnoRexAiModelsDropdownView : UserControl
{
    public ElnoRexAiModelsDropdownView()
    {
        InitializeComponent();
        ApplicationThemeManager.Apply(this);
    }
}
