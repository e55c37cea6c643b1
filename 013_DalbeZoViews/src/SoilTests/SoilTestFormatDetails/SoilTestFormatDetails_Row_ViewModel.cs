/*
 * Holds the text shown for one column of a soil test import format: the format's own column name,
 * a spreadsheet-style column header and the database column it maps to.
 * SoilTestFormatDetails_ViewModel builds one per column header and fills it through SetField.
 */
using System;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.SoilTests.SoilTestFormatDetails
{
    public class SoilTestFormatDetails_Row_ViewModel : ViewModelBase
    {
        string _columnName = "";
        string _excelColumnHeader = "";
        string _swatRecordColumnName = "";

        public string ColumnName
        {
            get { return _columnName; }
            set
            {
                _columnName = value;
                RaisePropertyChanged("ColumnName");
            }
        }
        public string ExcelColumnHeader
        {
            get { return _excelColumnHeader; }
            set
            {
                _excelColumnHeader = value;
                RaisePropertyChanged("ExcelColumnHeader");
            }
        }
        public string SwatRecordColumnName
        {
            get { return _swatRecordColumnName; }
            set
            {
                _swatRecordColumnName = value;
                RaisePropertyChanged("SwatRecordColumnName");
            }
        }

        public override Type WPFViewType()
        {
            return typeof(SoilTestFormatDetails_Row_View);
        }

        public SoilTestFormatDetails_Row_ViewModel()
        {

        }

        /// <summary>
        /// rowNumber is the 1-based position of the column in its format. It is turned into an
        /// Excel column header by ExcelHelper.ExcelColumnName.
        /// </summary>
        public void SetField(string columnName, string swatRecordColumnName, int rowNumber)
        {
            // Writes the backing field directly, so no ColumnName change notification is raised
            // here, unlike the other two values.
            _columnName = columnName;
            this.ExcelColumnHeader = CropRecordsPCL.Helper.ExcelHelper.ExcelColumnName(rowNumber);
            this.SwatRecordColumnName = swatRecordColumnName;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
