/*
 * Code-behind for the field diagnostics grid that applies the app theme and takes over sorting of
 * the Field column. For that column it orders rows by FieldName through StringNaturalComparer in
 * place of the grid's own sort.
 */
using System.Windows.Controls;
using System.Windows.Data;
using Wpf.Ui.Appearance;
using DalbeZo.Helper;
using CropRecordsPCL.Helper;
using CMath = System.Math;
using CropRecordsPCL;
using sD = System.Diagnostics;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections;

namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics
{
	public partial class ElnoRexDiagnosticsView : UserControl
	{
		public ElnoRexDiagnosticsView()
		{
			InitializeComponent();
			ApplicationThemeManager.Apply(this);
		}

        /// <summary>
        /// Only the column headed Field is handled here; other columns keep the grid's default
        /// sorting.
        /// </summary>
        private void FieldDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            if (e.Column.Header.ToString() == "Field")
            {
                // Marking the event handled stops the grid from applying its own sort on top of
                // the custom one.
                e.Handled = true;

                // Get the collection view
                var view = (ListCollectionView)CollectionViewSource.GetDefaultView(FieldDataGrid.ItemsSource);
                // The new direction flips the current one, so an unsorted or descending column
                // becomes ascending. Descending order swaps the comparer's arguments. The default
                // view of ItemsSource must be a ListCollectionView, or the cast throws.
                var comparer = new StringNaturalComparer();

                // Determine sort direction
                var direction = e.Column.SortDirection == System.ComponentModel.ListSortDirection.Ascending
                    ? System.ComponentModel.ListSortDirection.Descending
                    : System.ComponentModel.ListSortDirection.Ascending;

                // Update sort direction
                e.Column.SortDirection = direction;

                // Set custom sort
                view.CustomSort = direction == System.ComponentModel.ListSortDirection.Ascending
                    ? Comparer<ElnoRexDiagnosticsFieldViewModel>.Create((x, y) => comparer.Compare(x.FieldName, y.FieldName))
                    : Comparer<ElnoRexDiagnosticsFieldViewModel>.Create((x, y) => comparer.Compare(y.FieldName, x.FieldName));
            }
        }
	}
}
