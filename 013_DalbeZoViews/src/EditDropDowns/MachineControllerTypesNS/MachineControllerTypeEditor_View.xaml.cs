/*
 * Code-behind for the machine controller editor view, which applies the accent colour and the
 * Wpf.Ui theme after its XAML loads. It also cancels item selection inside combo boxes.
 */
using CropRecordsWPF.Helper;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.EditDropDowns.MachineControllerTypesNS;

public partial class MachineControllerTypeEditorView : UserControl
{
	public MachineControllerTypeEditorView()
	{
		InitializeComponent();
		InterfaceColourHelper.EnsureAccentColorInitialized();
		ApplicationThemeManager.Apply(this);
	}

	/// <summary>
	/// Unselects the clicked ComboBoxItem and marks the event handled, so the click does not leave
	/// that item selected in its combo box.
	/// </summary>
	private void ComboBoxItem_Selected(object sender, RoutedEventArgs e)
	{
		if (sender is ComboBoxItem comboBoxItem)
		{
			comboBoxItem.IsSelected = false;
			e.Handled = true;
		}
	}
}
