/*
 * Code-behind for the responsibilities grid. It replaces the grid's own selection with
 * click-to-toggle multi-selection kept in the parent view model, and keeps clicks inside text
 * boxes from reaching the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GongSolutions.Wpf.DragDrop.Utilities;

namespace DalbeZo.Views.SoilSampling.SoilSamplingResponsibilitiesScreen;

/// <summary>
/// Interaction logic for SoilSamplingResponsibilities_View.xaml
/// </summary>
public partial class SoilSamplingResponsibilities_View : UserControl
{
    public SoilSamplingResponsibilities_View()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// Each click toggles the row's membership in SelectedSoilResponsibilityRows and its IsSelected
    /// flag. Clearing the grid selection afterwards lets a second click on the same row fire the
    /// event again. The event this raises, with no selected item, passes through the null check.
    /// </summary>
    private void OnRowSelected(object sender, SelectionChangedEventArgs args)
    {
        if (sender is DataGrid dataGrid && dataGrid.SelectedItem != null)
        {
            var row = dataGrid.SelectedItem as SoilSamplingResponsibilities_Row_ViewModel;
            var sampleSamplingsView = (SoilSamplingResponsibilities_View_ViewModel)DataContext;
            if (row != null)
            {
                if (sampleSamplingsView.SelectedSoilResponsibilityRows.Contains(row))
                {
                    row.IsSelected = false;
                    sampleSamplingsView.SelectedSoilResponsibilityRows.Remove(row);
                }
                else
                {
                    row.IsSelected = true;
                    sampleSamplingsView.SelectedSoilResponsibilityRows.Add(row);
                }
            }
        }
        MainDataGrid.ClearSelectedItems(); // Clear actual datagrid selection
        args.Handled = true;
    }

    /// <summary>
    /// Marks the click handled so the grid does not act on it, then focuses the box with the caret
    /// at the end of its text.
    /// </summary>
    private void TextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
        if (sender is TextBox textBox)
        {
            textBox.Focus();
            textBox.CaretIndex = textBox.Text.Length;
        }
    }
}
