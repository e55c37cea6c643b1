/*
 * Shows one soil test format as a header and a list of rows, one per column. SetFormat can be
 * called again, because it empties Rows and then rebuilds them in column order.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;
using CropRecordsWPF;
using System;
using System.ComponentModel;

namespace DalbeZo.Views.SoilTests.SoilTestFormatDetails
{
    [SRDITransient]
    public class SoftCodedFormatDetails_ViewModel : ViewModelBase
    {
        public BindingList<SoftCodedFormatDetails_Row_ViewModel> Rows { get; set; } = new();

        public SoftCodedFormatDetails_ViewModel(CropRecordsApp app)
        {
            App = app;
        }

        public void SetFormat(SoilTestFormat format)
        {
            HeaderText = format.DisplayName;
            ViewModelBase_Manager.ClearBindingList(Rows);

            // Numbering starts at 1 and follows the order of format.Columns, so the third column
            // gets 3 for its spreadsheet-column header.
            int columnNumber = 1;
            foreach (var column in format.Columns)
            {
                var row = new SoftCodedFormatDetails_Row_ViewModel();
                row.SetFromColumn(column, columnNumber);
                Rows.Add(row);
                columnNumber++;
            }
        }

        public override Type WPFViewType()
        {
            return typeof(SoftCodedFormatDetails_View);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
