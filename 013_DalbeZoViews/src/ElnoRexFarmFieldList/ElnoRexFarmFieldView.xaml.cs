/*
 * Code-behind for a WPF user control that loads its markup and applies the Wpf.Ui theme to itself.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRexFarmFieldList;

public partial class ElnoRexFarmFieldView : UserControl
{ 
    public ElnoRexFarmFieldView()
    {
        InitializeComponent();
        
	    ApplicationThemeManager.Apply(this);
    }
}
